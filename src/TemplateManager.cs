/*
 * Owns the registry that maps each table's runtime type to its loaded table object, and drives a
 * TemplateLoader to fill it. Init queues the LevelInfo table and starts loading. OnCompleted then
 * destroys the loader's GameObject and forwards to the caller's callback.
 */
using System;
using ZalteRen.Utility;
using UnityEngine;
using System.Collections.Generic;

public class TemplateManager
{
	public static Dictionary<Type, object> TemplateDataDic
	{
		get { return templateDataDic; }
	}
	private static Dictionary<Type, object> templateDataDic = new Dictionary<Type, object>();

	private static Action completeCallback = null;
	private static MiteTo.Dralatra.Templates.TemplateLoader loader;

	public static void Init(Action callback)
	{
		completeCallback = callback;
		// Unity's overloaded == makes a destroyed loader compare equal to null, so a later Init
		// creates a fresh one.
		if (loader == null)
		{
			GameObject loadGo = new GameObject("TemplateLoader");
			loader = loadGo.AddComponent<MiteTo.Dralatra.Templates.TemplateLoader>();
		}
		loader.AddData("LevelInfo");
	    
	    loader.StartLoadResourceScriptObjects(OnCompleted);
	}


	private static void OnCompleted()
	{
		if(loader != null)
		{
            GameObject.Destroy(loader.gameObject);
		}
		if(completeCallback != null)
		{
			completeCallback();
		}
	}

	public static T GetTemplateData<T>() where T : TemplateData
	{
		// The lookup uses the exact runtime type, so it succeeds only if the loaded asset is an
		// instance of T itself.
		if(templateDataDic.ContainsKey(typeof(T)))
		{
			return (T)templateDataDic[typeof(T)];
		}
		return null;
	}
}
