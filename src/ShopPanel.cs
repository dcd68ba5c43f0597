using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Diagnostics;
using System;
using Debug = UnityEngine.Debug;

public class ShopPanel : PanelLogic
{
    public GameObject LevelPrefab;
    public Transform LevelContent;
    public List<GameObject> level;

    Image MaskBG;
    CanvasGroup Texts;
    bool canClose;
    CanvasGroup ScaleRoot;
    Button[] items;

    Transform StartPoint;
    Transform EndPoint;
    public static bool haveBuy =false;
    Button noads;
    GameObject InputMask;
    GameObject Item1;
    public ShopPanel() : base("ShopPanel")
    {

    }
    protected override void OnInit()
    {
        Item1 = gameObject.FindChild("Item1");
        InputMask = gameObject.FindChild("InputMask");
        StartPoint = gameObject.FindChild<Transform>("StartPoint");
        EndPoint = gameObject.FindChild<Transform>("EndPoint");
        MaskBG = gameObject.FindChild<Image>("MaskBG");
        Texts = gameObject.FindChild<CanvasGroup>("Texts");
        coinPrefab = gameObject.FindChild("coinPrefab");
        CoinText = gameObject.FindChild<Text>("CoinText");
        coinTarget = gameObject.FindChild("coinTarget");
        noads = gameObject.FindChild<Button>("NoADS");
        canClose = false;
        noads.gameObject.SetActive(!Player.main.NoAD);
        Texts.alpha = 0;
        ScaleRoot = gameObject.FindChild<CanvasGroup>("ScaleRoot");
        MaskBG.DOFade(0.75f, 0.2f);
        Item1.SetActive(PlayerPrefs.GetInt("Item1", 0)==0);
       
        BindButton("Close", () => { ClosePanel(); }, UIBase.ButtonAniType.shake);
        BindButton("MaskBG", () => { ClosePanel(); }, UIBase.ButtonAniType.shake);
        ScaleRoot.DOKill();
        ScaleRoot.transform.localScale = Vector3.zero;
        ScaleRoot.GetComponent<CanvasGroup>().alpha = 0;
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        ScaleRoot.transform.DOScale(1, 0.2f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => { canClose = true; });

        Transform levelContent = gameObject.FindChild<Transform>("LevelContent");
        items = new Button[levelContent.childCount];
        for (int i = 0; i < levelContent.childCount; i++)
        {
            items[i] = gameObject.FindChild<Button>("Item" + (i + 1));
            int index = i;
            BindButton(items[index], () => { Pay(index); });
        }
        BindButton(noads, () =>
        {
            Pay(7);
        });

        BindButton("Restore", Restore, UIBase.ButtonAniType.shake, false);
        CoinText.text = UtilTools.StringBuilder(Player.main.Coin);
    }

   

    public void  Pay( int index)
    {
        InputMask.SetActive(true);
        haveBuy = true;
        if (coinFactory!=null)
        {
            coinFactory.GetComponent<Image>().DOKill();
            coinFactory.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        if(index!=7)
         coinFactory = items[index].gameObject.FindChild("coinFactory");
        Param param = new Param();
        CallbackInfo cbi = new CallbackInfo();
        param.cbi = cbi;
        param.cbi.Add(PurchaseManager.EventType.结束,()=> {
            InputMask.SetActive(false);
        });
        switch (index)
        {           
            case 0:
                param.data =  "gift.99";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(10));
                    Player.main.Coin += 500;
                    PlayerPrefs.SetInt("Item1", 1);
                    Item1.SetActive(false);
                });
                break;
            case 1:
                param.data = "purchase.99";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(10));
                    Player.main.Coin += 240;
                });
                break;
            case 2:
                param.data = "purchase.299";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(20));
                    Player.main.Coin += 720;
                });
                break;
            case 3:
                param.data = "purchase.499";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(30));
                    Player.main.Coin += 1320;
                });
                break;
            case 4:
                param.data = "purchase.999";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(40));
                    Player.main.Coin += 2880;
                });
                break;
            case 5:
                param.data = "purchase.1999";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(40));
                    Player.main.Coin += 6240;
                });
                break;
            case 6:
                param.data = "purchase.4999";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    StartCoroutine(PlayCoinGetAni(40));
                    Player.main.Coin += 18000;
                });
                break;
            case 7:
                param.data = "removeads.299";
                param.cbi.Add(PurchaseManager.EventType.成功, () => {
                    SoundControl.Instance.PlaySound("pruchase");
                    Player.main.NoAD = true;
                    TELMEFEN.RemoveAD(new TELMEFENParam(TELMEFENType.Banner));
                    noads.gameObject.SetActive(false);
                });
                break;
            default:
                break;
        }
        PurchaseManager.Purchase(param);
    }
    protected override void OnOpen(object[] showParams)
    {


    }
    public void ClosePanel(System.Action closeAct = null)
    {
        if (!canClose) return;
        SoundControl.Instance.PlaySound("winClose");
        canClose = false;
        ScaleRoot.DOKill();
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        ScaleRoot.transform.DOScale(0, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() => {
      
            if (!haveBuy) UIManager.CreatePanel<ADTipPanel>(true, 1);
            HideSelf(); });
        MaskBG.DOFade(0, 0.2f);
    }
    GameObject coinPrefab;
    Text CoinText;
    GameObject coinFactory;
    GameObject coinTarget;

    public IEnumerator PlayCoinGetAni(int level=10)
    {
        int tempScore = Player.main.Coin;//记录当前积分
        Debug.Log("tempScore:" + tempScore);
        coinFactory.GetComponent<Image>().DOFade(0,0.2f);

        yield return new WaitForSeconds(0.1f);
        SoundControl.Instance.PlaySound("purchase_complete");
        int coinCount = 0;
        bool showedAni = false;
        level /= 3;
        if (level > 8) level = 8;
        for (int i = 0; i < level; i++)
        {
            
            GameObject desCoinIns = Instantiate(coinPrefab);
            desCoinIns.gameObject.SetActive(true);
            desCoinIns.transform.AttachTo(transform);
            desCoinIns.transform.position = coinFactory.transform.position;
            desCoinIns.GetComponent<RectTransform>()
                .DOMove(coinTarget.transform.position, 0.3f)
                .OnComplete(() => {

                    float desScale = UnityEngine.Random.Range(0.4f, 0.8f);
                    if (!showedAni)
                    {
                        showedAni = true;

                        DOTween.To(() => tempScore, (x) => tempScore = x, Player.main.Coin,
                            0.3f + 0.1f*(level-1)).OnUpdate(() =>
                            {
                                CoinText.text = tempScore.ToString();
                            }).SetEase(Ease.InCubic).OnComplete(() => {
                                CoinText.text = Player.main.Coin.ToString();
                                coinFactory.GetComponent<Image>().DOFade(1, 0.2f);
                            }).SetDelay(0.3f);
                    }
                    desCoinIns.transform.DOScale(0.5f, desScale).OnComplete(() => Destroy(desCoinIns));
                    coinCount++;
                    SoundControl.Instance.PlaySound("coinget");
                }).SetDelay(0.1f * i);
        }
    }
    protected override void OnClose(bool pushSelf)
    {
        InputPanel inputPanel = UIManager.GetPanelScript<InputPanel>();
        if(inputPanel!=null)
        inputPanel.onCoinChange(null);
    }

    void Restore() {
        Param param = new Param();
        CallbackInfo cbi = new CallbackInfo();
        param.cbi = cbi;
        param.data = "removeads.299";
        param.cbi.Add<System.Collections.Generic.List<string>>(PurchaseManager.EventType.成功, (List<string> args) => {
            if (args != null && args.Count > 0)
            {
                foreach (var i in args)
                {
                    if (i .Equals("removeads.299"))
                    {
                        SoundControl.Instance.PlaySound("pruchase");
                        Player.main.NoAD = true;
                        TELMEFEN.RemoveAD(new TELMEFENParam(TELMEFENType.Banner));
                        noads.gameObject.SetActive(false);
                    }
                }
            }
        });
        PurchaseManager.QueryAll(param);
    }
}
