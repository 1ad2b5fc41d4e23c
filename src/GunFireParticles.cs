/*
 * Plays every particle system in the list each time OnShoot is called for a gunshot.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunFireParticles : MonoBehaviour {

    [SerializeField]
    List<ParticleSystem> fireParticles = new List<ParticleSystem>();

    public void OnShoot()
    {
        foreach (ParticleSystem p in fireParticles)
        {
            p.Play();
        }
    }
}
