/*
 * Asset that holds a list of particle system prefabs set in the Inspector; GetRandomPrefab returns
 * a random one, or null when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Enemies/Create Blood Partciles List", fileName = "BloodPartcilesList")]
public class BloodPartcilesObject : ScriptableObject
{
    [SerializeField]
    private List<ParticleSystem> partciles = new List<ParticleSystem>();

    public ParticleSystem GetRandomPrefab()
    {
        if (partciles.Count == 0)
            return null;

        return partciles.GetRandom();
    }
}
