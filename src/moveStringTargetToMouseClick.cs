/*
 * Each physics step casts a ray from the main camera through the mouse, logs the hit collider's
 * name, and turns the hit object by 0.2 and 0.4 degrees on x and y, so hovering keeps it turning.
 */
using UnityEngine;

[System.Serializable]
public class moveStringTargetToMouseClick : MonoBehaviour {
	
	public void FixedUpdate () {
	
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 10;
		Debug.DrawRay (transform.position, Vector3.forward * 10, Color.green);

		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit))
			{
			print(hit.collider.name);
			hit.transform.Rotate(0.2f,0.4f,0);
		
			}

		}

	}
