/*
 * Binds native functions linked into the iOS player and exposes them as static wrappers; the
 * TJAPPInterface instance methods do not call them.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class TJiOS : TJComponent, TJAPPInterface
{
	public TJiOS ()
	{
	}

	/// <summary>
	/// The __Internal name resolves the symbol inside the statically linked player binary rather
	/// than a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern string TJiOS_GetScreenSize ();

	public static Vector2 ScreenSize {
		get {
			// The native text is split at 'x', so "750x1334" gives Vector2(750, 1334); float.Parse
			// uses the current culture and throws on a malformed part.
			string[] ss = TJiOS_GetScreenSize ().Split ('x');
			return new Vector2 (float.Parse (ss [0]), float.Parse (ss [1]));
		}
	}

	[DllImport ("__Internal")]
	private static extern void TJiOS_ShowMessage (string msg);

	public static void ShowMessage (string msg)
	{
		TJiOS_ShowMessage (msg);
	}

	[DllImport ("__Internal")]
	private static extern void TJiOS_ReviewApp (string appid);

	public static void ReviewApp (string appid)
	{
		TJiOS_ReviewApp (appid);
	}

	[DllImport ("__Internal")]
	private static extern void TJiOS_NativeShare (string title, string image, string url);

	public static void NativeShare (string title, string image, string url)
	{
		TJiOS_NativeShare (title, image, url);
	}

	#region implemented abstract members of TJInterface
	public List<RuntimePlatform> supportPlatforms {
		get {
			List<RuntimePlatform> rp = new List<RuntimePlatform> ();
			rp.Add (RuntimePlatform.IPhonePlayer);
			return rp;
		}
	}
	#endregion

	#region TJAPPInterface implementation
	/// <summary>
	/// Takes a TJAPPParam but does not forward to the static native ShowMessage.
	/// </summary>
	public void ShowMessage (TJAPPParam param)
	{
	}

	public void ReviewApp (TJAPPParam param)
	{
	}
	#endregion

}
