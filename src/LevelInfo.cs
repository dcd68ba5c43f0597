/*
 * Describes one level row whose fields are read from XML attributes, and a table type that holds
 * these rows indexed by id.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts.Launch.Template;

/// <summary>
/// 关卡信息表
/// </summary>
[Serializable]
[XmlType("Property")]
public class LevelInfo : ITemplate<int>
{

    /// <summary>
    /// The id is what GetKey returns, so it becomes the row's key in the table index, and a
    /// repeated id keeps only its first row.
    /// </summary>
    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("leng")]
    public int leng
    {
        get { return _leng; }
        set { _leng = value; }
    }

    [XmlAttribute("diff")]
    public int diff
    {
        get { return _diff; }
        set { _diff = value; }
    }

    [XmlAttribute("n")]
    public int n
    {
        get { return _n; }
        set { _n = value; }
    }

    [XmlAttribute("ch_n")]
    public string ch_n
    {
        get { return _ch_n; }
        set { _ch_n = value; }
    }

    /// <summary>
    /// This attribute is read and kept as text, and nothing here converts it to a number.
    /// </summary>
    [XmlAttribute("tipCount")]
    public String tipCount
    {
        get { return _tipCount; }
        set { _tipCount = value; }
    }

    /// <summary>
    /// The private backing fields carry SerializeField so Unity stores them inside the table asset,
    /// while XmlSerializer reads and writes the public properties instead.
    /// </summary>
    [SerializeField]
    private int _id;

    [SerializeField]
    private int _leng;

    [SerializeField]
    private int _diff;

    [SerializeField]
    private int _n;

    [SerializeField]
    private string _ch_n;

    [SerializeField]
    private string _tipCount;

    public int GetKey()
    {
        return id;
    }

    public void Init()
    {

    }
}

/// <summary>
/// The table type for LevelInfo rows. Its Init only defers to the base, which builds the id index
/// when data is present.
/// </summary>
public class LevelInfoData : TemplateDict<int, LevelInfo>
{
    public override void Init()
    {
        base.Init();
    }
}
