using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager : TJAPI
{
	public enum EventType
	{
		成功,
		结束
	}

	void Awake ()
	{
		// Registers this object as the one the static store calls use.
		Instance = this;
	}

	static PurchaseManager Instance = null;

	/// <summary>
	/// Hands the product id (param.data) and the callbacks to the TJIAPInterface component on the same
	/// object as the registered instance, and does nothing if there is none. The store answers with
	/// 成功 when paid, and always with 结束 last.
	/// </summary>
	public static void Purchase (Param param)
	{
		if (Instance.GetComponent<TJIAPInterface> () == null) {
			return;
		}

		Instance.GetComponent<TJIAPInterface> ().Purchase (new TJIAPParam ((string)param.data, param.cbi));
	}

	/// <summary>
	/// 成功 comes with the List&lt;string&gt; of owned product ids.
	/// </summary>
	public static void QueryAll (Param param)
	{
		if (Instance.GetComponent<TJIAPInterface> () == null) {
			return;
		}

		Instance.GetComponent<TJIAPInterface> ().QueryAll (new TJIAPParam ((string)param.data, param.cbi));
	}
}

public class Param
{
	public CallbackInfo cbi;

	public object data;
}

/// <summary>
/// Callbacks by event, called by the service through Call.
/// </summary>
public class CallbackInfo
{
	Dictionary<PurchaseManager.EventType, List<Action<object>>> callbacks = new Dictionary<PurchaseManager.EventType, List<Action<object>>> ();

	public void Add (PurchaseManager.EventType type, Action callback)
	{
		Add<object> (type, arg => callback ());
	}

	public void Add<T> (PurchaseManager.EventType type, Action<T> callback)
	{
		if (!callbacks.ContainsKey (type)) {
			callbacks.Add (type, new List<Action<object>> ());
		}
		callbacks [type].Add (arg => callback ((T)arg));
	}

	public void Call (PurchaseManager.EventType type, object arg = null)
	{
		if (callbacks.ContainsKey (type)) {
			foreach (var callback in callbacks [type].ToArray ()) {
				callback (arg);
			}
		}
	}
}

public class TJIAPParam
{
	public string productId;

	public CallbackInfo cbi;

	public TJIAPParam (string productId, CallbackInfo cbi)
	{
		this.productId = productId;
		this.cbi = cbi;
	}
}
