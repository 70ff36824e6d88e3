/*
 * Serializable data holder pairing a position with its creation time and a line-break flag.
 */
using UnityEngine;
using System;


[System.Serializable]
public class Point {

	public float timeCreated = 0f;
	public Vector3 position;
	public bool lineBreak = false;	
}
