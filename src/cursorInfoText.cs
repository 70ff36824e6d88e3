/*
 * Component that only stores one public info text string.
 */
using UnityEngine;

[System.Serializable]
public class cursorInfoText : MonoBehaviour {
	
	public string		infoText;

}
