/*
 * Finds a child by a "a/b/c" path that may start at any depth below the object.
 */
using UnityEngine;

/// <summary>
/// Tries the path with Transform.Find from the object itself, then from each descendant in turn,
/// and returns the first match; the generic form hands back that match's component T, and null when
/// nothing matches.
/// </summary>
public static class GameUtility
{
    public static Transform FindDeepChild(GameObject parent, string path)
    {
        return FindDeepChild(parent.transform, path);
    }

    public static T FindDeepChild<T>(GameObject parent, string path) where T : Component
    {
        Transform child = FindDeepChild(parent.transform, path);
        return child == null ? null : child.GetComponent<T>();
    }

    private static Transform FindDeepChild(Transform parent, string path)
    {
        Transform found = parent.Find(path);
        if (found != null)
        {
            return found;
        }
        // Depth first: a child's whole subtree is searched before its next sibling is tried.
        foreach (Transform child in parent)
        {
            found = FindDeepChild(child, path);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
