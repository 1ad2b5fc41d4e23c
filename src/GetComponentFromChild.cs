/*
 * Finds a component on a descendant with a given name.
 */
using UnityEngine;

public static class GetComponentFromChild
{
    public static T GetComponentFromNamedChild<T>(GameObject parent, string childName) where T : Component
    {
        Transform child = parent.transform.FindDeepChild(childName);
        return child == null ? null : child.GetComponent<T>();
    }
}
