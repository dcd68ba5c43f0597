using System.Collections.Generic;
using System;
/// <summary>
/// 重载Dictionary 对函数进行封装 
/// 添加一个内部链表 包括了Dictionary的key值
/// 支持根据添加进字典中的顺序对元素进行排序
/// Add 
/// Remove 
/// Clear 
/// ContainsKey
/// </summary>
public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    /// <summary>
    /// Keys in insertion order, kept alongside the dictionary.
    /// </summary>
    public List<TKey> mList = new List<TKey>();

    public DictionaryEx() : base()
    {
        
    }

    /// <summary>
    /// Adds the specified key and value to the dictionary.
    /// </summary>
    /// 
    /// <param name="tvalue">The value of the element to add. For reference types, this value can be null.</param>
    /// <param name="tkey">The key of the element to add.</param>

    new public void Add(TKey tkey, TValue tvalue)
    {
        // Added to the list first; if base.Add throws on a duplicate key, the list still holds
        // that key.
        mList.Add(tkey);
        base.Add(tkey, tvalue);
    }

    new public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }

    new public TValue this[TKey tkey]
    {
        get 
        {
            return base[tkey]; 
        }
        set 
        {
            // New keys go through Add so mList stays in step with the dictionary.
            if (ContainsKey(tkey))
                base[tkey] = value;
            else
                Add(tkey, value);
        }
    }
    new public bool ContainsKey(TKey tkey)
    {
        // Scans the list, so the lookup is linear, not hashed.
        return mList.Contains(tkey);
    }

    /// <summary>
    /// These members hide the base ones; calls through a Dictionary reference skip mList.
    /// </summary>
    new public void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
