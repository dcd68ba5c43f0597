using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器: named timers on game time. A name added again replaces its timer.
/// </summary>
public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public float interval;
        public float next;
        public bool repeat;
        public Action<object[]> callback;
    }

    static TimerManager instance;
    Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    static TimerManager Instance
    {
        get
        {
            // Made on first use, and again once it has been destroyed.
            if (instance == null)
            {
                instance = new GameObject("TimerManager").AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    public static void AddTimerRepeat(string name, float interval, Action<object[]> callback)
    {
        Add(name, interval, true, callback);
    }

    public static void AddDelayTimer(string name, float delay, Action<object[]> callback)
    {
        Add(name, delay, false, callback);
    }

    public static void Destroy(string name)
    {
        Instance.timers.Remove(name);
    }

    static void Add(string name, float interval, bool repeat, Action<object[]> callback)
    {
        Instance.timers[name] = new Timer { interval = interval, next = Time.time + interval, repeat = repeat, callback = callback };
    }

    void Update()
    {
        foreach (var pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer;
            // A timer removed or replaced by an earlier callback this frame does not fire.
            if (!timers.TryGetValue(pair.Key, out timer) || timer != pair.Value || Time.time < timer.next)
            {
                continue;
            }
            if (timer.repeat)
            {
                timer.next += timer.interval;
            }
            else
            {
                timers.Remove(pair.Key);
            }
            timer.callback(null);
        }
    }
}
