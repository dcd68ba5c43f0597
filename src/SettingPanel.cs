using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
using UnityEngine.Events;
using System.Xml.Serialization;
using System.Diagnostics;
using System;
using Debug = UnityEngine.Debug;

public class SettingPanel : PanelLogic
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
    GameObject SoundOpen;
    GameObject SoundClose;
    GameObject MusicOpen;
    GameObject MusicClose;

    GameObject VideoOpen;
    GameObject VideoClose;

    Text CoinText;
    Button backToLevel;

    public SettingPanel() : base("SettingPanel")
    {
        
    }
    protected override void OnInit()
    {       
        StartPoint = gameObject.FindChild<Transform>("StartPoint");
        EndPoint = gameObject.FindChild<Transform>("EndPoint");
        MaskBG = gameObject.FindChild<Image>("MaskBG");
        Texts = gameObject.FindChild<CanvasGroup>("Texts");
        backToLevel = gameObject.FindChild<Button>("BackToLevel");      
        CoinText = gameObject.FindChild<Text>("CoinText");
        CoinText.text = UtilTools.StringBuilder("x", Player.main.Star);        
        SoundOpen = gameObject.FindChild("SoundOpen");
        SoundClose = gameObject.FindChild("SoundClose");
        MusicOpen = gameObject.FindChild("MusicOpen");
        MusicClose = gameObject.FindChild("MusicClose");
        VideoClose = gameObject.FindChild("VideoClose");
        VideoOpen = gameObject.FindChild("VideoOpen");
        canClose = false;
        Texts.alpha = 0;
        ScaleRoot = gameObject.FindChild<CanvasGroup>("ScaleRoot");
        MaskBG.DOFade(0.75f, 0.2f);
        BindButton("Close", () => { ClosePanel(); });
        ScaleRoot.DOKill();
        ScaleRoot.transform.localScale = Vector3.zero;
        ScaleRoot.GetComponent<CanvasGroup>().alpha = 0;
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        ScaleRoot.transform.DOScale(1, 0.2f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => { canClose = true; });
        Player.main.musicChange.AppendCalls(OnMusicChange);
        Player.main.soundChange.AppendCalls(OnSoundChange);
        Player.main.videoChange.AppendCalls(OnVideoChange);
        OnMusicChange(null);
        OnSoundChange(null);
        OnVideoChange(null);
        BindButton("SoundButton", () => { Player.main.SoundOpen = 1 - Player.main.SoundOpen;
                                         SoundControl.Instance.PlaySound("keyTaping");                        
                  
        });
        BindButton("VideoButton", () => { Player.main.VideoOpen = 1 -  Player.main.VideoOpen;               
            SoundControl.Instance.PlaySound("keyTaping");
            
        });
        BindButton("MusicButton", () => { Player.main.MusicOpen = 1 - Player.main.MusicOpen;
                                          SoundControl.Instance.PlaySound("keyTaping");
                                          SoundControl.Instance.PlaySoundBG("BGM");
                                         SoundControl.Instance.SetBGPitch(1 - Player.main.MusicOpen);
            
        });
        BindButton("Help", () => {
            ClosePanel(() => { UIManager.CreatePanel<GuidePanel>(); });
        });
      
        BindButton(backToLevel, BackToLevel);
          }
    void OnMusicChange(object[] musicChange) 
    {
        MusicOpen.SetActive(Player.main.MusicOpen==0);       
        MusicClose.SetActive(!(Player.main.MusicOpen == 0));      
    }
    private void OnSoundChange(object[] musicChange)
    {
        SoundOpen.SetActive(Player.main.SoundOpen == 0);
        SoundClose.SetActive(!(Player.main.SoundOpen == 0));
    }
    private void OnVideoChange(object[] musicChange)
    {
        VideoOpen.SetActive(Player.main.VideoOpen == 0);
        VideoClose.SetActive(!(Player.main.VideoOpen == 0));
    }
    void BackToLevel()
    {
        ClosePanel(() => {         
            TELMEFEN.RemoveAD(new TELMEFENParam(TELMEFENType.Banner));          
            SoundControl.Instance.PlaySound("start");
            UIManager.GetPanelScript<InputPanel>().CloseAni();         
            UIManager.CreatePanel<StartPanel>(true,true);
        });     
    }
    protected override void OnOpen(object[] showParams)
    {
      
      
    }
    public void ClosePanel(System.Action closeAct = null)
    {
        if (!canClose) return;
        SoundControl.Instance.PlaySound("winClose");
        canClose =false;
        ScaleRoot.DOKill();       
        ScaleRoot.GetComponent<CanvasGroup>().DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        ScaleRoot.transform.DOScale(0, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() => { HideSelf();if(closeAct!=null) closeAct(); });
        MaskBG.DOFade(0, 0.2f);
    }
    protected override void OnClose(bool pushSelf)
    {
        Player.main.musicChange.RemoveCalls(OnMusicChange);
        Player.main.soundChange.RemoveCalls(OnSoundChange);
        Player.main.videoChange.RemoveCalls(OnVideoChange);
    }
}
