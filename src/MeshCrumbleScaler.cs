/*
 * Each physics step, checks which of two spawners currently targets this component's own object:
 * the first makes the target object grow toward a scale cap, the second jitters its mesh with
 * Perlin noise, both can act together, and with neither it shrinks back to its starting size.
 * Start must run first to record the starting and capped scale that GetBig and GetSmall compare
 * against.
 */
using UnityEngine;
using System;


[System.Serializable]
public class MeshCrumbleScaler : MonoBehaviour {
	
	private GameObject playerObject;
	
	public GameObject modifyThisObject;
	public GameObject spawner1;
	public GameObject spawner2;
	public float resizeSpeed = 0.005f;
	public float rescaleFactor = 3f;
	
	/// <summary>
	/// Scale cap for x, set once in Start as starting x times rescaleFactor; with x at 1 and a
	/// factor of 3, growth stops at 3.
	/// </summary>
	private float maxResize;
	private float originalSize;
	
	private bool undoChanges = false;
	private bool switcher = false;
	
	private object spawner1Target;
	private object spawner2Target;
	public float meshCrumbleScale = 1f;
	public float meshCrumbleSpeed = 1f;
	public bool meshCrumbleRecalculateNormals = false;
	
	private Vector3[] baseVertices;
	private Perlin noise;
	
	public void Start(){
		playerObject = GameObject.Find("01_Player Strings Target");
		
		if (modifyThisObject != null){
			originalSize = modifyThisObject.gameObject.transform.localScale.x;
			maxResize = modifyThisObject.gameObject.transform.localScale.x*rescaleFactor;
			
			print(modifyThisObject.gameObject.name + " original: "+originalSize+" max size: "+maxResize);

		}
		noise = new Perlin();
	}

	public void FixedUpdate() {
		
		// Targets are read again every step, so the branch below follows whatever each spawner
		// aims at right now.
		spawner1Target = spawner1.GetComponent<SpawnerControl>().currentStringTarget;
		spawner2Target = spawner2.GetComponent<SpawnerControl>().currentStringTarget;
			
		// If either target is null, no branch runs and the object keeps its size. The object casts
		// make the comparisons below reference checks against this component's own object, not
		// against modifyThisObject.
		if (spawner1Target != null && spawner2Target != null && modifyThisObject != null){
			
			//both grow
			if (spawner1Target == (object)gameObject && spawner2Target == (object)gameObject){
				GetBig();
				MeshCrumble();
			//one grows 
			} else if (spawner1Target == (object)gameObject) {
				GetBig();
				
			//one crumbles
			} else if (spawner2Target == (object)gameObject) {
				MeshCrumble();
				
			//none
			} else {
				GetSmall();
			}
		}
		
	}
	
	public void RotateYourself(){
		float y =  modifyThisObject.gameObject.transform.eulerAngles.y + 1;
		Vector3 v3 = modifyThisObject.gameObject.transform.eulerAngles;
		v3.y = y;
		modifyThisObject.gameObject.transform.eulerAngles = v3;
		
	}

	
	
	public void GetBig(){
		// Only x is tested, but all three axes step by resizeSpeed together, so growing from 1 to
		// 3 at 0.005 takes 400 fixed steps. The last step can pass the cap by less than
		// resizeSpeed.
		if (modifyThisObject.gameObject.transform.localScale.x < maxResize){
			float x = modifyThisObject.gameObject.transform.localScale.x + resizeSpeed;
			Vector3 v3 = modifyThisObject.gameObject.transform.localScale;
			v3.x = x;
			modifyThisObject.gameObject.transform.localScale = v3;	
			
			float y = modifyThisObject.gameObject.transform.localScale.y + resizeSpeed;
			Vector3 v3b = modifyThisObject.gameObject.transform.localScale;
			v3b.y = y;
			modifyThisObject.gameObject.transform.localScale = v3b;
			
			float z = modifyThisObject.gameObject.transform.localScale.z + resizeSpeed;
			Vector3 v3c = modifyThisObject.gameObject.transform.localScale;
			v3c.z = z;
			modifyThisObject.gameObject.transform.localScale = v3c;
		}
	}
	
	public void GetSmall(){
		
		if (modifyThisObject.gameObject.transform.localScale.x > originalSize){
			float x = modifyThisObject.gameObject.transform.localScale.x - resizeSpeed;
			Vector3 v3 = modifyThisObject.gameObject.transform.localScale;
			v3.x = x;
			modifyThisObject.gameObject.transform.localScale = v3;	
			
			float y = modifyThisObject.gameObject.transform.localScale.y - resizeSpeed;
			Vector3 v3b = modifyThisObject.gameObject.transform.localScale;
			v3b.y = y;
			modifyThisObject.gameObject.transform.localScale = v3b;
			
			float z = modifyThisObject.gameObject.transform.localScale.z - resizeSpeed;
			Vector3 v3c = modifyThisObject.gameObject.transform.localScale;
			v3c.z = z;
			modifyThisObject.gameObject.transform.localScale = v3c;
		}
	}
	
	public void MeshCrumble() {
		Mesh mesh = modifyThisObject.GetComponent<MeshFilter>().mesh;
		
		// The vertices are cached once, so each call displaces the original shape rather than the
		// previous frame's and the noise does not pile up. The mesh keeps its last shape once
		// calls stop.
		if (baseVertices == null){
			baseVertices = mesh.vertices;
		}
		Vector3[] vertices = new Vector3[baseVertices.Length];
		// Each axis gets its own time offset, so x, y and z sample different parts of the noise
		// field and move independently.
		float time = Time.time * meshCrumbleSpeed + 0.1365143f;
		float time2 = Time.time * meshCrumbleSpeed + 1.21688f;
		float time3 = Time.time * meshCrumbleSpeed + 2.5564f;
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = baseVertices[i];
			vertex.x += noise.Noise(time + vertex.x, time + vertex.y, time + vertex.z) * meshCrumbleScale;
			vertex.y += noise.Noise(time2 + vertex.x, time2 + vertex.y, time2 + vertex.z) * meshCrumbleScale;
			vertex.z += noise.Noise(time3 + vertex.x, time3 + vertex.y, time3 + vertex.z) * meshCrumbleScale;
			vertices[i] = vertex;
		}
		
		mesh.vertices = vertices;
		if(meshCrumbleRecalculateNormals)
			mesh.RecalculateNormals();
		// Bounds are refreshed because the displaced vertices can lie outside the old box.
		mesh.RecalculateBounds();
	}

}
