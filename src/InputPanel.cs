/*
 * Runs one level of a word-guessing panel. OnOpen takes the target word from the first open
 * parameter, lays out shuffled letter buttons and one answer slot per target character, and
 * pre-reveals slots marked in the level data. CheckAnswer is public and is not called from this
 * file; it joins the slots and routes the guess to InputSuccess, InputExtra or InputWrong. Each
 * accepted word is stored once in inputanswer and copied by AddAnswer as a colored row under
 * gameRoot; on the target word the level advances and the coin reward equals inputanswer.Count.
 * inputMask blocks taps during animations, and each path has to turn it off again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class InputPanel : PanelLogic
{
    private Image Clear;
    private Text CoinText;
    private CellSizeFitter cellSizeFitter;
    private GameObject inputPrefab;
    private Transform nextLetter;
    private GameObject inputMask;
    private Button ContinueBtn;
    private Text LevelText;
    private Button hint;
	private Button SHUFFLE;
	private RectTransform DaziRoot;

	private GameObject hinta;
	private RectTransform InputRoot2,InputTarget,InputTargetBanner;

	/// <summary>
	/// The word to find; every slot, hint and color check indexes into it by position.
	/// </summary>
	private string targetString;
    private RectTransform answerRoot;
    private GameObject answerPrefab;
    /// <summary>
    /// Answer slots in word order, so answers[i] always stands for targetString[i].
    /// </summary>
    private List<LetterCN> answers;
    //最外层的父节点
    private Transform gameRoot;
    /// <summary>
    /// Distinct letters of the target in first-seen order; AddAnswer uses them to tell letters in
    /// the word from letters that are absent.
    /// </summary>
    private List<char> chars;
    private LayoutElement GameOverRoot;
    private Text WordCount;
    private Text PowerCount;
    private List<string> inputanswer;//已经输入的答案
    private LevelInfo levelInfo;
    /// <summary>
    /// Set only by InputSuccess; AddAnswer reads it to decide whether to clear the slots and lift
    /// the mask after adding a row.
    /// </summary>
    private bool success = false;
    private List<InputLetterCN> input;//所有的字母
	private List<InputLetterCN> wrongInput;//错误的字母
	private List<Vector3> positions;
	/// <summary>
	/// Guards ReSetPos so a shuffle is ignored while the previous one's tweens are still running.
	/// </summary>
	private bool startMove = false;

    public InputPanel() : base("InputPanel")
	{
		
	}

	protected override void OnInit()
	{
		ShopPanel.haveBuy = false;
		SoundControl.Instance.PlaySound("enterLevel", 1f);
		hinta = gameObject.FindChild("hinta");

		coinFactory=gameObject.FindChild("coinFactory");
		coinPrefab=gameObject.FindChild("coinPrefab");
		coinTarget=gameObject.FindChild("coinTarget");
	
		InputRoot2 = gameObject.FindChild<RectTransform>("InputRoot2");
		InputTarget = gameObject.FindChild<RectTransform>("InputTarget");
		InputTargetBanner = gameObject.FindChild<RectTransform>("InputTargetBanner");
		SHUFFLE=gameObject.FindChild<Button>("SHUFFLE");
        DaziRoot = gameObject.FindChild<RectTransform>("DaziRoot");
        hint = gameObject.FindChild<Button>("Hint");
        inputMask = gameObject.FindChild("InputMask");
        CoinText = gameObject.FindChild<Text>("CoinText");
        nextLetter = gameObject.FindChild<Transform>("nextLetter");
        ContinueBtn = gameObject.FindChild<Button>("ContinueBtn");
        LevelText = gameObject.FindChild<Text>("LevelText");
        Clear = gameObject.FindChild<Image>("Clear");

        BindButton("AddCoinBtn", ()=>{
			UIManager.CreatePanel<ShopPanel>();
			SoundControl.Instance.PlaySound("winOpen", 1f);
		});
		BindButton("FreeCoin", ()=>{
			UIManager.CreatePanel<ADTipPanel>();
		});
		BindButton(SHUFFLE, ReSetPos);
		// The listener is called once with null so the coin text is correct before any change
		// fires; onCoinChange ignores its arguments.
		Player.main.coinChange.AppendCalls(onCoinChange);
        onCoinChange(null);
        cellSizeFitter = gameObject.FindChild<CellSizeFitter>("InputRoot");
        inputPrefab = gameObject.FindChild("InputPrefab");
		LevelText.text = "关卡  "+Player.main.MaxLevel;
        BindText("LevelText2", LevelText.text);
        BindButton(hint, Hint, UIBase.ButtonAniType.none);
        // The "guide" key stays 0 until the first open, so the guide panel appears only once per
        // saved preferences.
        if (PlayerPrefs.GetInt("guide", 0) == 0)
        {
            //判断第一次游戏，弹出指引框
            PlayerPrefs.SetInt("guide", 1);
            UIManager.CreatePanel<GuidePanel>();
        }
	}

	IEnumerator initBanner(){
		yield return 1;

		yield return new WaitForEndOfFrame();
	}

    /// <summary>
    /// Each loop appends a 0.3s move to local x 135, with the slider sound at its start, and then a
    /// 0.3s move back to -135. With loopCount 1 the animation runs 0.6s.
    /// </summary>
    private void PlayDaziAni(int loopCount = 1)
    {
        Sequence sequence = DOTween.Sequence();
        
        for (int i = 0; i < loopCount; i++)
        {
            sequence.Append(DaziRoot.DOLocalMoveX(135, 0.3f).OnStart(() =>
            {
                SoundControl.Instance.PlaySound("sliderMoving", 1f);
            }));
            sequence.Append(DaziRoot.DOLocalMoveX(-135, 0.3f));
        }
        sequence.Play();
    }

    public void onCoinChange(object[] args)
    {
        CoinText.text = Player.main.Coin.ToString();
    }

    /// <summary>
    /// Moves the nextLetter marker onto the first empty slot and hides it once every slot is
    /// filled.
    /// </summary>
    public void CheckNextEff()
    {
        LetterCN hasAnswer = GetInputAnswer();
        if (hasAnswer != null)
        {
            nextLetter.gameObject.SetActive(true);
            nextLetter.position = hasAnswer.transform.position;
        }
        else
        {
            nextLetter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Once the first empty slot is reached, `clear` stays true, so every later filled slot is
    /// emptied with a short scale pulse. For example, slot states filled, empty, filled, filled
    /// reset the last two slots.
    /// </summary>
    public void CheckClearAfter()
    {
        bool clear = false;
        for (int i = 0; i < answers.Count; i++)
        {
            clear = clear || answers[i].letterState == LetterCN.LetterState.empty;
            if (clear)
            {
                if (answers[i].letterState != LetterCN.LetterState.empty)
                {
                    answers[i].SetState(LetterCN.LetterState.empty);

                    var s = DOTween.Sequence();

                    var rect = answers[i].GetComponent<RectTransform>();
                    s.Append(rect.DOScale(1.1f, 0.1f));
                    s.Append(rect.DOScale(1, 0.1f));
                }
            }
        }
    }

	protected override void OnClose(bool pushSelf)
	{
	}

	protected override void OnOpen(object[] showParams)
    {
        // showParams[0] must be a string. Level data is looked up by Player.main.MaxLevel, not by
        // the word.
        targetString = (string)showParams[0];
        TJUMAnalytics.StartLevel(Player.main.MaxLevel.ToString());
		BindText("kaigua",targetString);
		inputanswer = new List<string>();

        PowerCount = gameObject.FindChild<Text>("PowerCount");
        gameRoot = gameObject.FindChild<Transform>("GameRoot");
        WordCount = gameObject.FindChild<Text>("WordCount");
        GameOverRoot = gameObject.FindChild<LayoutElement>("GameOverRoot");
        answerRoot = gameObject.FindChild<RectTransform>("AnswerRoot");
        answerPrefab = gameObject.FindChild("AnswerPrefab");

        levelInfo = TemplateManager.GetTemplateData<LevelInfoData>().GetTemplate(Player.main.MaxLevel);

        BindButton("OpenSetting", () =>
        {
			SoundControl.Instance.PlaySound("winOpen", 1f);
            UIManager.CreatePanel<SettingPanel>();
        });

        BindButton(ContinueBtn, Continue);

		// Keeps each letter once. For example, "LEVEL" gives chars L, E, V and availableWord
		// "LEV", which RandomWord pads and shuffles into the buttons.
		chars = new List<char>();
		string availableWord = string.Empty;
        for (int i = 0; i < targetString.Length; i++)
        {
			if (!chars.Contains(targetString[i]))
            {
				chars.Add(targetString[i]);
				availableWord += targetString[i];
            }
        }
		CreateInputBtn(RandomWord(availableWord));
        answers = new List<LetterCN>();
		// tipCount uses '1' for a pre-revealed slot. A shorter string is padded with '0', so "101"
		// for a five-letter word becomes "10100".
		string hintposition = levelInfo.tipCount;
		if (hintposition.Length < targetString.Length)
        {
			int source = targetString.Length - hintposition.Length;
            for (int i = 0; i < source; i++)
            {
				hintposition += "0";
            }
        }
		for (int i = 0; i < targetString.Length;i++)
		{
			LetterCN letterClone = GameObject.Instantiate(answerPrefab).GetComponent<LetterCN>();
            letterClone.transform.AttachTo(answerRoot);
            letterClone.gameObject.SetActive(true);
			// With an empty tipCount every slot starts hidden.
			if (!string.IsNullOrEmpty(levelInfo.tipCount))
            {
				letterClone.SetAnswer(targetString[i] + string.Empty, hintposition[i] == '1');
            }
            else
            {
				letterClone.SetAnswer(targetString[i] + string.Empty, false);
            }
            answers.Add(letterClone);
        }
		StartCoroutine(FitGameRootMask());
        StartCoroutine(initBanner());
        CheckHintBtn();
	}

    /// <summary>
    /// Resets every slot to the empty state and disables the hint button only when every slot
    /// already has its tip shown.
    /// </summary>
    private void CheckHintBtn()
    {
        LetterCN canHintLetter = null;
        foreach (var letter in answers)
        {
            letter.SetState(LetterCN.LetterState.empty);
            if(canHintLetter == null && !letter.hastip)
            {
                canHintLetter = letter;
            }
        }
        if (canHintLetter == null)
        {
            hint.interactable = false;
        }
    }

    public void CloseAni()
    {
        inputMask.SetActive(true);
        // The mask blocks taps during the 0.5s delay and the 0.5s fade, and then the panel hides
        // itself.
        GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetDelay(0.5f).OnComplete(()=>{
        HideSelf();
        });
    }

    /// <summary>
    /// Opens a new InputPanel for the next level. InputSuccess has already raised MaxLevel, so the
    /// new panel reads the next level's data.
    /// </summary>
    private void Continue()
    {
        HideSelf();
        UIManager.CreatePanel<InputPanel>(true, LevelManager.instance.Getlevel(), Player.main.MaxLevel);
    }

    /// <summary>
    /// 获取第一个空的答案格
    /// </summary>
    public LetterCN GetInputAnswer()
    {
        // Scans in slot order, so the leftmost empty slot wins.
        foreach (var letter in answers)
        {
            if (letter.letterState == LetterCN.LetterState.empty)
            {
                return letter;
            }
        }
        return null;
    }

    /// <summary>
    /// 检查是否成功了
    /// </summary>
    public void CheckAnswer()
    {
        // The guess is the slots' letters joined in order. The target is tested first, so a target
        // that is also a dictionary word counts as a level win. A word already in inputanswer is
        // not added again, but its animation still plays.
        string input = string.Empty;
        foreach (var item in answers)
        {
            input += item.currectletter;
        }

        if (input.Equals(targetString))
        {
            if (!inputanswer.Contains(input))
            {
                inputanswer.Add(input);
            }
            StartCoroutine(InputSuccess());
        }
        else if (DicCheck.instance.CheckInDic(input)|| CheckIN2(input))
        {
            if (!inputanswer.Contains(input))
            {
                inputanswer.Add(input);
            }
            InputExtra();
        }
        else
        {
            StartCoroutine(InputWrong());
        }
    }

    /// <summary>
    /// ch_n holds sections separated by ';'. Section 0 gives the button letters (see RandomWord),
    /// and section 1 is a comma-separated list of extra accepted words that must match exactly.
    /// </summary>
    private bool CheckIN2(string answer)
    {
        if (string.IsNullOrEmpty(levelInfo.ch_n))
        {
            return false;
        }
        List<string> list2 = new List<string>(levelInfo.ch_n.Split(';')[1].Split(','));
        if (list2.Contains(answer))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ends the level: plays the slot animations, records the word row, raises MaxLevel, clears the
    /// saved CurrentAnswer and locks hint and shuffle. The win sequence then runs on chained timers
    /// and tweens.
    /// </summary>
    public IEnumerator InputSuccess()
    {
        TJUMAnalytics.FinishLevel(Player.main.MaxLevel.ToString());
        success = true;
        int index = 0;
        foreach (var item in answers)
        {
            index++;
            item.PlaySuccess(index);
        }
        StartCoroutine(AddAnswer());
        inputMask.SetActive(true);
        Debug.Log("167");

		Player.main.MaxLevel++;
        PlayerPrefs.SetString("CurrentAnswer",string.Empty);

		hint.interactable=false;
		SHUFFLE.interactable=false;

        yield return new WaitForSeconds(0.3f);
		// The CanvasGroup added here both blocks the button grid and is the one faded on the next
		// line. Once the fade ends, ContinueBtn pops in after a further 1.5s.
		cellSizeFitter.gameObject.AddComponent<CanvasGroup>().interactable=false;
        cellSizeFitter.GetComponent<CanvasGroup>().DOFade(0, 0.4f).OnComplete(()=>{
            this.ContinueBtn.gameObject.SetActive(true);
            this.ContinueBtn.transform.localScale = Vector3.zero;
            this.ContinueBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            this.ContinueBtn.GetComponent<Image>().DOFade(1f, 0.4f).SetUpdate(true).SetEase(Ease.Linear).SetDelay(1.5f);
            this.ContinueBtn.transform.DOScale(1f, 0.4f).SetUpdate(true).SetEase(Ease.OutBack).SetDelay(1.5f).OnComplete(()=>{
            });
        });
        // Timeline: the clear sound plays at 0.8s, the results row starts at 1.25s, and its 0.6s
        // height tween begins 0.5s after that.
        TimerManager.AddDelayTimer("waitWin", 0.8f, args =>
        {
            SoundControl.Instance.PlaySound("level clear", 1f);
            TimerManager.AddDelayTimer("waitWin2", 0.45f, args =>
            {
                PlayDaziAni(1);
                this.WordCount.text = ":" + inputanswer.Count;
                this.PowerCount.text = "+" + inputanswer.Count;
                // tempsizeDelta is captured by the tween callbacks, so OnUpdate writes the growing
                // height into the same value each step, from 0 up to 200.
                Vector2 tempsizeDelta=new Vector2(525,0);
                ((RectTransform)this.GameOverRoot.transform).sizeDelta = tempsizeDelta;
                this.GameOverRoot.preferredHeight = 0;
                this.GameOverRoot.transform.AttachTo(gameRoot);
                this.GameOverRoot.gameObject.SetActive(true);
                float tempScore = 0;
                DOTween.To(()=>{
                    return tempScore;
                }, x=>{
                    tempScore = x;
                }, 200, 0.6f).OnUpdate(()=>{
                    this.GameOverRoot.preferredHeight = tempScore;
                    tempsizeDelta.y=tempScore;
                    ((RectTransform)this.GameOverRoot.transform).sizeDelta = tempsizeDelta;
                }).OnComplete(() =>
                {
                    // The Clear stamp starts at double size and shrinks to normal in 0.2s. Its
                    // sound is delayed 0.08s to land as it settles.
                    this.Clear.transform.localScale = 2f * Vector3.one;
                    this.Clear.transform.DOScale(Vector3.one, 0.2f);
                    TimerManager.AddDelayTimer("delayStamp", 0.08f, delegate(object[] args)
                    {
                        SoundControl.Instance.PlaySound("Stamp", 1f);
                    });
                    this.Clear.DOFade(1, 0.15f);
                    this.inputMask.SetActive(false);
                    ((RectTransform)this.gameRoot).DOAnchorPos(new Vector3(0, -250, 0), 0.4f).OnComplete(() =>
                    {
                        // MaxLevel has already been raised, so the first level that can show the
                        // ad is the one after level 13.
                        if (Player.main.MaxLevel > 13 && !Player.main.NoAD)
                        {
                            TELMEFENParam adParam = new TELMEFENParam(TELMEFENType.Insert);
                            TELMEFEN.ShowAD(adParam);
                        }
                        // The listener is removed before Coin is raised, so the text is not set
                        // straight to the new total. PlayCoinGetAni counts it up instead and adds
                        // the listener back when done.
                        Player.main.coinChange.RemoveCalls(onCoinChange);
                        StartCoroutine(PlayCoinGetAni(inputanswer.Count));
                        Player.main.Coin += inputanswer.Count;
                    });
                }).SetDelay(0.5f);
            });
        });
    }

   

    /// <summary>
    /// Used for a valid non-target word: same slot animation and recorded row as a win, but the
    /// level continues.
    /// </summary>
    public void InputExtra()
    {
        int index = 0;
        foreach (var item in answers)
        {
            index++;
            item.PlaySuccess(index);
        }
        StartCoroutine(AddAnswer());
    }

    /// <summary>
    /// Masks input, waits 0.3s, plays the wrong animation on every slot, waits 1s, then empties all
    /// slots and unmasks.
    /// </summary>
    public IEnumerator InputWrong()
    {
        inputMask.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        SoundControl.Instance.PlaySound("wrong", 1f);
        foreach (var item in answers)
        {
            item.PlayWrong();
        }
        yield return new WaitForSeconds(1f);
        foreach (var letter in answers)
        {
            letter.currectletter = string.Empty;
            letter.SetState(LetterCN.LetterState.empty);
        }
        CheckNextEff();
        inputMask.SetActive(false);
    }


    /// <summary>
    /// Clones answerRoot with its letter children as a record row under gameRoot. The clone is
    /// hidden, then resized to 70 high over 0.4s, colored per letter, and faded in at the end.
    /// </summary>
    private IEnumerator AddAnswer()
    {
        inputMask.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        SoundControl.Instance.PlaySound("correct", 1f);

        PlayDaziAni(1);

        GameObject temp = Instantiate(answerRoot.gameObject);
        CanvasGroup canvasGroup = temp.GetComponent<CanvasGroup>();
        float targetsized = 0;
        bool hasClear = false;
        // sizeDelta is a struct, so this copy keeps the clone's width with only the height changed
        // for the resize target.
        var sized = ((RectTransform)temp.transform).sizeDelta;
        sized.y = 70;
        yield return new WaitForSeconds(0.1f);
        canvasGroup.alpha = 0;
        temp.transform.AttachTo(gameRoot);
        temp.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.1f);
        temp.SetActive(true);
        ((RectTransform)temp.transform).DOSizeDelta(sized,0.4f).OnComplete(()=>{
            if (!success)
            {
                hasClear = true;
                foreach (var letter in answers)
                {
                    letter.currectletter = string.Empty;
                    letter.SetState(LetterCN.LetterState.empty);
                }
                CheckNextEff();
                inputMask.SetActive(false);
            }
        });
        for (int i = 0; i < temp.transform.childCount; i++)
        {
            LetterCN letter = temp.transform.GetChild(i).GetComponent<LetterCN>();
            letter.transform.localScale = Vector3.one;
            letter.findedImage.SetActive(false);
            letter.notinImage.SetActive(false);
            letter.activeImage.SetActive(false);
            // Letters in the word are green in the right position and red elsewhere. For target
            // "LEVEL", a guess "LEVER" colors L, E, V, E green; R is gray.
            if (chars.Contains(letter.currectletter[0]))
            {
                if (letter.currectletter.Equals(targetString[i] + string.Empty))
                {
                    letter.Text.color = letter.green;
                }
                else
                {
                    letter.Text.color = letter.red;
                }
            }
            else
            {
                letter.Text.color = letter.gray;
                // A letter absent from the word also dims each matching button, marking it as not
                // useful.
                foreach (var result in input)
                {
                    if (result.answer.Equals(letter.currectletter))
                    {
                        result.SetHalfAlpha();
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        canvasGroup.DOFade(1, 0.1f).SetDelay(0.1f);
    }

    /// <summary>
    /// Waits 0.08s per slot minus 0.1s while the clone is shown; for five slots that is 0.3s. It
    /// then toggles the clone, empties every slot and fades the clone in over 0.5s.
    /// </summary>
    private IEnumerator FitAnswerRoot(GameObject temp)
    {
        temp.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        temp.SetActive(true);
        yield return new WaitForSeconds(0.08f * (answers.Count) - 0.1f);
        temp.SetActive(false);
        yield return new WaitForEndOfFrame();
        temp.SetActive(true);
        foreach (var letter in answers)
        {
            letter.currectletter = string.Empty;
            letter.SetState(LetterCN.LetterState.empty);
        }
        temp.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
    }

    /// <summary>
    /// Waits 0.6s and then to the end of the frame before placing the marker. CheckNextEff copies a
    /// slot's world position, so it is read after this wait, not in the frame the slots are
    /// created.
    /// </summary>
    private IEnumerator FitGameRootMask()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
        CheckNextEff();
    }

    /// <summary>
    /// When ch_n is set, the button letters are section 0 with commas removed, shuffled, and
    /// levelInfo.n is not used.
    /// </summary>
    private string RandomWord(string word)
    {
        if (!string.IsNullOrEmpty(levelInfo.ch_n))
        {
            return randomList(levelInfo.ch_n.Split(';')[0].Replace(",", string.Empty));
        }
        // n is the total number of buttons, so the dictionary adds n minus the distinct target
        // letters. For example, n = 8 with a 5-letter target of 4 distinct letters adds 4.
        var newCount = levelInfo.n - word.Length;
        word += DicCheck.instance.GetRandomInput(word, newCount);
        return randomList(word);
    }

	/// <summary>
	/// Draws a random remaining character until none are left, so each character of a non-empty
	/// source appears once, repeats included.
	/// </summary>
	public string randomList(string source){
		List<char> templist=new List<char>();
		for (int i = 0; i < source.Length; i++) {
			templist.Add(source[i]);
		}
		List<char> newlist=new List<char>();
		do {
			int index=Random.Range(0,templist.Count);
			newlist.Add(templist[index]);
			templist.RemoveAt(index);
		}while(templist.Count>0);
		string result = string.Empty;
        foreach (var letter in newlist)
        {
            result+=letter;
        }
		return result;
	}

    /// <summary>
    /// Rebuilds the buttons: the old ones are destroyed, then one button is made per character of
    /// word, in order.
    /// </summary>
    public void CreateInputBtn(string word)
    {
        if (input == null)
        {
            input = new List<InputLetterCN>();
        }
		if (wrongInput == null) {
			wrongInput = new List<InputLetterCN> ();

		} else {
			wrongInput.Clear ();
		}
        foreach (var letter in input)
        {
            Destroy(letter.gameObject);
        }
        input.Clear();

        cellSizeFitter.SetCellNum(word.Length);

        for (int i = 0; i < word.Length; i++)
        {
            Transform parent=null;
            // Words under six letters use one grid. Longer words put the first half, rounded up,
            // in grid 1 and the rest in grid 2; for 7 letters that is 4 and 3.
            if (word.Length < 6)
            {
				parent=cellSizeFitter.gridLayoutGroup3.transform;
            }
            else
            {
                if (i < word.Length / 2 + word.Length % 2)
                {
					parent=cellSizeFitter.gridLayoutGroup1.transform;
                }
                else
                {
					parent=cellSizeFitter.gridLayoutGroup2.transform;
            }
            }
            InputLetterCN letterClone = GameObject.Instantiate(inputPrefab,parent).GetComponent<InputLetterCN>();
            letterClone.gameObject.SetActive(true);

            letterClone.Set(word[i] + string.Empty,this);
			if (!word.Contains(word[i] + string.Empty))
            {
				wrongInput.Add(letterClone);
            }
			
            input.Add(letterClone);
        }
    }

    /// <summary>
    /// A hint costs 120 coins; with fewer, the shop opens and nothing is spent.
    /// </summary>
    private void Hint()
    {
        if (Player.main.Coin < 120)
        {
			UIManager.CreatePanel<ShopPanel>();
            return;
        }

        Player.main.Coin -= (120);

        SoundControl.Instance.PlaySound("hint", 1f);
        LetterCN tip = null;
        // Every slot is reset to empty while the first slot without a tip is picked. CheckNextEff
        // then moves the marker to match.
        foreach (var item in answers)
        {
            item.SetState(LetterCN.LetterState.empty);
            if(tip == null && item.hastip == false)
            {
                tip = item;
            }
        }
        if (tip != null)
        {
            tip.ShowTip();
        }
        CheckHintBtn();
        CheckNextEff();
    }


    #region 重排

	/// <summary>
	/// Collects the current button world positions, shuffles them, and tweens each button to its
	/// new position over 0.3s. The first tween to finish clears startMove.
	/// </summary>
	private void ReSetPos(){
		if (startMove) {
			return;
		}
		SoundControl.Instance.PlaySound ("shuffle", 1f);
		startMove = true;
		positions = new List<Vector3> ();
		foreach (var item in input) {
			positions.Add (item.transform.position);
		}
		positions = randomList(positions);
		int index = 0;
		foreach (var item in input) {
			item.transform.DOMove (positions [index], 0.3f).OnComplete (() => {
				startMove = false;
			});
			index++;
		}
	}

	/// <summary>
	/// Empties sourceList while drawing from it; callers must use the returned list. Null or empty
	/// input is returned unchanged.
	/// </summary>
	public List<Vector3> randomList(List<Vector3> sourceList){
		if (sourceList == null || sourceList.Count == 0) {
			return sourceList;

		}
		List<Vector3> newlist=new List<Vector3>();
		do {
			int index=Random.Range(0,sourceList.Count);
			var s=sourceList[index];
			newlist.Add(s);
			sourceList.RemoveAt(index);
		}while(sourceList.Count>0);
		return newlist;
	}

	#endregion

    #region 金币掉落

    private GameObject coinFactory;//所有的金币都会从这里面掉出来
    private GameObject coinPrefab;//金币预设
	private GameObject coinTarget;
    /// <summary>
    /// Spawns one coin per reward point, with coin i starting at 0.1·i seconds; each flies 0.3s
    /// from coinFactory to coinTarget, then shrinks and is destroyed.
    /// </summary>
    public IEnumerator PlayCoinGetAni(int level = 10)
    {
        // StartCoroutine runs this up to the first yield at once, so tempScore is read before
        // InputSuccess adds the reward. For example, 50 coins plus 3 counts up from 50 to 53.
        int tempScore = Player.main.Coin;
        Debug.Log("tempScore:" + tempScore);
        coinFactory.GetComponent<Image>().DOFade(0, 0.2f);
        yield return new WaitForSeconds(0.1f);
        SoundControl.Instance.PlaySound("purchase_complete", 1f);
        int coinCount = 0;
        bool showedAni = false;
        for (int i = 0; i < level; i++)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(coinPrefab);
            obj.gameObject.SetActive(true);
            obj.transform.AttachTo(this.transform);
            obj.transform.position = coinFactory.transform.position;
            obj.transform.GetComponent<RectTransform>().DOMove(coinTarget.transform.position, 0.3f).OnComplete(() =>
            {
                float scale = Random.Range(0.4f, 0.8f);
                if (!showedAni)
                {
                    showedAni = true;
                    // The first coin to land starts the counter. Its length, 0.3 + 0.1·(level - 1)
                    // seconds, grows with the number of coins, so 3 coins give 0.5s.
                    DOTween.To(() =>
                        {
                            return tempScore;
                        }, x =>
                        {
                            tempScore = x;
                        }, Player.main.Coin, 0.3f + 0.1f * (level - 1)).SetEase(Ease.InCubic).OnUpdate(() =>
                        {
                            this.CoinText.text = tempScore.ToString();
                        }).OnComplete(() =>
                        {
                        this.CoinText.text = Player.main.Coin.ToString();
                            coinFactory.GetComponent<Image>().DOFade(1, 0.2f);
                        // The coin listener is added back only after the count-up, matching its
                        // removal in InputSuccess.
                        Player.main.coinChange.AppendCalls(onCoinChange);
                        }).SetDelay(0.3f);
                }
                obj.transform.DOScale(0.5f, scale).OnComplete(() => GameObject.Destroy(obj));
                coinCount++;
                SoundControl.Instance.PlaySound("coinget", 1f);
            }).SetDelay(0.1f * i);
        }
    }

    #endregion

}
