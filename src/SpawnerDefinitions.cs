/*
 * Per-spawner settings edited in the Inspector. SpawnerControl reads id and draggerObject by name
 * and copies every field onto each spawned string's StringsFollowControl, and StringTargetDragger
 * reads maxLength. Renaming a field breaks these runtime lookups.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SpawnerDefinitions : MonoBehaviour
{
	public bool demoMode;

	public bool targetIsDragger;

	public int id;

	public GameObject sourceObject;

	public GameObject draggerObject;

	public GameObject idleObject;

	public GameObject spawnerIntersectCollider;

	public Transform sourceMesh;

	public float maxLength;

	public int maxStringLife;

	public int randomizeFlightTime;

	public float stringSpeed;

	public int followOrbitSpeed;

	public int normalOrbitSpeed;

	public float followOrbitOffset;

	public Material stringMaterial;

	public SpawnerDefinitions()
	{
		demoMode = false;
		// Default 15; StringTargetDragger adds 3 to get its drag limit.
		maxLength = 15f;
		maxStringLife = 2500;
		randomizeFlightTime = 300;
		stringSpeed = 2f;
		followOrbitSpeed = 200;
		normalOrbitSpeed = 200;
		followOrbitOffset = 0.5f;
	}

	public void Main()
	{
	}
}
