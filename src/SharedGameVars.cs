/*
 * Holds public string-pulling fields only: whether the player is pulling, the pulling source, and
 * what sources 1 and 2 connect to.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SharedGameVars : MonoBehaviour
{
	public bool playerIsPullingStrings;

	public GameObject playerPullingSource;

	public GameObject source1ConnectedTo;

	public GameObject source2ConnectedTo;

	public SharedGameVars()
	{
	}

	public void Main()
	{
	}
}
