/*
 * Its Update is empty, so the component has no runtime effect.
 */
using UnityEngine;

[System.Serializable]
public class tutorial_OnClickLoadLvl : MonoBehaviour {
	
	public void Update () {
	
	}
}
