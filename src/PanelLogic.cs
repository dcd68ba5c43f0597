/*
 * Base for UI panels that holds a panel's name, showing flag and sort order, and runs the open and
 * close cycle that subclasses hook into through OnInit, OnOpen, OnRefresh and OnClose. Init asks
 * UIManager for the panel's layer, registers Top-layer panels in UIManager.topPanels and turns the
 * layer into a Canvas sorting order. Open runs OnOpen while the panel is not showing and OnRefresh
 * otherwise, then reports to UIManager; Close runs OnClose only while showing. Hiding goes through
 * UIManager.HidePanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI面板逻辑基类
/// </summary>
public class PanelLogic : UIBase
{
    /// <summary>
    /// 面板名称
    /// </summary>
    string _panelName;
    /// <summary>
    /// 面板的UI是否正在显示
    /// </summary>
    public bool isShowing = false;
    /// <summary>
    /// 是否打开就隐藏菜单
    /// </summary>
    public bool bDestoryOnHide = false;
    /// <summary>
    /// 面板的层级,值越大显示在越前面
    /// </summary>
    public int uiFlag = 1;

    public bool isSound = true;

    public PanelLogic(string prefabId)
    {
        _panelName = prefabId;
    }
    /// <summary>
    /// 界面面板名
    /// </summary>
    public string panelName
    {
        get
        {
            return _panelName;
        }
    }
    /// <summary>
    /// 获取layer
    /// </summary>
    public int UIFlag
    {
        get
        {
            return uiFlag;
        }
        set
        {
            uiFlag = value;
            // Each assignment is pushed straight to the Canvas sorting order by ChangeFlag.
            ChangeFlag();
        }
    }

    #region function
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void Init(string panelName)
    {
        _panelName = panelName;
        var flag = UIManager.GetPanelLayer(this);
        // Every panel set up through Init has this flag set to true, replacing the false default.
        bDestoryOnHide = true;
        if (flag == UILayer.Top)
        {
            // The panel is added to topPanels before UpdateUIFlag runs, so the index lookup there
            // finds it already registered.
            UIManager.topPanels.Add(this);
        }
        UpdateUIFlag(flag);
        OnInit();
    }
    void UpdateUIFlag(UILayer flag)
    {
        if (flag == UILayer.Top)
        {
            // Top-layer panels sort at the Top value plus their index from UIManager; for example,
            // index 2 gives Top + 2.
            flag = flag + UIManager.GetTopPanelIndex(this);
        }
        UIFlag = (int)flag;
    }
    /// <summary>
    /// 根据新的索引更新flag信息
    /// </summary>
    public void UpdateUIFlag()
    {
        var flag = UIManager.GetPanelLayer(this);
        UpdateUIFlag(flag);
    }
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="showParams"></param>
    public virtual void Open(params object[] showParams)
    {
        // The GameObject is activated on every call, even when the panel is already showing.
        gameObject.SetActive(true);
        if (!isShowing)
        {
            isShowing = true;
            // isShowing is already true here, so if OnOpen throws, the error is logged,
            // OnPanelOpenFunc still runs, and the next Open goes to OnRefresh.
            try
            {
                OnOpen(showParams);
                // Runs after OnOpen so that graphics OnOpen activates are included, because the
                // scan skips the materials of inactive children.
                FindMaterial(transform);
            }
            catch (Exception e)
            {
                LogSystem.LogError(e);
            }
        }
        else
        {
            OnRefresh(showParams);
        }
        UIManager.OnPanelOpenFunc(this);
    }
    /// <summary>
    /// 界面关闭
    /// </summary>
    public virtual void Close(bool pushSelf = true)
    {
        // Closing a hidden panel does nothing, and Close never deactivates the GameObject itself.
        if (isShowing) {

            isShowing = false;
            OnClose(pushSelf);
            DestoryImageMaterial();
        }
    }
    /// <summary>
    /// 播放打开声音
    /// </summary>
    protected virtual void PlayOpenAudio()
    {
    }
    #endregion
    #region callback
    /// <summary>
    /// 界面被创建
    /// </summary>
    protected virtual void OnInit()
    {
    }
    /// <summary>
    /// 界面打开
    /// </summary>
    protected virtual void OnOpen(object[] showParams)
    {

    }
    /// <summary>
    /// 界面关闭
    /// </summary>
    protected virtual void OnClose(bool pushSelf)
    {

    }
    /// <summary>
    /// 界面打开后刷新
    /// </summary>
    protected virtual void OnRefresh(object[] showParams)
    {
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="param">参数</param>
    protected virtual void OnClick(GameObject sender, object param)
    {
    }
    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    protected virtual void OnClickClose()
    {
    }
    /// <summary>
    /// Both overloads hand this panel to UIManager.HidePanel.
    /// </summary>
    public void HideSelf(bool backPanel)
    {
        UIManager.HidePanel(this);
    }
    public void HideSelf()
    {
        UIManager.HidePanel(this);
    }
    /// <summary>
    /// 是否可见
    /// </summary>
    public bool IsShow()
    {
        return isShowing;
    }
    #endregion
    void ChangeFlag()
    {
        // Unity's overloaded == makes this true for a destroyed component, so setting UIFlag on a
        // destroyed panel only stores the value.
        if (this == null || gameObject == null)
        {
            return;
        }
        var canvas = gameObject.GetComponent<Canvas>();
        if (canvas != null)
        {
            // overrideSorting lets this Canvas use its own sortingOrder; without a Canvas the flag
            // is only stored.
            canvas.overrideSorting = true;
            canvas.sortingOrder = uiFlag;
        }
    }
}
