using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 答案格: one slot of the answer row. An empty tip slot shows its letter at half alpha; a tap on a
/// filled slot empties it and the slots after it.
/// </summary>
public class LetterCN : MonoBehaviour
{
    public enum LetterState
    {
        empty,
        filled
    }

    public Text Text;
    public GameObject findedImage;
    public GameObject notinImage;
    public GameObject activeImage;
    public Color green = new Color(0, 1, 0);
    public Color red = new Color(1, 0, 0);
    public Color gray = new Color(0.5f, 0.5f, 0.5f);
    public LetterState letterState;
    public string currectletter = string.Empty;
    public bool hastip;
    private string answer;

    public void SetAnswer(string letter, bool tip)
    {
        answer = letter;
        hastip = tip;
        SetState(LetterState.empty);
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void ShowTip()
    {
        hastip = true;
        SetState(letterState);
    }

    /// <summary>
    /// Empty clears the slot's letter.
    /// </summary>
    public void SetState(LetterState state)
    {
        letterState = state;
        if (state == LetterState.empty)
        {
            currectletter = string.Empty;
        }
        activeImage.SetActive(state == LetterState.filled);
        bool showTip = state == LetterState.empty && hastip;
        Text.text = showTip ? answer : currectletter;
        Text.color = new Color(1, 1, 1, showTip ? 0.5f : 1);
    }

    /// <summary>
    /// Slot index bounces 0.08 s after the one before it.
    /// </summary>
    public void PlaySuccess(int index)
    {
        transform.DOScale(1.2f, 0.1f).SetDelay(0.08f * index).OnComplete(() => transform.DOScale(1, 0.1f));
    }

    public void PlayWrong()
    {
        float x = transform.localPosition.x;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMoveX(x + 10, 0.1f));
        sequence.Append(transform.DOLocalMoveX(x - 10, 0.2f));
        sequence.Append(transform.DOLocalMoveX(x, 0.1f));
    }

    private void OnClick()
    {
        if (letterState == LetterState.empty)
        {
            return;
        }
        SetState(LetterState.empty);
        InputPanel panel = UIManager.GetPanelScript<InputPanel>();
        panel.CheckClearAfter();
        panel.CheckNextEff();
    }
}
