using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// A chapter button that shows itself only when there is no preceding chapter, or that chapter's
/// last level has been reached.
/// </summary>
public class Chapter : UIBase
{
    public Chapter Front;
    public int ChapterIndex;
    public int StartLevel;
    public int EndLevel;

    void Start()
    {
        gameObject.SetActive(CheckAilviliable());
        BindButton(gameObject.GetComponent<Button>(), OnClick, UIBase.ButtonAniType.shake, true, 0f, 118);
    }

    void Update()
    {

    }

    public bool CheckAilviliable()
    {
        return Front == null || Front.CheckAllCompleted();
    }
    /// <summary>
    /// The chapter counts as completed once the player's highest level reaches EndLevel.
    /// </summary>
    bool CheckAllCompleted()
    {
        return Player.main.MaxLevel >= EndLevel;
    }
    public void OnClick()
    {
       
    }
    /// <summary>
    /// True when the next level to play lies between StartLevel and EndLevel. For example, with
    /// StartLevel 6, EndLevel 10 and MaxLevel 7, the next level 8 qualifies.
    /// </summary>
    public bool CheckProgress()
    {
        return Player.main.MaxLevel + 1 >= StartLevel && Player.main.MaxLevel < EndLevel;
    }
}
