/*
 * Holds an orbit distance range and an intersect collider object; it has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class stringsTargetDefinitions : MonoBehaviour {
	
	public float		maxOrbit	= 1.5f;
	public float		minOrbit	= 1.0f;
	public GameObject	targetIntersectCollider;

}
