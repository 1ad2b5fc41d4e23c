/*
 * Holds a stack of back-button handlers. On Escape under Android or the Windows editor, it passes
 * the press to the most recently registered handler that still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackManager : Singleton<BackManager>
{
    private List<IBackAction> backObjects = new List<IBackAction>();

    /// <summary>
    /// A handler already in the list is not added again and the call returns false, so each handler
    /// appears at most once.
    /// </summary>
    public bool RegisterObject(IBackAction backObject)
    {
        bool isRegistered = false;
        for (int i = 0; i < backObjects.Count; i++)
        {
            if (backObjects[i] == backObject)
            {
                isRegistered = true;
                break;
            }
        }

        if (!isRegistered)
        {
            backObjects.Add(backObject);
            return true;
        }

        return false;
    }

    public bool UnregisterObject(IBackAction backObject)
    {
        for (int i = 0; i < backObjects.Count; i++)
        {
            if (backObjects[i] == backObject)
            {
                backObjects.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                InvokeBackAction();
            }
        }
    }

    public void InvokeBackAction()
    {
        // Walks from the newest handler down. The cast to Object uses Unity's null check, so
        // destroyed handlers are dropped, and only the first live handler is called.
        for (int i = backObjects.Count - 1; i >= 0; i--)
        {
            if ((Object)backObjects[i] == null)
            {
                backObjects.RemoveAt(i);
                continue;
            }
            backObjects[i].OnBackAction();
            break;
        }
    }
}
