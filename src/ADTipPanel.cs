/*
 * A pop-up panel that fades and scales in, offers a watch button that swaps the coin info for the
 * "noad" view, and shrinks out before hiding itself. canClose is false until the open tween
 * finishes and is cleared again when closing starts, so ClosePanel ignores calls made during
 * either animation. PlayCoinGetAni is a coroutine that flies coin copies from coinFactory to
 * coinTarget, counts the shown total up to Player.main.Coin, then closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ADTipPanel : PanelLogic
{
    Image MaskBG;
    bool canClose;
    CanvasGroup ScaleRoot;

    GameObject CoinInfo;
    Button _Open;
    GameObject noad;
    GameObject noreward;
    /// <summary>
    /// True when OnOpen received at least one parameter, whatever its value.
    /// </summary>
    bool isShopPanel;

    GameObject coinFactory;
    GameObject coinPrefab;
    Text CoinText;
    GameObject coinTarget;

    public ADTipPanel() : base("ADTipPanel") { }

    protected override void OnInit()
    {
        MaskBG = gameObject.FindChild<Image>("MaskBG");
        CoinInfo = gameObject.FindChild("CoinInfo");
        _Open = gameObject.FindChild<Button>("Open");
        noad = gameObject.FindChild("noad");
        noreward = gameObject.FindChild("noreward");
        coinPrefab = gameObject.FindChild("coinPrefab");
        CoinText = gameObject.FindChild<Text>("CoinText");
        coinTarget = gameObject.FindChild("coinTarget");

        coinFactory = gameObject.FindChild("coinFactory");
        // The count shown here is the starting point that PlayCoinGetAni later tweens up from.
        CoinText.text = Player.main.Coin + "";
        canClose = false;
        ScaleRoot = gameObject.FindChild<CanvasGroup>("ScaleRoot");

        MaskBG.DOFade(0.75f, 0.2f);
        BindButton("Close", () =>
        {
            ClosePanel();
        }, ButtonAniType.shake, false, false, 118);
        BindButton(_Open, Watch, ButtonAniType.shake, true, 0f, 118);


        // Kill earlier tweens and reset to zero scale and full transparency, so the open animation
        // always starts from the same state.
        ScaleRoot.DOKill();
        ScaleRoot.transform.localScale = Vector3.zero;
        ScaleRoot.GetComponent<CanvasGroup>().alpha = 0f;
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        // SetUpdate(true) runs on unscaled time, so the tween still plays when Time.timeScale is
        // 0; OutBack overshoots slightly before settling at 1.
        ScaleRoot.transform.DOScale(1f, 0.2f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            canClose = true;
        });
        isShopPanel = false;


    }
    protected override void OnOpen(object[] showParams)
    {
        if (showParams.Length > 0)
        {
            isShopPanel = true;
        }
    }
    public void Watch()
    {
        _Open.gameObject.SetActive(false);
        CoinInfo.SetActive(false);
        noad.SetActive(true);
    }
    public void ClosePanel(Action closeAct = null)
    {
        // Ignored while a tween is running, so repeated clicks do not restart the close.
        if (!canClose)
            return;
        SoundControl.Instance.PlaySound("winClose", 1f);
        canClose = false;


        ScaleRoot.DOKill();
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        ScaleRoot.transform.DOScale(0f, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() =>
        {
            HideSelf();
            closeAct?.Invoke();
        });
        MaskBG.DOFade(0, 0.2f);

    }
    protected override void OnClose(bool pushSelf)
    {
    }


    public System.Collections.IEnumerator PlayCoinGetAni(int level = 10)
    {
        int tempScore = Player.main.Coin;
        Debug.Log("tempScore:" + tempScore);
        coinFactory.GetComponent<Image>().DOFade(0, 0.2f);
        yield return new WaitForSeconds(0.1f);
        SoundControl.Instance.PlaySound("purchase_complete", 1f);
        int coinCount = 0;
        bool showedAni = false;
        // Coins spawned are level/3, capped at 8; the default 10 gives 3, 30 gives 8, and under 3
        // gives none, so the counter and ClosePanel never run.
        level = level / 3;
        if (level > 8) level = 8;
        for (int i = 0; i < level; i++)
        {
            GameObject coin = Instantiate(coinPrefab);
            coin.gameObject.SetActive(true);
            coin.transform.AttachTo(this.transform, true);
            coin.transform.position = coinFactory.transform.position;
            // Each coin starts 0.1s after the previous one and takes 0.3s to arrive.
            coin.GetComponent<RectTransform>().DOMove(coinTarget.transform.position, 0.3f).OnComplete(() =>
            {
                float scaleTime = UnityEngine.Random.Range(0.4f, 0.8f);
                if (!showedAni)
                {
                    showedAni = true;
                    // Only the first coin to arrive starts this counter; with 3 coins it lasts 0.3
                    // + 0.1 × 2 = 0.5s after a 0.3s delay.
                    DOTween.To(() => tempScore, x => tempScore = x, Player.main.Coin, 0.3f + 0.1f * (level - 1)).SetEase(Ease.InCubic).OnUpdate(() =>
                    {
                        CoinText.text = tempScore.ToString();
                    }).OnComplete(() =>
                    {
                        CoinText.text = Player.main.Coin.ToString();
                        coinFactory.GetComponent<Image>().DOFade(1, 0.2f);
                        ClosePanel();
                    }).SetDelay(0.3f);
                }
                // Each coin shrinks to half size over a random 0.4–0.8s, then is destroyed.
                coin.transform.DOScale(0.5f, scaleTime).OnComplete(() => Destroy(coin));
                coinCount++;
                SoundControl.Instance.PlaySound("coinget", 1f);
            }).SetDelay(0.1f * i);
        }

    }
}
