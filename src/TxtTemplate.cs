/*
 * A string-keyed row holding one key/value pair. BuildIni fills such rows by reflection, through
 * the public Key and Value properties.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts.Launch.Template;

[Serializable]
public class TxtTemplate : ITemplate<string>
{
    public TxtTemplate()
    {

    }

    public string Key
    {
        get { return _Key; }
        set { _Key = value; }
    }

    public string Value
    {
        get { return _Value; }
        set { _Value = value; }
    }

    [SerializeField]
    private string _Key;

    [SerializeField]
    private string _Value;


    public virtual string GetKey()
    {
        return _Key;
    }

    public virtual void Init()
    {

    }
}
