using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡管理: the word of the current level.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The saved CurrentAnswer, else a random dictionary word of the current level's length, which
    /// is saved as CurrentAnswer until the level is won.
    /// </summary>
    public string Getlevel()
    {
        string answer = PlayerPrefs.GetString("CurrentAnswer");
        if (string.IsNullOrEmpty(answer))
        {
            LevelInfo levelInfo = TemplateManager.GetTemplateData<LevelInfoData>().GetTemplate(Player.main.MaxLevel);
            List<string> words = levelInfo.leng == 3 ? DicCheck.instance.answers3 : levelInfo.leng == 4 ? DicCheck.instance.answers4 : DicCheck.instance.answers5;
            answer = words[Random.Range(0, words.Count)];
            PlayerPrefs.SetString("CurrentAnswer", answer);
        }
        return answer;
    }
}
