/*
 * UI layer order by value: Normal 2, Top 6, Guide 10, up to Loading 18.
 */
using UnityEngine;

public enum UILayer
{
    None = -1,
    Bottom =0,
	Normal = 2,
    Top = UILayer.Normal+4,
	Guide = UILayer.Top+4,
	SystemLockJoy = UILayer.Guide + 2,
    SystemTip=UILayer.SystemLockJoy+2,
    System=UILayer.SystemTip+2,
	Loading = UILayer.System+2
}
