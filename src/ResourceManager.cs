/*
 * Thin synchronous wrappers over Resources.Load that call back only when the asset exists, before
 * the method returns.
 */
using ZalteRen.Utility;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourceManager  {
    public static void LoadGameObject(string path, Action<GameObject> callback)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab != null)
        {
            // The callback receives the loaded prefab itself, not a scene instance.
            callback(prefab);
        }
    }

    public static void LoadRes(string path, Action<object[]> callback)
    {
			object res =Resources.Load(path);
			if (res!=null)
			{
				callback(new object[] {res});
			}
    }
}
