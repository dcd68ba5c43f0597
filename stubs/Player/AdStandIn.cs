// Stand-in for the ad network behind TELMEFENInterface: no ad is shown; it prints what it would
// show or remove.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdStandIn : TJComponent, TELMEFENInterface
{
	public List<RuntimePlatform> supportPlatforms {
		get { return new List<RuntimePlatform> { Application.platform }; }
	}

	public bool IsReady (TELMEFENParam param)
	{
		return true;
	}

	public void ShowAD (TELMEFENParam param)
	{
		Console.WriteLine ("[ad] show " + param.type);
	}

	public void RemoveAD (TELMEFENParam param)
	{
		Console.WriteLine ("[ad] remove " + param.type);
	}
}
