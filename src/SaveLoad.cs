using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 存档数据
/// </summary>
[Serializable]
public class CSData
{
}

/// <summary>
/// 存档: writes the data as XML to a file in Application.persistentDataPath.
/// </summary>
public class SaveLoad
{
    public static void SaveData<T>(T data, Type type, string fileName)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), PluginXmlUtil.Serializer(type, data));
    }
}
