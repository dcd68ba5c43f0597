/*
 * Turns three hand transforms to show the current local time, once in Start and then every second
 * through a named repeating timer. The timer is removed again on destroy.
 */
using UnityEngine;
using System;

public class Clock : MonoBehaviour {
    public Transform hour;
    public Transform min;
    public Transform sec;

	// Use this for initialization
	void Start () {
        // Clears any timer already registered under this name before a new one is added.
        TimerManager.Destroy("Clock");

        Vector3 sec_v = Vector3.zero;
        Vector3 min_v = Vector3.zero;
        Vector3 hour_v = Vector3.zero;

        sec_v.z = DateTime.Now.Second / 60f * -360;
        sec.eulerAngles = sec_v;

        min_v.z = DateTime.Now.Minute / 60f * -360;
        min.eulerAngles = min_v;

        // Negative z turns the hand clockwise, so 3 o'clock gives 3/12 * -360 = -90. The hour hand
        // moves only on whole hours.
        hour_v.z = DateTime.Now.Hour % 12 / 12f * -360;
        hour.eulerAngles = hour_v;

        TimerManager.AddTimerRepeat("Clock", 1, delegate (object[] args) {
            sec_v.z = DateTime.Now.Second / 60f * -360;
            sec.eulerAngles = sec_v;

            min_v.z = DateTime.Now.Minute / 60f * -360;
            min.eulerAngles = min_v;

            hour_v.z = DateTime.Now.Hour % 12 / 12f * -360;
            hour.eulerAngles = hour_v;
        });
    }
	
    void OnDestroy()
    {
        TimerManager.Destroy("Clock");
    }
}
