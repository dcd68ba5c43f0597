/*
 * Runs a three-reel multiplier slot on gold. A slider picks a stake of up to 500, capped by the
 * coin balance. Spin takes the stake and 10 stars, rolls the reels with DOTween, and pays the
 * stake times the sum of the three landed multipliers. OnOpen finds the children, resets the
 * reels, slider and buttons, and subscribes to star changes; Close unsubscribes. OnValueChanged
 * keeps the digits, Spin's enabled state and sliderValue current. IESpin reads sliderValue, draws
 * TargetGold, times its waits to the tweens it starts, and hands off to PlayCoinGetAni, whose last
 * arriving coin closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class GoldRewardPanel : PanelLogic
{
    public CanvasGroup CG;
    public Transform[] Tran_Reward;
    public Text[] Text_Reward;
    public GameObject Btn_Spin;
    public Transform Tran_Board;
    public Transform[] Tran_Coins;
    bool Bo_Rolling;
    RectTransform Ganzi;
    private Text StarText;
    public Text[] inputs;
    Color redColor;
    Color greenColor;
    int maxGold;
    Text TotleRate;
    Slider _slider;

    GameObject coinPrefab;
    Text CoinText;
    Transform coinTarget;
    GameObject lockImage;
    GameObject Stars1, Stars2;

    Transform CoinInput, CoinInputEff, CoinInputTarget1, CoinInputTarget;

    public GoldRewardPanel() : base("GoldRewardPanel")
    {
    }

    /// <summary>
    /// Swaps CoinInput for its effect copy, shrunk to 1% and placed on the original, so IESpin can
    /// grow and fly the copy while the original is hidden.
    /// </summary>
    void InitCoinInputEff()
    {
        CoinInputEff.localScale = 0.01f * Vector3.one;
        CoinInputEff.position = CoinInput.position;
        CoinInputEff.gameObject.SetActive(true);
        CoinInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores its arguments, so OnOpen can also call it with null to fill the label.
    /// </summary>
    void onStarChange(object[] args)
    {
        StarText.text = Player.main.Star.ToString();
    }

    float sliderValue;
    protected override void OnOpen(params object[] showParams)
    {
        base.OnOpen(showParams);

        BindButton("Close", CloseScene, UIBase.ButtonAniType.shake, false, false,118);

        CoinInputEff = gameObject.FindChild<Transform>("CoinInputEff");
        TotleRate = gameObject.FindChild<Text>("TotleRate");
        CoinInput = gameObject.FindChild<Transform>("CoinInput");
        Stars1 = gameObject.FindChild("Stars1");
        Stars2 = gameObject.FindChild("Stars2");
        CoinInputTarget = gameObject.FindChild<Transform>("CoinInputTarget");
        CoinInputTarget1 = gameObject.FindChild<Transform>("CoinInputTarget1");
        StarText = gameObject.FindChild<Text>("StarText");
        CoinText = gameObject.FindChild<Text>("CoinText");
        lockImage = gameObject.FindChild("LockImage");
        // The coin label is set once here; after that, only the counter tweens in IESpin and
        // PlayCoinGetAni update it.
        CoinText.text = Player.main.Coin.ToString();

        coinTarget = gameObject.FindChild<Transform>("CoinTarget");
        coinPrefab = gameObject.FindChild("CoinPrefab");
        coinFactory1 = gameObject.FindChild<Transform>("CoinFactory1");
        coinFactory2 = gameObject.FindChild<Transform>("CoinFactory2");
        // Red marks a partial stake and green a full one in OnValueChanged.
        redColor = new Color(231 / 255f, 0, 0);
        greenColor = new Color(0, 231 / 255f, 0);
        // Stake ceiling: the slider's 0..1 range is scaled by it, and IESpin's full-stake check
        // compares against it.
        maxGold = 500;
        _slider = gameObject.FindChild<Slider>("Slider");
        // A spin locks the slider and Close; opening again frees them.
        _slider.interactable = true;
        gameObject.FindChild<Button>("Close").interactable = true;
        Tran_Board = gameObject.FindChild<Transform>("GoldReward");
        // The board starts at scale 0 and alpha 0 and pops in over 0.2s. DOKill stops any fade
        // still running from an earlier close, and SetUpdate(true) lets the tweens run while
        // Time.timeScale is 0.
        Tran_Board.localScale = Vector3.zero;
        CG = Tran_Board.GetComponent<CanvasGroup>();
        CG.DOKill();
        CG.alpha = 0;
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(1, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        Ganzi = gameObject.FindChild<RectTransform>("Ganzi");
        Btn_Spin = gameObject.FindChild("Btn_Spin");
        BindButton(Btn_Spin.GetComponent<Button>(), Spin, UIBase.ButtonAniType.shake, true, 0f, 118);
        // The arrays are rebuilt on every open; row IRn pairs with text TRn.
        Tran_Reward = new Transform[6];
        Text_Reward = new Text[6];
        inputs = new Text[3];
        lockImage.SetActive(false);
        for (int i = 0; i < Tran_Reward.Length; i++)
        {
            Tran_Reward[i] = gameObject.FindChild<Transform>("IR" + (i + 1));
            Text_Reward[i] = gameObject.FindChild<Text>("TR" + (i + 1));
        }
        Btn_Spin.SetActive(true);
        // Rows 0-2 rest at y 0, where reels land, and show x1.0, which CheckRed turns red. Rows
        // 3-5 wait at y 1, the height every roll step starts from, with random faces. A spin
        // leaves rows 3-5 at y -1, and this reset puts them back.
        for (int i = 0; i < 3; i++)
        {
            Tran_Reward[i].SetLocalPositionY(0);
            Text_Reward[i].text = CheckRed("x" + 1.0f.ToString("0.0"));
        }
        for (int i = 3; i < 6; i++)
        {
            Tran_Reward[i].SetLocalPositionY(1f);
            Text_Reward[i].text = CheckRed("x" + Random.Range(0.1f, 1.5f).ToString("0.0"));
        }

        for (int i = 0; i < 3; i++)
        {
            inputs[i] = gameObject.FindChild<Text>("Input" + (i + 1));
        }
        // Removing before adding keeps repeated opens from stacking duplicate listeners.
        _slider.onValueChanged.RemoveListener(OnValueChanged);
        _slider.onValueChanged.AddListener(OnValueChanged);
        OnValueChanged(0);
        // Keeps the star label in sync with later changes until Close. Calling it once fills it in
        // now.
        Player.main.starChange.AppendCalls(onStarChange);
        onStarChange(null);
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// 关闭窗口
    /// <param name="pushSelf">设置是否进入窗口栈</param>
    /// </summary>
    public override void Close(bool pushSelf = true)
    {
        Player.main.starChange.RemoveCalls(onStarChange);
        base.Close(pushSelf);
    }

    public void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetUpdate(true);
        CG.DOFade(0, 0.2f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(()=> HideSelf());
    }

    public void Spin()
    {
        StartCoroutine(IESpin());
    }

    private void OnValueChanged(float value)
    {
        // The slider maps 0..1 to 0..maxGold. If that exceeds the balance, it is snapped back to
        // Coin/maxGold and value follows the clamped slider. A zero balance therefore forces 0 and
        // disables Spin, as do fewer than the 10 stars that a spin costs.
        int gold = (int)(maxGold * value);
        if (gold > Player.main.Coin)
        {
            gold = Player.main.Coin;
            _slider.value = gold / (float)maxGold;
            value = _slider.value;
        }
        Btn_Spin.GetComponent<Button>().interactable = value != 0 && Player.main.Star >= 10;
        // Splits gold into three digits: 347 gives 3, 4 and 7. Gold never exceeds 500, so
        // inputs[0] stays a single digit.
        inputs[2].text = UtilTools.StringBuilder(gold % 10);
        inputs[0].text = UtilTools.StringBuilder(gold / 100);
        inputs[1].text = UtilTools.StringBuilder((gold / 10) % 10);
        // After the clamp, value reaches 1 only with a balance of at least 500. Only then do the
        // digits turn green and lockImage show, the same case IESpin treats as locked.
        if (value == 1)
        {
            inputs[0].color = greenColor;
            inputs[1].color = greenColor;
            inputs[2].color = greenColor;
            lockImage.SetActive(true);
        }
        else
        {
            inputs[0].color = redColor;
            inputs[1].color = redColor;
            inputs[2].color = redColor;
            lockImage.SetActive(false);
        }
        // IESpin computes the stake from this clamped value.
        sliderValue = value;

    }

    /// <summary>
    /// Performs one spin. It locks the controls, plays the coin-in effect and takes the stake,
    /// draws the landing multipliers, and rolls the reels. It waits for the last reel, then pays
    /// out, takes 10 stars and stops the star blinking.
    /// </summary>
    IEnumerator IESpin()
    {
        _slider.interactable = false;
        // One spin at a time, and the panel stays open until it has paid out.
        Btn_Spin.GetComponent<Button>().interactable = false;
        gameObject.FindChild<Button>("Close").interactable = false;
        // The effect grows and moves to CoinInputTarget1 in 0.4s, then to CoinInputTarget in 0.2s,
        // then halves in 0.1s and hides: 0.7s in all, which the next wait matches.
        InitCoinInputEff();
        CoinInputEff.DOMove(CoinInputTarget1.position, 0.4f).SetEase(Ease.OutQuad);
        CoinInputEff.DOScale(CoinInputTarget1.localScale, 0.4f).OnComplete(() =>
        {
            CoinInputEff.DOMove(CoinInputTarget.position, 0.2f).SetEase(Ease.OutQuad);
            CoinInputEff.DOScale(CoinInputTarget.localScale, 0.2f).OnComplete(() =>
            {
                CoinInputEff.DOScale(CoinInputTarget.localScale * 0.5f, 0.1f).OnComplete(() =>
                {
                    CoinInputEff.gameObject.SetActive(false);

                });
                CoinInputEff.DOMoveZ(0, 0.1f);
            });
        });

        yield return new WaitForSeconds(0.7f);
        // Ganzi tilts 30 degrees about x and comes back 0.2s later.
        Ganzi.DORotate(Vector3.left * 30, 0.2f);
        Stars1.SetActive(true);

        // The "Stars" timer flips both star objects every 0.2s after Stars1 is switched on; it is
        // destroyed by name after the payout.
        TimerManager.AddTimerRepeat("Stars", 0.2f, (args) =>
        {
            Stars1.SetActive(!Stars1.active);
            Stars2.SetActive(!Stars2.active);
        });
        // At full stake, reel 0 is pinned at 1 and neither it nor its partner row 3 rolls below.
        bool b_locked = maxGold == 500 && sliderValue == 1;
        if (b_locked)
        {
            TargetGold[0] = 1;
            Text_Reward[0].text = "x1.0";
        }
        else
        {
            // TargetGold[0] must be drawn first, because GetRandom23 picks its odds from it.
            TargetGold[0] = GetRandom1();
        }
        TargetGold[2] = GetRandom23();
        TargetGold[1] = GetRandom23();
        // For example, a sliderValue of 0.4 gives a stake of 200. The stake leaves the balance at
        // once, and the label counts down from the old balance over 0.4s.
        int _gold = (int)(maxGold * sliderValue);
        int tempScore = Player.main.Coin;
        Player.main.Coin -= _gold;
        Debug.Log("_gold:" + _gold);

        DOTween.To(() => tempScore, (x) => tempScore = x, Player.main.Coin, 0.4f).SetEase(Ease.InOutQuad).OnUpdate(() =>
        {
            CoinText.text = tempScore.ToString();
        }).OnComplete(() =>
        {
            CoinText.text = Player.main.Coin.ToString();
        });
        yield return new WaitForSeconds(0.2f);
        Ganzi.DORotate(Vector3.zero, 0.2f);

        Bo_Rolling = true;
        Btn_Spin.SetActive(false);
        // Each reel drops for 0.1s, rolls 5, 8 or 11 steps of 0.2s, then settles for 0.1s. Reels
        // 0, 1 and 2 therefore land at 1.2s, 1.8s and 2.4s.
        for (int i = 0; i < 3; i++)
        {
            if (b_locked && i == 0)
                continue;
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            int _i = i;
            _t.DOLocalMoveY(-1, RollRate / 2).SetEase(Ease.Linear).OnComplete(() =>
            {
                _t.SetLocalPositionY(1);
                // With DOTween's default restart loops, each step runs from y 1 to -1 and shows a
                // new random face.
                _t.DOLocalMoveY(-1, RollRate).SetEase(Ease.Linear).SetLoops(5 + _i * 3).OnStepComplete(() =>
                {
                    _text.text = CheckRed("x" + Random.Range(0.1f, 1.5f).ToString("0.0"));
                }).OnComplete(() =>
                {
                    // The landing face is TargetGold formatted to one decimal, so CheckRed can
                    // mark it.
                    _text.text = CheckRed("x" + TargetGold[_i].ToString("0.0"));
                    _t.SetLocalPositionY(1);
                    _t.DOLocalMoveY(0, RollRate / 2).SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            // Reel 2 lands last, so its completion ends the roll.
                            if (_i == 2)
                            {
                                Bo_Rolling = false;
                                Invoke("audiogot", 0.5f);
                            }
                        });
                });
            });
        }
        // Rows 3-5 roll 6, 9 and 12 steps (1.2s, 1.8s and 2.4s), stopping with reels 0, 1 and 2.
        for (int i = 3; i < 6; i++)
        {
            if (b_locked && i == 3)
                continue;
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            _t.DOLocalMoveY(-1, RollRate).SetEase(Ease.Linear).SetLoops(6 + (i - 3) * 3).OnStepComplete(() =>
            {
                _text.text = CheckRed("x" + Random.Range(0.1f, 1.5f).ToString("0.0"));
            });
        }
        // 12 steps of 0.2s is 2.4s, when reel 2 has landed.
        yield return new WaitForSeconds(RollRate * 12);

        // The counter tweens in PlayCoinGetAni read Player.main.Coin only after each coin's drop
        // of at least 1.1s, so they count up to the balance after the payout below.
        PlayCoinGetAni();
        // For example, faces x0.3, x0.4 and red x2.0 give 2.7. With a stake of 200, the balance
        // gains (int)(200 * 2.7) = 540.
        TotleRate.text = "x" + (ReadRate(Text_Reward[0].text) +
                                      ReadRate(Text_Reward[1].text) +
                                      ReadRate(Text_Reward[2].text));
        Player.main.Coin += (int)(_gold * UtilTools.FloatParse(TotleRate.text.Replace("x", string.Empty), 0f));
        Player.main.Star -= 10;
        TimerManager.Destroy("Stars");
        Stars1.SetActive(false);
        Stars2.SetActive(false);
        yield return new WaitForSeconds(1.5f);

    }

    /// <summary>
    /// Landing multipliers for reels 0-2, redrawn on every spin.
    /// </summary>
    float[] TargetGold = new float[3];

    /// <summary>
    /// Wraps any face that reads exactly x1.0 or x2.0 in red rich-text tags.
    /// </summary>
    string CheckRed(string temp)
    {
        if (temp.Equals("x1.0") || temp.Equals("x2.0"))
        {
            return UtilTools.StringBuilder("<color=red>" + temp + "</color>");
        }
        return temp;
    }

    /// <summary>
    /// Strips the colour tags and the "x" so the bare number can be parsed.
    /// </summary>
    float ReadRate(string temp)
    {
        return UtilTools.FloatParse(temp.Replace("<color=red>", string.Empty).Replace("</color>", string.Empty).Replace("x", string.Empty), 0f);
    }

    /// <summary>
    /// Seconds per roll step; every reel duration and the final wait are multiples of it.
    /// </summary>
    float RollRate = 0.2f;
    Transform coinFactory1;
    Transform coinFactory2;

    /// <summary>
    /// Spawns 20 coins under coinFactory1 at random positions. After a random 0.1-0.5s delay, each
    /// drops with an elastic ease over 1-1.4s, then moves to coinFactory2 and shrinks on its way to
    /// coinTarget over 0.4-0.8s.
    /// </summary>
    public void PlayCoinGetAni()
    {
        int tempScore = Player.main.Coin;
        int coinCount = 0;
        for (int i = 0; i < 20; i++)
        {
            GameObject obj = Instantiate(coinPrefab, coinFactory1);
            obj.gameObject.SetActive(true);
            obj.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(Random.Range(-0.66f, 1.72f), Random.Range(0.7f, 2f), 0);
            obj.transform.GetComponent<RectTransform>().DOLocalMoveY(-0.1f, Random.Range(1f, 1.4f)).OnComplete(() =>
            {
                obj.transform.SetParent(coinFactory2);
                float time = Random.Range(0.4f, 0.8f);

                // Each landing coin starts its own 0.4s counter tween after a 0.4s delay, all
                // sharing one tempScore.
                DOTween.To(() => tempScore, (x) => tempScore = x, Player.main.Coin, 0.4f).SetEase(Ease.InOutQuad).OnUpdate(() =>
                {
                    CoinText.text = tempScore.ToString();
                }).OnComplete(() =>
                {
                    CoinText.text = Player.main.Coin.ToString();
                }).SetDelay(0.4f);
                obj.transform.DOScale(0.5f, time);
                obj.transform.DOMove(coinTarget.position, time).OnComplete(() =>
                {
                    // The panel closes when the twentieth coin arrives, whichever coin that is,
                    // and then each coin is destroyed.
                    coinCount++;
                    if (coinCount == 20)
                    {
                        CloseScene();
                    }
                    Destroy(obj);
                });
            }).SetEase(Ease.OutElastic).SetDelay(Random.Range(0.1f, 0.5f));
        }
    }

    private void audiogot()
    {
    }

    /// <summary>
    /// Draws reel 0's multiplier from 1000 equal cases: 85% a value in 0.1-0.5, 13% a value in
    /// 0.5-1, and 2% exactly 2.
    /// </summary>
    private float GetRandom1()
    {
        int i = Random.Range(0, 1000);
        if (i < 850)
        {
            return Random.Range(0.1f, 0.5f);
        }
        if (i < 980)
        {
            return Random.Range(0.5f, 1f);
        }
        return 2;
    }

    /// <summary>
    /// Draws reels 1 and 2 with odds set by reel 0. Below 0.5 the split is 95%, 4% and 1%; below 1
    /// it is 98%, 1% and 1%. Otherwise it is 98%, 1.5% and 0.5% for 0.1-0.5, 0.5-1 and exactly 2.
    /// </summary>
    private float GetRandom23()
    {
        int i = Random.Range(0, 1000);
        if (TargetGold[0] < 0.5f)
        {
            if (i < 950)
            {
                return Random.Range(0.1f, 0.5f);
            }
            if (i < 990)
            {
                return Random.Range(0.5f, 1f);
            }
            return 2;
        }
        else if (TargetGold[0] < 1f)
        {
            if (i < 980)
            {
                return Random.Range(0.1f, 0.5f);
            }
            if (i < 990)
            {
                return Random.Range(0.5f, 1f);
            }
            return 2;
        }
        else
        {
            if (i < 980)
            {
                return Random.Range(0.1f, 0.5f);
            }
            if (i < 995)
            {
                return Random.Range(0.5f, 1f);
            }
            return 2;
        }
    }

}
