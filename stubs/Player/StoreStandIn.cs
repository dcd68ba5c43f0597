// Stand-in for the app store behind TJIAPInterface. It answers unpaid: 结束 alone, and QueryAll
// owns nothing. Only a test's own call to Pay makes it pay; no command, option or setting can.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreStandIn : TJComponent, TJIAPInterface
{
	bool pays;
	List<string> owned = new List<string> ();

	public List<RuntimePlatform> supportPlatforms {
		get { return new List<RuntimePlatform> { Application.platform }; }
	}

	/// <summary>
	/// For tests: from now on purchases are paid, and the given product ids are owned.
	/// </summary>
	public void Pay (params string[] ownedIds)
	{
		pays = true;
		owned.AddRange (ownedIds);
	}

	public void Purchase (TJIAPParam param)
	{
		Console.WriteLine ("[store] " + param.productId + (pays ? ": paid" : ": not paid"));
		if (pays) {
			owned.Add (param.productId);
			param.cbi.Call (PurchaseManager.EventType.成功);
		}
		param.cbi.Call (PurchaseManager.EventType.结束);
	}

	public void QueryAll (TJIAPParam param)
	{
		Console.WriteLine ("[store] owned: " + string.Join (", ", owned));
		if (owned.Count > 0) {
			param.cbi.Call (PurchaseManager.EventType.成功, new List<string> (owned));
		}
		param.cbi.Call (PurchaseManager.EventType.结束);
	}
}
