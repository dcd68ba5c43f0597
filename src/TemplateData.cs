/*
 * Defines the ScriptableObject table asset that holds rows of type T keyed by K. A table's data is
 * filled by one of the Build methods from XML text or INI-style lines. Init then indexes the rows
 * by each row's GetKey into a dictionary. Lookups by key, predicate queries and Visit read that
 * dictionary, while GetAll and GetData return the raw array. InstanceDic is set to this by Init
 * and by every Build method, and the members that read through it need one of those to have run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using MiteTo.Dralatra.Templates;

/// <summary>
/// 这个类是非泛型类，它的作用仅仅是一个在编辑器中提供通用的GetData方法供编辑器最终使用
/// </summary>
[Serializable]
public class TemplateData : ScriptableObject
{




    /// <summary>
    /// Non-generic base, so tables of any row type share one ScriptableObject type. The base
    /// methods do nothing and report empty; GetAll lists what GetData yields.
    /// </summary>
    public virtual void Build(TextAsset text)
    {
        
    }

    public virtual void BuildString(string text)
    {
        
    }

	public virtual void BuildIni(string text)
	{

	}

	public virtual void Init()
	{
	}

	public virtual void InitTemplates()
	{
		
	}

	public virtual IEnumerable<object> GetData()
	{
		yield break;
	}

	public virtual object[] GetAll()
	{
		return new List<object>(GetData()).ToArray();
	}

	public virtual bool isEmpty()
	{
		return true;
	}
}

/// <summary>
/// 模板实例基类，负责加载数据表格，所有数据表格都将继承这个类
/// </summary>
/// <typeparam name="K">主键</typeparam>
/// <typeparam name="T">模板结构</typeparam>
public class TemplateDict<K, T> : TemplateData
{
	/// <summary>
	/// The raw rows in file order, including any with duplicate keys.
	/// </summary>
	public T[] data;                        // 全部数据
	protected TemplateDict<K, T> InstanceDic;

	/// <summary>
	/// Filled only by InitInternal, so key lookups and queries find nothing before Init runs on
	/// non-null data.
	/// </summary>
	private Dictionary<K, T> dataMap = new Dictionary<K, T>();

	public override void Init()
	{
		InstanceDic = this;
		// When data is null, Init skips indexing and leaves the dictionary empty.
		if (InstanceDic.data != null)
		{
			InitInternal();
		}
	}

	public override void Build(TextAsset text)
	{
		try
		{
            InstanceDic = this;
            // The XML root must be an Object element holding one element per row, matching
            // MyList<T>.
            MyList<T> list = PluginXmlUtil.Deserialize(typeof(MyList<T>), text.text) as MyList<T>;
            data = list.ToArray();
        }
		catch (Exception)
		{
			throw;
		}
	}

	public override void BuildString(string text)
	{
		InstanceDic = this;
		MyList<T> list = PluginXmlUtil.Deserialize(typeof(MyList<T>), text) as MyList<T>;
        data = list.ToArray();
    }
    /// <summary>
    /// T must have public settable string properties named Key and Value, as TxtTemplate does,
    /// because they are set by reflection.
    /// </summary>
    public override void BuildIni(string text)
    {
        InstanceDic = this;
        List<T> list = new List<T>();
        if (text.Contains("="))
        {
            // Lines split only on CRLF, so text with bare LF line breaks becomes a single line.
            string[] lines = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++)
            {
                T j = System.Activator.CreateInstance<T>();
                Type type = j.GetType();
                var tmp = lines[i].Split(new string[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
                // Each line splits at its first '=' only. For example, title=Hi[n]a=b gives Key
                // title and Value Hi\na=b. Lines such as a= or =b leave one piece and are dropped.
                if (tmp.Length == 2)
                {
                    PropertyInfo propK = type.GetProperty("Key");
                    propK.SetValue(j, tmp[0], null);
                    PropertyInfo propV = type.GetProperty("Value");
                    propV.SetValue(j, tmp[1].Replace("[n]", "\n"), null);
                    list.Add(j);
                }
            }
        }
        else
        {
            // Without any '=' in the text, each line becomes both the key and the value.
            string[] lines = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                T j = System.Activator.CreateInstance<T>();
                Type type = j.GetType();
                PropertyInfo propK = type.GetProperty("Key");
                propK.SetValue(j, lines[i], null);
                PropertyInfo propV = type.GetProperty("Value");
                propV.SetValue(j, lines[i], null);
                list.Add(j);
                
            }
        }
        data = list.ToArray();
    }

    /// <summary>
    /// 获取所有数据
    /// </summary>
	public override IEnumerable<object> GetData()
	{
		if (InstanceDic.data == null)
		{
			yield break;
		}

		foreach (T t in InstanceDic.data)
		{
			yield return t;
		}
		yield break;
	}

	public override bool isEmpty()
	{
		return data == null || data.Length == 0;
	}

	/// <summary>
	/// 初始化主键索引数据表
	/// </summary>
	protected bool InitInternal()
	{
		// Clearing first lets Init rebuild the index after data is replaced.
		InstanceDic.dataMap.Clear();

		int row = 0;
		foreach (T template in InstanceDic.data)
		{
			row++;

			K key = ((ITemplate<K>)template).GetKey();

			// The first occurrence of a key wins. For example, with ids 1, 2, 2, the row at
			// position 3 is skipped with a warning, and OnRowFinished is not called for it.
			if (InstanceDic.dataMap.ContainsKey(key))
			{
				LogSystem.LogWarning(string.Format("Dumplicated key {0} at {1} template, row {2}，<color=#FF00000>请相关策划注意！！！</color>", key, typeof(T).Name, row));
				continue;
			}


			InstanceDic.dataMap.Add(key, template);



			OnRowFinished(template);
		}

		// OnFinished runs once, after every row has been tried.
		OnFinished();
		return true;
	}

	/// <summary>
	/// Runs each row's own Init over the raw array, including rows that InitInternal skipped as
	/// duplicates.
	/// </summary>
	public override void InitTemplates()
	{
		foreach (T t in data)
		{
			((ITemplate<K>)t).Init();
		}
	}

	protected virtual void OnRowFinished(T template)
	{
	}

	protected virtual void OnFinished()
	{
	}

	/// <summary>
	/// 获取数据
	/// </summary>
	public T GetTemplate(K entry)
	{
		T result = default(T);
		// A missing key returns default(T). The warning is skipped when the key's ToString is
		// empty.
		if (!InstanceDic.dataMap.TryGetValue(entry, out result) && !string.IsNullOrEmpty(entry.ToString()))
		{
			LogSystem.LogWarning(string.Format("Can't find data with {0} at {1} template，<color=#FF00000>请相关策划注意！！！</color>", entry, typeof(T)));
		}
		return result;
	}

    /// <summary>
    /// 获取数据
    /// </summary>
    public T[] GetAll()
    {
        // Returns the raw array, which is null before any Build, rather than the deduplicated
        // index.
        return data;
    }

    /// <summary>
    /// 是否存在指定数据
    /// </summary>
    public bool HasTemplate(K entry)
	{
		return dataMap.ContainsKey(entry);
	}

	/// <summary>
	/// 由于策划总是喜欢统计一些信息，虽然很方便，但是把这些鸟事交由程序来写代码总是感觉到有些冤枉，
	/// 这里开放一段代码，让策划自己去摸索他们式的游戏，当然定义数据表格的工作还是由程序来完成的
	/// </summary>
	public void Visit(Action<T> func)
	{
		if (dataMap != null && func != null)
		{
			// Walks the key index, so rows skipped as duplicates are never visited.
			foreach (T t in dataMap.Values)
			{
				func(t);
			}
		}
	}

	/// <summary>
	/// 查询所有结果
	/// </summary>
	public T[] QueryAll(Func<T, bool> func)
	{
		List<T> tmp = new List<T>();
		if (dataMap != null && func != null)
		{
			foreach (T t in dataMap.Values)
			{
				if (func(t))
				{
					tmp.Add(t);
				}
			}
		}
		return tmp.ToArray();
	}

	/// <summary>
	/// 查询第一个结果
	/// </summary>
	public T Query(Func<T, bool> func)
	{
		// This returns the first match in dictionary enumeration order, not file order.
		if (dataMap != null && func != null)
		{
			foreach (T template in InstanceDic.dataMap.Values)
			{
				if (func(template))
				{
					return template;
				}
			}
		}
		return default(T);
	}
}
