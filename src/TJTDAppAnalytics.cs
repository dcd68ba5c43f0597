/*
 * Analytics-style component declared for Android and iPhone; Start, pause handling and the three
 * TJGAInterface calls accept input without acting on it.
 */
using System.Collections.Generic;

using UnityEngine;

public class TJTDAppAnalytics:TJComponent, TJGAInterface
{
	public string appKey;

	public TJTDAppAnalytics ()
	{
	}

	void Start ()
	{
	}

	void OnApplicationPause (bool pause)
	{
	}

	#region implemented abstract members of TJInterface
	/// <summary>
	/// Builds a fresh list on each read, so a caller changing the result does not affect later
	/// reads.
	/// </summary>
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
}
