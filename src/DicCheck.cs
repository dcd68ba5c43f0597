/*
 * Holds word lists of lengths three, four and five plus a pool of random entries. Each list is
 * loaded from a text resource through ResourceManager callbacks, and the component is exposed
 * through a static instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 勘误！！！！！
public class DicCheck : MonoBehaviour {
    public static DicCheck instance;

    public  List<string> answers3;
    public List<string> answers4;
    public List<string> answers5;
    public List<string> random;
	// Use this for initialization
	void Start () {
        // Each list is assigned only when its matching callback runs, so the lists are read from
        // inside those callbacks.
        LoadLevel();
        instance = this;
    
    }
    /// <summary>
    /// The check is an exact, case-sensitive list lookup. Any word shorter than three or longer
    /// than five letters returns false.
    /// </summary>
    public bool CheckInDic(string word)
    {
        if (word.Length == 3)
        {
            return answers3.Contains(word);
        }
        else if (word.Length == 4)
        {
            return answers4.Contains(word);
        }
        else if (word.Length == 5)
        {
            return answers5.Contains(word);
        }
        return false;
    }
    // Update is called once per frame
    void Update () {
	
	}
    void LoadLevel()
    {
        ResourceManager.LoadRes("All3", OnAll3Loaded);
        ResourceManager.LoadRes("All4", OnAll4Loaded);
        ResourceManager.LoadRes("All5", OnAll5Loaded);
        ResourceManager.LoadRes("Random", OnRandomLoaded);
    }
    /// <summary>
    /// Appends random entries that do not occur in word until the length reaches count.
    /// Multi-character entries can push the result past count. The loop ends only if the pool holds
    /// entries not found in word.
    /// </summary>
    public string GetRandomInput(string word,int count)
    {
        string temp = string.Empty;
        while (temp.Length < count)
        {
            int r = UnityEngine.Random.Range(0, random.Count);
            if (!word.Contains(random[r]))
            {
                temp += random[r];
            }
        }
        return temp;
    }
    void OnAll3Loaded(object[] args)
    {
        TextAsset textAsset = (TextAsset)args[0];
        // Splitting on both '\r' and '\n' with empty entries removed gives one word per line for
        // both CRLF and LF text.
        string[] words = textAsset.text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        answers3 = new List<string>(words);
    }
    void OnAll4Loaded(object[] args)
    {
        TextAsset textAsset = (TextAsset)args[0];
        string[] words = textAsset.text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        answers4 = new List<string>(words);
    }
    void OnAll5Loaded(object[] args)
    {
        TextAsset textAsset = (TextAsset)args[0];
        string[] words = textAsset.text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        answers5 = new List<string>(words);
    }
    void OnRandomLoaded(object[] args)
    {
        TextAsset textAsset = (TextAsset)args[0];
        string[] words = textAsset.text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        random = new List<string>(words);
    }
}
