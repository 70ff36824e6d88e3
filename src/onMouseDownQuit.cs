/*
 * Quits the application on any left-button release, wherever the pointer is.
 */
using UnityEngine;

[System.Serializable]
public class onMouseDownQuit : MonoBehaviour {
	
	public void Update () {
	
		if(Input.GetMouseButtonUp(0))
			{
			Application.Quit();
			print("quit");
			}
		}
	}
