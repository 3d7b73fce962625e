/*
 * Finds a descendant by name, inactive ones included, and can also return a component on it.
 */
using UnityEngine;

/// <summary>
/// 扩展方法
/// </summary>
public static class Extensions
{
    /// <summary>
    /// 按名字查找子物体，包括未激活的；parent 为空时从自己开始找
    /// </summary>
    public static GameObject FindChild(this GameObject gameObject, string name, Transform parent = null)
    {
        Transform root = parent ?? gameObject.transform;
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            // The search is depth first, so a child's whole subtree is searched before its next
            // sibling. The first match in that order wins, so when names repeat, the earliest one
            // found is returned.
            GameObject found = FindChild(gameObject, name, child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 按名字查找子物体上的组件
    /// </summary>
    public static T FindChild<T>(this GameObject gameObject, string name, Transform parent = null) where T : Component
    {
        GameObject child = FindChild(gameObject, name, parent);
        // This is also null when the object is found but has no T.
        return child == null ? null : child.GetComponent<T>();
    }
}
