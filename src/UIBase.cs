/*
 * MonoBehaviour base for UI scripts, with button and toggle binding helpers and a material store
 * kept per object. Button binding adds a ButtonTweenControl when missing and registers the
 * callback there with an animation type, debounce settings and a sound id. FindMaterial walks a
 * transform tree and stores a copy of each graphic's material under its GameObject name;
 * HideMaterial gives graphics a hide material from MaterialCache and turns them, and
 * RecoveryMaterial puts the stored copies back. Because entries are keyed by name, graphics that
 * share a name share one entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class UIBase : MonoBehaviour
{

    /// <summary>
    /// Passed on as an int, so the member order matters: none is 0, normalScale is 1 and shake is
    /// 2.
    /// </summary>
    public enum ButtonAniType
    {
        none,      //无动画
        normalScale,     //全按钮通用动画
        shake    //抖动动画
    }
    /// <summary>
    /// 绑定按钮事件
    /// </summary>
    /// <param name="btn">需要绑定的按钮</param>
    /// <param name="callback">回调</param>
    /// <param name="type">动画类型</param>
    /// <param name="debounce">是否防止多次点击</param>
    /// <param name="debounceTime">防止多次点击的持续时间,单位为秒</param>
    /// <param name="sound">音效名称</param>
    public void BindButton(
      Button btn,
      UnityAction callback,
      ButtonAniType type = ButtonAniType.normalScale,
      bool debounce = true,
      float debounceTime = 0f,
      int sound = 118)
    {
        // The component is added only once, so later binds on the same button hand further
        // listeners to that same component.
        if (btn.GetComponent<ButtonTweenControl>() == null)
        {
            btn.gameObject.AddComponent<ButtonTweenControl>();
        }
        btn.GetComponent<ButtonTweenControl>().AddListener((int)type, callback, debounce, debounceTime, sound);
    }
    /// <summary>
    /// 按名字绑定按钮: finds the Button among the children and binds it as above. The bool stands
    /// where that overload takes the debounce time; callers pass false, which adds no time.
    /// </summary>
    public void BindButton(
      string name,
      UnityAction callback,
      ButtonAniType type = ButtonAniType.normalScale,
      bool debounce = true,
      bool debounceTime = false,
      int sound = 118)
    {
        BindButton(gameObject.FindChild<Button>(name), callback, type, debounce, 0f, sound);
    }
    /// <summary>
    /// 设置文字
    /// </summary>
    public void BindText(string name, string text)
    {
        gameObject.FindChild<Text>(name).text = text;
    }
    public void BindToggle(Toggle toggle, UnityAction<bool> callback)
    {
        // A null toggle is skipped without error.
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(callback);
        }
    }

    /// <summary>
    /// 检测图片材质
    /// </summary>
    public void FindMaterial(Transform parent)
    {
        // The root's material is stored whether or not the root is active, but a child's only when
        // activeSelf; recursion still enters inactive children, so their active descendants are
        // stored.
        if (parent.GetComponent<Graphic>() != null)
        {
            if (parent.GetComponent<Graphic>().material != null)
            {
                // The first name seen wins, and later graphics with that name keep the earlier
                // copy. new Material makes a copy, so later edits to the graphic's material leave
                // the stored one unchanged.
                if (!materialDic.ContainsKey(parent.name))
                {
                    //存储一份标准材质
                    materialDic.Add(parent.name, new Material(parent.GetComponent<Graphic>().material));
                }
            }
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.GetComponent<Graphic>() != null)
            {
                if (child.gameObject.activeSelf)
                {
                    if (child.GetComponent<Graphic>().material != null)
                    {
                        if (!materialDic.ContainsKey(child.name))
                        {
                            //存储一份标准材质
                            materialDic.Add(child.name, new Material(child.GetComponent<Graphic>().material));
                        }
                    }
                }
            }
            //递归检测
            FindMaterial(child);
        }
    }
    /// <summary>
    /// 存储图片材质字典
    /// </summary>
    Dictionary<string, Material> materialDic = new Dictionary<string, Material>();
    /// <summary>
    /// The setter replaces the whole dictionary, so stored copies are lost unless the new one holds
    /// them.
    /// </summary>
    public Dictionary<string, Material> MaterialDic
    {
        get
        {
            return materialDic;
        }
        set
        {
            materialDic = value;
        }
    }
    /// <summary>
    /// 销毁材质
    /// </summary>
    public void DestoryImageMaterial()
    {
        // Only MaterialCache is released; materialDic keeps its copies.
        MaterialCache.Release();
    }
    public void HideMaterial(Transform parent, float alpha = 0f, int angleX = 0, int angleY = 180)
    {
        // Names containing "Icon", or "BG" without "Bgoff", stop the walk for that object and
        // everything under it; the checks are case-sensitive.
        if (parent.name.Contains("Icon") || (parent.gameObject.name.Contains("BG") && !parent.gameObject.name.Contains("Bgoff")))
        {
            return;
        }
        Graphic p = parent.GetComponent<Graphic>();
        if (p != null && p.material != null)
        {
            Material material = MaterialCache.Get("UI/ImageEffect/Hide");
            material.SetFloat("_Alpha", alpha);
            // The graphic's own texture goes into _MainTex, so the hide material draws the same
            // image at the given alpha.
            material.SetTexture("_MainTex", p.mainTexture);
            p.material = material;
            // A zero-duration rotate sets the turn at once; the default angleY of 180 turns the
            // graphic about its Y axis.
            parent.DORotate(new Vector3(angleX, angleY, 0), 0);
            // A parent that already has a material ends the walk here, so its children are left
            // unchanged.
            return;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Graphic g = child.GetComponent<Graphic>();
            if (g != null && g.material != null)
            {
                Material material = MaterialCache.Get("UI/ImageEffect/Hide");
                material.SetFloat("_Alpha", alpha);
                material.SetTexture("_MainTex", g.mainTexture);
                g.material = material;
                child.DORotate(new Vector3(angleX, angleY, 0), 0);
            }
            //递归检测
            HideMaterial(child, alpha, angleX, angleY);
        }
    }
    public void RecoveryMaterial(Transform parent, int angleX = 0, int angleY = 0)
    {
        if (parent.name.Contains("Icon") || (parent.gameObject.name.Contains("BG") && !parent.gameObject.name.Contains("Bgoff")))
        {
            return;
        }
        Graphic p = parent.GetComponent<Graphic>();
        // No material check is made here; a graphic with no stored entry gets a copy of whatever
        // material it has at this moment.
        if (p != null)
        {
            if (!materialDic.ContainsKey(parent.name))
            {
                materialDic.Add(parent.name, new Material(parent.GetComponent<Graphic>().material));
            }
            Debug.Log(materialDic[parent.name].name);
            // The stored instance itself is assigned, so the graphic and the dictionary share it
            // from then on.
            p.material = materialDic[parent.name];
            // The default angles of 0, 0 undo the 180° turn that HideMaterial applies by default.
            parent.DORotate(new Vector3(angleX, angleY, 0), 0);
            return;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Graphic g = child.GetComponent<Graphic>();
            if (g != null)
            {
                if (!materialDic.ContainsKey(child.name))
                {
                    materialDic.Add(child.name, new Material(child.GetComponent<Graphic>().material));
                }
                g.material = materialDic[child.name];
                child.DORotate(new Vector3(angleX, angleY, 0), 0);
            }
            //递归检测
            RecoveryMaterial(child, angleX, angleY);
        }
    }
}
