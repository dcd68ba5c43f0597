/*
 * Groups the chapters of one map line and answers progress questions about them. It also offers
 * two editor context-menu tools that number and arrange the line's five child level nodes from the
 * object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Constellation : MonoBehaviour {
    public Chapter[] chapters;
    public Vector3 wordPos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        wordPos = transform.position;
	}

    /// <summary>
    /// Clicks the first chapter in array order whose range holds the next level, and reports
    /// whether one was found.
    /// </summary>
    public bool SelectDefaultLevel()
    {
        for (int i = 0; i < chapters.Length; i++)
        {
            if (chapters[i].CheckProgress())
            {
                chapters[i].OnClick();
                return true;
            }
        }
        return false;
    }
    public bool CanPlay()
    {
        // Only the first chapter is checked, so the array must not be empty.
        return Player.main.MaxLevel + 1 >= chapters[0].StartLevel;
    }

    [ContextMenu("test")]
    public void SetLevelInfo()
    {
        string name = gameObject.name;
        name = name.Replace("Line (", string.Empty);
        name = name.Replace(")", string.Empty);
        // A name such as "Line (3)" becomes "3", and the chapter index is then 3.
        int chaptIndex = UtilTools.IntParse(name);


        for (int i = 0; i < 5; i++)
        {
            Transform t = transform.GetChild(i);
            // For chapter index 3 this gives levels 16 through 20. Each of the five children needs
            // at least two children of its own, with a Text on the second.
            int levelIndex = 5 * chaptIndex + i + 1;
            t.GetChild(0).name = "L" + levelIndex;
            t.GetChild(1).GetComponent<Text>().text = levelIndex.ToString();

            t.GetChild(1).GetComponent<Text>().resizeTextForBestFit = true;
            t.GetChild(1).GetComponent<Text>().resizeTextMinSize = 0;
            t.GetChild(1).GetComponent<Text>().resizeTextMaxSize = 48;
        }
    }

    [ContextMenu("SetStar")]
    public void SetStar()
    {
        string name = gameObject.name;
        name = name.Replace("Line (", string.Empty);
        name = name.Replace(")", string.Empty);
        int chaptIndex = UtilTools.IntParse(name);

        // Odd-numbered lines place two of the star objects at mirrored x offsets of +28 and -28.
        if (chaptIndex % 2 == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                Transform t = transform.GetChild(i);
                t.GetChild(3).GetChild(3).localPosition = new Vector3(28, -66.19995f, 0);
                t.GetChild(3).GetChild(5).localPosition = new Vector3(-28, -66.19995f, 0);
            }
        }
    }
}
