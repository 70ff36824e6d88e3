/*
 * Slides the object down by moveSpeed each physics step. Once it drops below -0.1 it jumps back to
 * y 1.018 and takes one of three speeds, since Random.Range(1,4) gives 1 to 3.
 */
using UnityEngine;

[System.Serializable]
public class moveCamDiffuser : MonoBehaviour {

	private float	moveSpeed = 0.05f;
	private int		k;
	
	public void FixedUpdate () {
		
		Vector3 pos = transform.position;
		pos.y = transform.position.y - moveSpeed;
		transform.position = pos;
		
		if(transform.position.y < (0.1f * (-1)))
			{
			pos = transform.position;
			pos.y  = 1.018f;
			transform.position = pos;
			k = Random.Range(1,4);
			if (k == 1) moveSpeed = 0.03f;
			if (k == 2) moveSpeed = 0.02f;
			if (k == 3) moveSpeed = 0.006f;
			}
		}

	}
