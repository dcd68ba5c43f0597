using UnityEngine;
using System;


/// <summary>
/// Template interface 
/// 
/// An object based on a template
/// </summary>
public interface IObject:IDisposable
{
    /// <summary>
    /// Brings a pooled object back to its starting state before it is reused.
    /// </summary>
    void Reset();
}

/// <summary>
/// Template interface
/// </summary>
/// <typeparam name="K">Type of template key</typeparam>
public interface ITemplate<K>
{
    /// <summary>
    /// Key that identifies the template this object was made from.
    /// </summary>
    K GetKey();
    void Init();
}
