using UnityEngine;

public class TELMEFEN : TJAPI
{
	void Awake ()
	{
		// Registers this object as the one the static ad calls use.
		Instance = this;
	}

	static TELMEFEN Instance = null;

	/// <summary>
	/// Forwards to the TELMEFENInterface component on the same object as the registered instance, and
	/// does nothing if there is none.
	/// </summary>
	public static void ShowAD (TELMEFENParam param)
	{
		if (Instance.GetComponent<TELMEFENInterface> () == null) {
			return;
		}

		Instance.GetComponent<TELMEFENInterface> ().ShowAD (param);
	}

	public static void RemoveAD (TELMEFENParam param)
	{
		if (Instance.GetComponent<TELMEFENInterface> () == null) {
			return;
		}

		Instance.GetComponent<TELMEFENInterface> ().RemoveAD (param);
	}
}

public class TELMEFENParam
{
	public TELMEFENType type;

	public TELMEFENParam (TELMEFENType type)
	{
		this.type = type;
	}
}
