/*
 * Component implementing TJGAInterface plus static level start and finish calls for Android and
 * iPhone; apart from supportPlatforms, its methods return without acting.
 */
using System.Collections.Generic;

using UnityEngine;

public class TJUMAnalytics : TJComponent, TJGAInterface
{
	public string appKey;

	public TJUMAnalytics ()
	{
	}

	void Start ()
	{
		// Android and iPhone share one case that just breaks; other platforms fall through the
		// switch untouched.
		switch (Application.platform) {
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			break;
		}
	}
	#region implemented abstract members of TJInterface
	public List<RuntimePlatform> supportPlatforms {
		get {
			List<RuntimePlatform> rp = new List<RuntimePlatform> ();
			rp.Add (RuntimePlatform.Android);
			rp.Add (RuntimePlatform.IPhonePlayer);
			return rp;
		}
	}
	#endregion

	#region TJGAInterface implementation

	public void Event (TJGAParam param)
	{
	}

	public void PageBegin (TJGAParam param)
	{
	}

	public void PageEnd (TJGAParam param)
	{
	}
	#endregion

	/// <summary>
	/// Static, so it can be called without an instance, taking the level identifier as text.
	/// </summary>
	public static void StartLevel (string levelid)
	{
	}

	public static void FinishLevel (string levelid)
	{
	}
}
