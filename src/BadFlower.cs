using UnityEngine;
using DG.Tweening;

public class BadFlower : MonoBehaviour {
    public float maxRotate;
    public float time;
    Sequence sequence;
	// Use this for initialization
	void Start () {
	}
    void OnEnable()
    {
        sequence = DOTween.Sequence();
        // Rotates to the absolute z angle maxRotate over time, at constant speed.
        sequence.Append(transform.DORotate(Vector3.forward * maxRotate, time).SetEase(Ease.Linear));
        // -1 loops forever; each cycle restarts from the start angle.
        sequence.SetLoops(-1);
    }
    void OnDisable()
    {
        sequence.Kill();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
