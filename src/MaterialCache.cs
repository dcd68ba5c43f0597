using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 材质缓存: one Material per shader name, made on first use.
/// </summary>
public class MaterialCache
{
    static Dictionary<string, Material> materials = new Dictionary<string, Material>();

    public static Material Get(string shaderName)
    {
        Material material;
        if (!materials.TryGetValue(shaderName, out material))
        {
            material = new Material(Shader.Find(shaderName));
            materials.Add(shaderName, material);
        }
        return material;
    }

    public static void Release()
    {
        materials.Clear();
    }
}
