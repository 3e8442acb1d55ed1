/*
 * Data-only component exposing the head's child objects and flame controller for other scripts to
 * reference.
 */
using UnityEngine;

public class TerratorHead : MonoBehaviour {
	public Transform swallowPoint;
	public GameObject mouthOpenZone;
	public GameObject eatZone;
	public GameObject theParticles;

	public TerratorFlameController Flames;
}
