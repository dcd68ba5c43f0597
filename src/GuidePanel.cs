/*
 * Shows a three-page guide with one dot per page, paged by the Left and Right buttons or by a
 * horizontal mouse drag, and opens and closes with a fade and scale. OnOpen finds the pages and
 * dots, binds the buttons and shows page 0. Every page change goes through SetIndex, which keeps
 * currentIndex, the visible page and dot, and the buttons' enabled state in step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuidePanel : PanelLogic
{
    Text text;
    CanvasGroup CG;
    Transform Tran_Board;
    GameObject[] guide;
    GameObject[] point;
    private int currentIndex;
    Button LeftBtn;
    Button RightBtn;
    Vector3 startPos;

    public GuidePanel() : base("GuidePanel")
    {

    }
    protected override void OnInit()
    {

    }

    protected override void OnOpen(params object[] showParams)
    {
        SoundControl.Instance.PlaySound("winOpen", 1);
        guide = new GameObject[3];
        point = new GameObject[3];
        CG = gameObject.FindChild<CanvasGroup>("BG");

        LeftBtn = gameObject.FindChild<Button>("LeftBtn");
        RightBtn = gameObject.FindChild<Button>("RightBtn");

        Tran_Board = gameObject.FindChild<Transform>("Root");
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(1, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        text = gameObject.FindChild<Text>("Text");
        guide[0] = gameObject.FindChild("Guide1");
        guide[1] = gameObject.FindChild("Guide2");
        guide[2] = gameObject.FindChild("Guide3");
        point[0] = gameObject.FindChild("p1");
        point[1] = gameObject.FindChild("p2");
        point[2] = gameObject.FindChild("p3");
        // These handlers do not clamp currentIndex; they rely on SetIndex disabling Left on page 0
        // and Right on page 2.
        BindButton(LeftBtn, () =>
        {
            SoundControl.Instance.PlaySound("keyTaping", 1);
            currentIndex--;
            SetIndex(currentIndex);
        }, UIBase.ButtonAniType.shake, true, 0f, 118);
        BindButton(RightBtn, () =>
        {
            SoundControl.Instance.PlaySound("keyTaping", 1);
            currentIndex++;
            SetIndex(currentIndex);
        }, UIBase.ButtonAniType.shake, true, 0f, 118);
        SetIndex(0);
        BindButton("Close", ClosePanel, UIBase.ButtonAniType.shake, false, false,118);
    }

    /// <summary>
    /// Shows only the page and dot matching index. Both arrays hold 3 entries, so index must be
    /// 0-2.
    /// </summary>
    private void SetIndex(int index)
    {
        currentIndex = index;
        for (int i = 0; i < point.Length; i++)
        {
            point[i].SetActive(index == i);
        }
        for (int i = 0; i < guide.Length; i++)
        {
            guide[i].SetActive(index == i);
        }
        LeftBtn.interactable = index != 0;
        RightBtn.interactable = index != 2;
    }

    void ClosePanel()
    {
        SoundControl.Instance.PlaySound("winClose", 1);
        // Stops a fade still running from OnOpen so it cannot fight the fade-out; HideSelf runs
        // when the scale tween ends.
        CG.DOKill();
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
            HideSelf());
    }

    /// <summary>
    /// Compares press and release positions in screen pixels. A drag of more than 100 to the left
    /// moves forward: a press at x 500 and a release at 350 gives -150 and the next page. A drag of
    /// more than 100 to the right moves back. The page bounds are checked here because button state
    /// does not guard this path.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            startPos = Input.mousePosition;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            float temp = (Input.mousePosition - startPos).x;
            if (temp < -100 && currentIndex < 2)
            {
                currentIndex++;
                SetIndex(currentIndex);
            }
            if (temp > 100 && currentIndex > 0)
            {
                currentIndex--;
                SetIndex(currentIndex);
            }
        }
    }
}
