/*
 * Holds the particle systems that make up a freezer beam.
 */
using UnityEngine;
using Cinemachine;

public class FixtureFreezerBeam : MonoBehaviour
{

    public ParticleSystem[] TheFixtureFreezerBeamParticles;
}
