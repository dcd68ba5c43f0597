/*
 * Five-day sign-in dialog. OnInit plays an opening fade and scale, finds the day slots named 1 to
 * 5, and marks each as claimed, claimable or locked from Player.main.SignDay and today's sign-in
 * state; the Open button shows only when today is unclaimed. Pressing it calls Player.main.SignIn,
 * whose callback maps the day count modulo 5 to a coin reward, starts the coin-flight coroutine
 * from that slot and records the index for ADExtra's bonus table. The coroutine counts the coin
 * label up to the new total, then fades and shrinks the board and hides the panel.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignInPanel : PanelLogic
{

    GameObject[] signRoot;
    bool signState;
    CanvasGroup CG;
    Transform Tran_Board;
    Button Open;
    GameObject activeRoot;
    Button CloseBtn;
    Text CoinText;

    int lastIndex;
    GameObject lastRoot;

    GameObject coinFactory;
    GameObject coinPrefab;
    GameObject coinTarget;

    public SignInPanel() : base("SignInPanel")
    {
    }

    #region callback
    /// <summary>
    /// 界面被创建
    /// </summary>
    protected override void OnInit()
    {
        SoundControl.Instance.PlaySound("winOpen");
        coinTarget = gameObject.FindChild("coinTarget");
        CG = gameObject.FindChild<CanvasGroup>("CG");
        Tran_Board = gameObject.FindChild<Transform>("BG");
        coinPrefab = gameObject.FindChild("CoinPrefab");
        Tran_Board.localScale = Vector3.zero;
        // Any running tween on the group is stopped before alpha is reset, so an earlier fade
        // cannot fight the new one.
        CG.DOKill();
        CG.alpha = 0;
        // SetUpdate(true) runs these tweens on unscaled time, so they still play while
        // Time.timeScale is 0.
        CG.DOFade(1,0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(1, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        Open = gameObject.FindChild<Button>("Open");
        CloseBtn = gameObject.FindChild<Button>("CloseBtn");
        BindButton(CloseBtn, () => { }, ButtonAniType.shake);

        // Slot index i is the child named i + 1, so the names "1" to "5" map to indexes 0 to 4,
        // matching SignDay % 5.
        signRoot = new GameObject[5];
        signState = Player.main.CheckTodaySignInState();
        Open.gameObject.SetActive(!signState);
        CloseBtn.gameObject.SetActive(signState);
        for (int i = 0; i < signRoot.Length; i++)
        {
            signRoot[i] = gameObject.FindChild(UtilTools.StringBuilder(i + 1));
            var root = signRoot[i];
            var state = CheckDayState(i);
            root.FindChild("HasGet").SetActive(state == DayState.signed);

            if(state == DayState.canSign)
            {
                // Only one index can equal SignDay % 5, so at most one slot is claimable; when
                // today is already claimed, activeRoot stays unset, but Open is hidden then.
                activeRoot = root;
            }
            root.FindChild("Get").SetActive(state == DayState.canSign);
        }

        // The lambda reads the activeRoot field at click time, after the loop has chosen the slot.
        BindButton(Open, () => { Sign(activeRoot); }, ButtonAniType.shake);
        CoinText = gameObject.FindChild<Text>("CoinText");
        onCoinChange();
    }

    public void ADExtra()
    {
        // Keyed by lastIndex from the most recent Sign callback; coin cases rely on the
        // coinFactory that Sign set, while star cases start no animation because the label shows
        // only coins.
        switch (lastIndex)
        {
            case 1:
                StartCoroutine(PlayCoinGetAni());
                Player.main.Coin += 100;
                break;
            case 2:
                StartCoroutine(PlayCoinGetAni());
                Player.main.Coin += 150;
                break;
            case 3:
                Player.main.Star += 10;
                break;
            case 4:
                StartCoroutine(PlayCoinGetAni());
                Player.main.Coin += 250;
                break;
            case 5:
                StartCoroutine(PlayCoinGetAni());
                Player.main.Coin += 350;
                break;
            case 6:
                Player.main.Star += 15;
                break;
            case 0:
                StartCoroutine(PlayCoinGetAni());
                Player.main.Coin += 500;
                Player.main.Star += 20;
                break;
        }
        CloseBtn.gameObject.SetActive(true);
    }
    void Sign(GameObject root)
    {
        lastRoot = root;
        // Open is hidden before SignIn is called, so the claim cannot be started a second time
        // from this dialog.
        Open.gameObject.SetActive(false);
        Player.main.SignIn(days =>
        {
            // Example: days = 5 gives 0 and 120 coins; days = 7 gives 2 and 30 coins.
            var day = days % 5;
            lastIndex = day;
            // Must be set before the coroutine starts, because the coroutine uses coinFactory
            // before its first yield.
            coinFactory = root.FindChild("CoinFactory");
            switch (day)
            {
                case 1:
                    // The coroutine reads Coin before this addition, so with 200 coins the label
                    // counts from 200 up to 215.
                    StartCoroutine(PlayCoinGetAni());
                    Player.main.Coin += 15;
                    break;
                case 2:
                    StartCoroutine(PlayCoinGetAni());
                    Player.main.Coin += 30;
                    break;
                case 3:
                    StartCoroutine(PlayCoinGetAni());
                    Player.main.Coin += 50;
                    break;
                case 4:
                    StartCoroutine(PlayCoinGetAni());
                    Player.main.Coin += 80;
                    break;
                case 0:
                    StartCoroutine(PlayCoinGetAni());
                    Player.main.Coin += 120;
                    break;
            }
            root.FindChild("HasGet").SetActive(true);
            root.FindChild("Get").SetActive(false);
        });
    }
    DayState CheckDayState(int index)
    {
        // Example with SignDay 7 (7 % 5 = 2): when today is unclaimed, slots 0 and 1 are signed,
        // slot 2 can be signed, and slots 3 and 4 are locked; when today is claimed, slot 2 is
        // locked too.
        if (!Player.main.CheckTodaySignInState())
        {
            if (index == Player.main.SignDay % 5)
            {
                return DayState.canSign;
            }
            else if (index < Player.main.SignDay % 5)
            {
                return DayState.signed;
            }
            else
            {
                return DayState.canNotSign;
            }
        }
        else
        {
            if (index < Player.main.SignDay % 5)
            {
                return DayState.signed;
            }
            else
            {
                return DayState.canNotSign;
            }
        }
    }

    /// <summary>
    /// Example with SignDay 7: returns 2 when today is claimed and 3 when it is not.
    /// </summary>
    int GetToDay()
    {
        int day = Player.main.SignDay % 5;
        if (Player.main.CheckTodaySignInState())
        {
            return day;
        }
        else
        {
            return ++day;
        }
    }

    /// <summary>
    /// 界面打开
    /// </summary>
    protected override void OnOpen(object[] showParams)
    {
        // base.Open finds isShowing already true, takes its OnRefresh branch and calls
        // UIManager.OnPanelOpenFunc before the outer Open continues.
        base.Open(showParams);
    }

    /// <summary>
    /// 界面关闭
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
    }

    #endregion
    void onCoinChange(object[] args = null)
    {
        CoinText.text = Player.main.Coin.ToString();
    }

    enum DayState
    {
        signed,
        canSign,
        canNotSign,
    }

    /// <summary>
    /// Spawns level coins, each delayed by 0.1 s times its index and flying for 0.3 s to
    /// coinTarget. The first coin to arrive starts the label count, which waits 0.3 s and then runs
    /// for 0.3 + 0.1 × (level − 1) s, or 1.2 s at level 10; the close sequence follows.
    /// </summary>
    public IEnumerator PlayCoinGetAni(int level = 10)
    {
        int tempScore = Player.main.Coin;
        Debug.Log("tempScore:" + tempScore);
        // The source image fades out while coins fly and fades back in when the count ends.
        coinFactory.GetComponent<Image>().DOFade(0,0.2f);
        yield return new WaitForSeconds(0.1f);
        SoundControl.Instance.PlaySound("purchase_complete");
        int coinCount = 0;
        // Shared by every coin's completion closure, so only the first arrival starts the count
        // and the close.
        bool showedAni = false;
        for (int i = 0; i < level; i++)
        {
            var obj = Instantiate(coinPrefab);
            obj.gameObject.SetActive(true);
            obj.transform.AttachTo(this.transform);
            obj.transform.position = coinFactory.transform.position;
            obj.GetComponent<RectTransform>().DOMove(coinTarget.transform.position, 0.3f)
            .OnComplete(() =>
            {
                // Each coin shrinks to half size over a random 0.4 to 0.8 s and is then destroyed.
                var time = UnityEngine.Random.Range(0.4f, 0.8f);
                if (!showedAni)
                {
                    showedAni = true;
                    DOTween.To(() => { return tempScore; }, x => { tempScore = x; }, Player.main.Coin, 0.3f + 0.1f * (level - 1)).SetEase(Ease.InCubic).OnUpdate(() => { CoinText.text = tempScore.ToString(); }).OnComplete(() =>
                    { 
                        CoinText.text = Player.main.Coin.ToString();
                        coinFactory.GetComponent<Image>().DOFade(1, 0.2f);
                        CG.DOKill();
                        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
                        SoundControl.Instance.PlaySound("winClose");
                        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => 
                        {
                            // The panel is hidden only after the board has finished scaling to
                            // zero.
                            HideSelf();
                        });
                        
                        
                    }).SetDelay(0.3f);
                }
                obj.transform.DOScale(0.5f, time).OnComplete(() => Destroy(obj));
                coinCount++;
                SoundControl.Instance.PlaySound("coinget");
            }).SetDelay(0.1f*i);
             
        }
    }
}
