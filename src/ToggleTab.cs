using System;
using UnityEngine;

/// <summary>
/// Plain data for one tab with no logic of its own. Selection, enable checks and the protect time
/// are applied by the code that reads these fields.
/// </summary>
public class ToggleTab
{
    /// <summary>
    /// TAB按钮
    /// </summary>
    public UnityEngine.UI.Button m_TabBtn;
    /// <summary>
    /// TAB按钮上的文字
    /// </summary>
    public UnityEngine.UI.Text m_TabText;
    /// <summary>
    /// 选中状态使用的物体
    /// </summary>
    public UnityEngine.UI.Image m_ActiveObj;
    /// <summary>
    /// 未选中状态使用的物体
    /// </summary>
    public GameObject m_NoActiveObj;
    /// <summary>
    /// 对应的TAB页
    /// </summary>
    public GameObject m_TabPanel;
    /// <summary>
    /// 选中该TAB时触发之后的动作
    /// </summary>
    public Action m_ToggleAction;
    /// <summary>
    /// 选中该TAB之前判定项
    /// </summary>
    public ToggleEnableAction m_ToggleEnableAction;
    public delegate bool ToggleEnableAction();
    /// <summary>
    /// 选中该TAB后，再点击该TAB按钮会触发多次选中动作，这里设置保护时间防止重复触发选中动作之后的一些逻辑。
    /// </summary>
    public float m_ProtectTime = 0.0f;
}
