/*
 * Draws a spline with the mouse. Each press adds a control point at the cursor, and while the
 * button is held, that point follows the cursor and the spline is refreshed.
 */
using UnityEngine;

public class TestInput : MonoBehaviour {
    public CurvySpline csroot;
    public CurvySplineSegment lastcs;

    Vector3 posHelper;

    int index;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            index++;
            lastcs = csroot.Add();
            posHelper = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Zeroing z keeps every control point on the z = 0 plane.
            posHelper.z = 0;
            lastcs.transform.position = posHelper;
        }

        if (Input.GetKey(KeyCode.Mouse0))
        {
            posHelper = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            posHelper.z = 0;
            lastcs.transform.position = posHelper;
            // Refreshing on every held frame lets the spline follow the moved point.
            csroot.Refresh();
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            
        }
    }
}
