using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理: makes panels from UIPrefab/ under one UI root, and keeps the pop-ups' sorting order.
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager instance;
    readonly List<PanelLogic> panels = new List<PanelLogic>();
    readonly List<PanelLogic> tops = new List<PanelLogic>();

    static UIManager Instance
    {
        get
        {
            // The root is made on first use, and again once it has been destroyed.
            if (instance == null)
            {
                instance = new GameObject("UIRoot").AddComponent<UIManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Top-layer panels, the front one last.
    /// </summary>
    public static List<PanelLogic> topPanels
    {
        get { return Instance.tops; }
    }

    /// <summary>
    /// Loads UIPrefab/T, adds T to the copy and inits it, then opens it. A panel of type T that is
    /// already showing is opened again.
    /// </summary>
    public static T CreatePanel<T>(bool open = true, params object[] args) where T : PanelLogic
    {
        T panel = GetPanelScript<T>();
        if (panel == null)
        {
            string name = typeof(T).Name;
            GameObject go = null;
            ResourceManager.LoadGameObject(ResourceDefine.UIPath + name, prefab => go = Instantiate(prefab, Instance.transform));
            go.name = name;
            panel = go.AddComponent<T>();
            Instance.panels.Add(panel);
            panel.Init(name);
        }
        if (open)
        {
            panel.Open(args);
        }
        return panel;
    }

    public static T GetPanelScript<T>() where T : PanelLogic
    {
        foreach (var panel in Instance.panels)
        {
            if (panel is T && panel != null)
            {
                return (T)panel;
            }
        }
        return null;
    }

    public static void HidePanel(PanelLogic panel)
    {
        panel.Close();
        Instance.panels.Remove(panel);
        if (Instance.tops.Remove(panel))
        {
            UpdateTopFlags();
        }
        if (panel.bDestoryOnHide)
        {
            Destroy(panel.gameObject);
        }
        else
        {
            panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The start screen and the level are Normal; every pop-up is Top.
    /// </summary>
    public static UILayer GetPanelLayer(PanelLogic panel)
    {
        return panel is StartPanel || panel is InputPanel ? UILayer.Normal : UILayer.Top;
    }

    public static int GetTopPanelIndex(PanelLogic panel)
    {
        return Instance.tops.IndexOf(panel);
    }

    /// <summary>
    /// Puts an opened panel in front of the others of its layer.
    /// </summary>
    public static void OnPanelOpenFunc(PanelLogic panel)
    {
        panel.transform.SetAsLastSibling();
        if (Instance.tops.Remove(panel))
        {
            Instance.tops.Add(panel);
            UpdateTopFlags();
        }
    }

    static void UpdateTopFlags()
    {
        foreach (var top in Instance.tops)
        {
            top.UpdateUIFlag();
        }
    }
}
