/*
 * A static Share call forwards a TJSCParam (title, text, image, url) to the TJSCInterface
 * component on the TJSC object.
 */
using UnityEngine;

public class TJSC : TJAPI
{
	public TJSC ()
	{
	}

	void Awake ()
	{
		Instance = this;
	}

	static TJSC Instance = null;

	public static void Share (TJSCParam param)
	{
		// Instance is only set in Awake, so Share needs an awakened TJSC; with no TJSCInterface
		// attached, the request is dropped.
		if (Instance.GetComponent<TJSCInterface> () == null) {
			return;
		}

		Instance.GetComponent<TJSCInterface> ().Share (param);
	}

}

public class TJSCParam
{
	public CallbackInfo cbi;

	public string title;

	public string text;

	public string image;

	public string url;

	public TJSCParam ()
	{
	}
}

public interface TJSCInterface : TJInterface
{
	void Share (TJSCParam param);
}
