using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 按钮动画: UIBase.BindButton keeps one on each button. A click plays the scale animation of the
/// listener's type, is ignored inside its debounce time, and runs its callback.
/// </summary>
public class ButtonTweenControl : MonoBehaviour
{
    class Listener
    {
        public UIBase.ButtonAniType type;
        public UnityAction callback;
        public bool debounce;
        public float debounceTime;
        public float lastClick = float.MinValue;
    }

    List<Listener> listeners = new List<Listener>();

    /// <summary>
    /// type is a UIBase.ButtonAniType value; sound is the click sound's id.
    /// </summary>
    public void AddListener(int type, UnityAction callback, bool debounce, float debounceTime, int sound)
    {
        if (listeners.Count == 0)
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }
        listeners.Add(new Listener { type = (UIBase.ButtonAniType)type, callback = callback, debounce = debounce, debounceTime = debounceTime });
    }

    void OnClick()
    {
        foreach (var listener in listeners.ToArray())
        {
            if (listener.debounce && Time.time - listener.lastClick < listener.debounceTime)
            {
                continue;
            }
            listener.lastClick = Time.time;
            PlayAni(listener.type);
            listener.callback();
        }
    }

    void PlayAni(UIBase.ButtonAniType type)
    {
        if (type == UIBase.ButtonAniType.none)
        {
            return;
        }
        // normalScale presses the button in; shake makes it bounce out.
        float scale = type == UIBase.ButtonAniType.shake ? 1.1f : 0.9f;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(scale, 0.1f));
        sequence.Append(transform.DOScale(1, 0.1f));
    }
}
