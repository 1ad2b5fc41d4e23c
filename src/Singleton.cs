/*
 * Base of the game's managers: instance is the T found in the world or, when there is none, a
 * new GameObject named after T carrying a new T, kept across scene loads. A destroyed instance
 * compares equal to null, so the next access finds or creates another one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T cachedInstance;

    public static T instance
    {
        get
        {
            if (cachedInstance == null)
            {
                cachedInstance = FindObjectOfType<T>();
            }
            if (cachedInstance == null)
            {
                GameObject singletonObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(singletonObject);
                cachedInstance = singletonObject.AddComponent<T>();
            }
            return cachedInstance;
        }
    }
}
