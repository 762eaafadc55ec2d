/*
 * Collects the particle systems on this object and its active children once in Awake, then starts
 * all of them together when PlayParticles is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayParticlesHelper : MonoBehaviour {

    List<ParticleSystem> particles = new List<ParticleSystem>();

    void Awake()
    {
        var childParticles = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < childParticles.Length; i++)
        {
            particles.Add(childParticles[i]);
        }
    }

    public void PlayParticles()
    {
        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Play();
        }
    }
}
