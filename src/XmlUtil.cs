/*
 * XML helpers built on XmlSerializer, plus the list type that table files deserialize into. Each
 * call constructs a new serializer for the given type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


public class PluginXmlUtil
{
    /// <summary>
    /// XML反序列化
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="xml">XML字符串</param>
    /// <returns></returns>
    public static object Deserialize(Type type, string xml)
    {
        try
        {
            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer xmldes = new XmlSerializer(type);
                return xmldes.Deserialize(sr);
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// XML反序列化
    /// </summary>
    /// <param name="type"></param>
    /// <param name="stream">XML文件流</param>
    /// <returns></returns>
    public static object Deserialize(Type type, Stream stream)
    {
        XmlSerializer xmldes = new XmlSerializer(type);
        return xmldes.Deserialize(stream);
    }
    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="obj">对象</param>
    /// <returns></returns>
    public static string Serializer(Type type, object obj)
    {
        MemoryStream Stream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(type);
        try
        {
            //序列化对象
            xml.Serialize(Stream, obj);
        }
        catch (InvalidOperationException)
        {
            throw;
        }
        // The stream is rewound to the start, because after serialization its position sits at the
        // end and ReadToEnd would return nothing.
        Stream.Position = 0;
        StreamReader sr = new StreamReader(Stream);
        string str = sr.ReadToEnd();

        sr.Dispose();
        Stream.Dispose();

        return str;
    }
}

/// <summary>
/// Sets the root element to Object. Each item element takes its row type's XmlType name, so
/// LevelInfo rows appear as Property elements.
/// </summary>
[Serializable]
[XmlRoot("Object")]
public class MyList<T> : List<T>
{

}
