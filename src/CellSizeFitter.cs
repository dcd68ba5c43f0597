/*
 * Sizes the cells and spacing of three grid layouts so that items fit the width of one rect. The
 * first call fixes a cell size shared by the first two grids. Each call picks a horizontal spacing
 * from the item count, enables the grids so they lay out once, and then disables them a frame
 * later through a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CellSizeFitter : MonoBehaviour {

    public RectTransform m_RectTransform;
    public GridLayoutGroup gridLayoutGroup1;
    public GridLayoutGroup gridLayoutGroup2;
    public GridLayoutGroup gridLayoutGroup3;
    float cellsize;
    bool hasInited = false;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// half is num divided by two, rounded up. With width 600 and num 5, half is 3 and the cell
    /// size is min(100, (600 - 2*3)/3 = 198) = 100.
    /// </summary>
    void InitCellSize(int num)
    {
        float width = m_RectTransform.rect.width;
        int half = num / 2 + num % 2;
        cellsize = Mathf.Min(100,(width - (half -1) * 3 ) / half);
        gridLayoutGroup1.cellSize = Vector2.one * cellsize;
        gridLayoutGroup2.cellSize = Vector2.one * cellsize;
        hasInited = true;
    }

    public void SetCellNum(int num)
    {
        gridLayoutGroup1.enabled = true;
        gridLayoutGroup2.enabled = true;
        gridLayoutGroup3.enabled = true;
        // The cell size is computed only once, so later calls with a different count reuse the
        // first size.
        if(!hasInited){
            InitCellSize(num);
        }
        int half = num / 2 + num % 2;
        float width = m_RectTransform.rect.width;
        // This is the gap that would spread half cells evenly across the width. With width 600,
        // cell size 100 and half 3, it is (600 - 300)/4 = 75, and case 3 caps it at 65.
        float tempspace = (width - half * cellsize) / (half + 1);
        switch (half)
        {
            case 2:
                gridLayoutGroup1.spacing = new Vector2(Mathf.Min(65, tempspace),16f);
                gridLayoutGroup2.spacing = new Vector2(Mathf.Min(65, tempspace), 16f);
                break;
            case 3:
                gridLayoutGroup1.spacing = new Vector2(Mathf.Min(65, tempspace), 16f);
                gridLayoutGroup2.spacing = new Vector2(Mathf.Min(65, tempspace), 16f);
                break;
            case 4:
                gridLayoutGroup1.spacing = new Vector2(Mathf.Min(40, tempspace), 16f);
                gridLayoutGroup2.spacing = new Vector2(Mathf.Min(40, tempspace), 16f);
                break;
            case 5:
                gridLayoutGroup1.spacing = new Vector2(Mathf.Min(13, tempspace), 16f);
                gridLayoutGroup2.spacing = new Vector2(Mathf.Min(13, tempspace), 16f);
                break;
            default:
                gridLayoutGroup1.spacing = new Vector2(Mathf.Min(3, tempspace), 16f);
                gridLayoutGroup2.spacing = new Vector2(Mathf.Min(3, tempspace), 16f);
                break;
        }

        // The third grid's spacing depends on num itself rather than on half.
        switch (num)
        {
            case 3:
                gridLayoutGroup3.spacing = new Vector2(Mathf.Min(65, tempspace), 16f);;
                break;
            case 4:
                gridLayoutGroup3.spacing = new Vector2(Mathf.Min(40, tempspace), 16f);
                break;
            case 5:
                gridLayoutGroup3.spacing = new Vector2(Mathf.Min(13, tempspace), 16f);
                break;
            default:
                gridLayoutGroup3.spacing = new Vector2(Mathf.Min(3, tempspace), 16f);
                break;
        }
        StartCoroutine(DisableLayoutGroups());
    }
    IEnumerator DisableLayoutGroups()
    {
        // Yielding a plain value waits one frame, and the end-of-frame wait then lets the layout
        // apply before the grids are switched off and the children keep their positions.
        yield return 2;
        yield return new WaitForEndOfFrame();
        gridLayoutGroup1.enabled = false;
        gridLayoutGroup2.enabled = false;
        gridLayoutGroup3.enabled = false;
    }

    // Update is called once per frame
    void Update () {
	}
}
