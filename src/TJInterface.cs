/*
 * Base contract: each service component reports the runtime platforms it supports.
 */
using System.Collections.Generic;

using UnityEngine;

public interface TJInterface
{
	List<RuntimePlatform> supportPlatforms{ get; }

}
