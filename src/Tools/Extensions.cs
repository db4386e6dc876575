/*
 * Extension-method shorthands for null-or-empty tests and Vector3 distance.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Because this is an extension method, it can be called on a null string and returns true.
    /// </summary>
    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static bool IsNOTNullOrEmpty(this string str)
    {
        return !string.IsNullOrEmpty(str);
    }

    /// <summary>
    /// A null collection also counts as empty.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
    {
        return collection == null || collection.Count == 0;
    }

    public static float DistanceTo(this Vector3 from, Vector3 to)
    {
        return Vector3.Distance(from, to);
    }
}
