/*
 * Extension helpers: ';' separated lists from the config tables, screen to scene positions, a
 * ForEach over any collection, and get-or-add for components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ToolExtensionMethod
{
    public static string[] ToStringArray(this string str)
    {
        return str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static int[] ToIntArray(this string str)
    {
        return Array.ConvertAll(ToStringArray(str), int.Parse);
    }

    // The point on the scene plane z = 0 under the screen position, seen through the main camera.
    public static Vector3 ToScenePos(this Vector3 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        float distance = -ray.origin.z / ray.direction.z;
        return ray.origin + ray.direction * distance;
    }

    public static void ApplyAllItem<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
        {
            action(item);
        }
    }

    // The component on the object, or on a child too when inChildren; added to the object if none.
    public static T Get<T>(this GameObject go, bool inChildren = true) where T : Component
    {
        T component = inChildren ? go.GetComponentInChildren<T>() : go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }
}
