using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 字母按钮: a tap puts its letter in the first empty answer slot.
/// </summary>
public class InputLetterCN : MonoBehaviour
{
    public Text Text;
    public string answer;
    private InputPanel panel;

    public void Set(string letter, InputPanel panel)
    {
        answer = letter;
        Text.text = letter;
        this.panel = panel;
        panel.BindButton(GetComponent<Button>(), OnClick);
    }

    private void OnClick()
    {
        LetterCN letter = panel.GetInputAnswer();
        if (letter == null)
        {
            return;
        }
        letter.currectletter = answer;
        letter.SetState(LetterCN.LetterState.filled);
        panel.CheckNextEff();
        // The row is checked once no slot is empty.
        if (panel.GetInputAnswer() == null)
        {
            panel.CheckAnswer();
        }
    }

    /// <summary>
    /// Dims the letter once it is known not to be in the word.
    /// </summary>
    public void SetHalfAlpha()
    {
        Color color = Text.color;
        color.a = 0.5f;
        Text.color = color;
    }
}
