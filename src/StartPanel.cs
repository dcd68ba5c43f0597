/*
 * Title panel. OnInit starts the background music, and OnOpen pops in the Start button with a
 * delayed fade and scale and binds Start and GoldReward. Start opens InputPanel with the current
 * level and Player.main.MaxLevel, then hides this panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : PanelLogic {

    Button Start;

    public StartPanel() : base("StartPanel")
    {
    }

    #region callback
    protected override void OnInit()
    {
        SoundControl.Instance.PlaySoundBG("BGM");
    }
    protected override void OnOpen(object[] showParams)
    {
        Start = gameObject.FindChild<Button>("Start");
        Start.transform.localScale = Vector3.zero;
        Start.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        // Alpha and scale both start at zero; each tween waits 0.5 s and then runs for 0.4 s on
        // unscaled time.
        Start.GetComponent<Image>().DOFade(1, 0.4f).SetUpdate(true).SetEase(Ease.Linear).SetDelay(0.5f);
        Start.transform.DOScale(1, 0.4f).SetUpdate(true).SetEase(Ease.OutBack).SetDelay(0.5f);
        BindButton(Start, GoLevelPanel, ButtonAniType.shake);
        BindButton("GoldReward", () => { UIManager.CreatePanel<GoldRewardPanel>(); }, ButtonAniType.shake);

    }
    #endregion

    public void GoLevelPanel()
    {
        // The object array passes LevelManager's current level and Player.main.MaxLevel to the new
        // InputPanel.
        UIManager.CreatePanel<InputPanel>(true, new object[] { LevelManager.instance.Getlevel(),Player.main.MaxLevel });
        HideSelf();
    }
}
