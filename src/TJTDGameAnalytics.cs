/*
 * Component declaring Android and iPhone support whose Start and TJGAInterface event and page
 * calls take their arguments without acting on them.
 */
using System.Collections.Generic;

using UnityEngine;

public class TJTDGameAnalytics:TJComponent, TJGAInterface
{
	public string appID;

	public TJTDGameAnalytics ()
	{
	}

	void Start ()
	{
	}

	#region implemented abstract members of TJInterface
	/// <summary>
	/// Returns a new two-item list on every read, so callers may change it freely.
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
