/*
 * Spins the object at a speed that ramps by speedMultiplier each physics step between plus and
 * minus maxRotateSpeed, scaled by deltaTime into degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class rotateThisObj : MonoBehaviour {

	public float	rotateSpeed = 2.0f;
	public bool		switcher = false;
	public int		dir = 1;
	public int		maxRotateSpeed = 4000;
	public float	speedMultiplier = 1;
	
	public void FixedUpdate () {
		// At each limit the ramp reverses and a new axis pattern is drawn, since Random.Range(1,6)
		// gives 1 to 5. From 2 with a step of 1, the first flip comes when the speed reaches 4001.
		if(rotateSpeed > maxRotateSpeed)
			{
			switcher = true;
			dir = Random.Range(1,6);
			}
			
		else if(rotateSpeed < maxRotateSpeed * -1)
			{
			switcher = false;
			dir = Random.Range(1,6);		
			}
		
		if(switcher){rotateSpeed -= speedMultiplier;}
		else {rotateSpeed += speedMultiplier;}
		
		// Patterns 1 to 3 use a single axis and 4 and 5 combine axes; any dir outside 1 to 5
		// leaves the object still.
		if (dir == 1) transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed);
		if (dir == 2) transform.Rotate(Vector3.right, Time.deltaTime * rotateSpeed);
		if (dir == 3) transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);	
		
		if (dir == 4)
			{
			transform.Rotate(Vector3.right, Time.deltaTime * rotateSpeed);
			transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);
			}
		if (dir == 5)
			{
			transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed);
			transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);
			transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);
			}			
		}
}
