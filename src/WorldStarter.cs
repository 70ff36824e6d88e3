/*
 * A click on this object starts the "Take 001" clip on both spawners. While WorldControl reports
 * worldReady, the object grows each physics step and plays its sound once. It deactivates itself
 * once spawner1's clip passes 2.2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class WorldStarter : MonoBehaviour {
	public bool start=false;
	public GameObject spawner1;
	public GameObject spawner2;
	public float maxSize;
	private GameObject worldController;
	private WorldControl worldCtrl;
	private bool soundPlayed=false;
	
	void Start () {
		worldController=GameObject.Find("World Control");
		worldCtrl=(WorldControl)worldController.GetComponent("WorldControl");
	}
	
	
	void FixedUpdate () {
		if (worldCtrl.worldReady) {	
			if(transform.localScale.x<maxSize){
				// Growth is a third of the current scale per step, so it compounds: x of 3 becomes
				// 4, then 5.33. With maxSize 5 it stops there, overshooting the limit.
				Vector3 increase=transform.localScale/3;
				transform.localScale=transform.localScale+increase;
				
				if(soundPlayed==false){
					audio.Play();
					soundPlayed=true;
				}
			}
		}
		
		if(spawner1.animation["Take 001"].time>2.2f){
			gameObject.active=false;
			gameObject.SetActiveRecursively(false);
		}
		
	}
	
	void OnMouseDown () {
		spawner1.active=true;
		spawner1.SetActiveRecursively(true);
		spawner2.active=true;	
		spawner2.SetActiveRecursively(true);
	
		spawner1.animation.Play("Take 001");
		spawner2.animation.Play("Take 001");
	}
}
