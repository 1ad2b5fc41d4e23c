/*
 * Wraps the progress list in an object because JsonUtility cannot serialize a bare list; the
 * constructor keeps the given list, not a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LvlStatusListSerializable
{
    public List<LevelProgress> LevelsCompleted = new List<LevelProgress>();

    public LvlStatusListSerializable(List<LevelProgress> serializeList)
    {
        LevelsCompleted = serializeList;
    }
}
