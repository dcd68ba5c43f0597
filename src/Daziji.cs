/*
 * Types inputString onto a Text one character every 0.1 seconds. It holds the full string for ten
 * more ticks, about one second, and then starts again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Daziji : MonoBehaviour {
    Text text;
    int index;
    public string inputString;
    string temp;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();

    }
    void OnEnable()
    {
        text = GetComponent<Text>();
        index = 0;
        temp = string.Empty;
        StartCoroutine(Dazi());
    }
    IEnumerator Dazi()
    {
        while (true)
        {
            if (index < inputString.Length)
            {
                temp += inputString[index];
                text.text = temp;
            }
            index++;

            // With "Hi", the characters appear on ticks 1 and 2, and index reaches 12 on tick 12,
            // which resets it.
            if (index >= inputString.Length + 10)
            {
                index = 0;
                temp = string.Empty;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
