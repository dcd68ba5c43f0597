/*
 * Extension helpers on GameObject and Transform: name search through a hierarchy, reparenting, and
 * setting one local axis.
 */
using UnityEngine;

/// <summary>
/// 扩展方法
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Finds a descendant by name, depth first, inactive ones too; null when there is none.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        Transform parent = go.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            // A child's subtree is searched before its later siblings: with children A, holding a
            // grandchild x, and B named x, A's grandchild is returned.
            GameObject found = child.gameObject.FindChild(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject found = go.FindChild(name);
        // Only the first match is tried, so null also comes when that object lacks a T, even if a
        // later match has one.
        return found == null ? null : found.GetComponent<T>();
    }

    public static void AttachTo(this Transform transform, Transform parent, bool worldPositionStays = false)
    {
        transform.SetParent(parent, worldPositionStays);
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        // localPosition gives a copy of the struct, so the change holds only once it is assigned
        // back.
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }
}
