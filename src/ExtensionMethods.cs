/*
 * Small helpers the game calls as extension methods.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethods
{
    public static T GetRandom<T>(this List<T> list)
    {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // Count-1 can come back. An empty list fails at the indexer.
        return list[Random.Range(0, list.Count)];
    }

    public static float NormalizeFrom01(this float value, float min, float max)
    {
        // Maps 0..1 linearly onto min..max: 0.25 with 10 and 20 gives 12.5. Values outside 0..1
        // land outside the range.
        return min + value * (max - min);
    }

    /// <summary>
    /// The search is breadth-first, so the shallowest match wins, and among siblings the first in
    /// order. The parent itself is never compared, and null comes back when nothing matches.
    /// </summary>
    public static Transform FindDeepChild(this Transform parent, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent);
        while (queue.Count > 0)
        {
            Transform current = queue.Dequeue();
            for (int i = 0; i < current.childCount; i++)
            {
                Transform child = current.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                queue.Enqueue(child);
            }
        }
        return null;
    }

    public static Vector2 ToVector2(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }

    public static Vector3 ToVector3(this Vector2 vector)
    {
        return new Vector3(vector.x, vector.y, 0f);
    }

    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }
}
