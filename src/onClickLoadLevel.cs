/*
 * Releasing the mouse over this object's collider starts the fade. GUIfader's alpha then rises by
 * 0.02 per physics step, and level lvlToLoad is loaded once alpha passes 1, about 51 steps from
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class onClickLoadLevel : MonoBehaviour {
 
	public int			lvlToLoad;
	public GameObject	GUIfader;
	public bool			startFade = false;
	
	public void FixedUpdate () {
		if(!startFade){return;}
		
		GUITexture faderTexture = GUIfader.GetComponent<GUITexture>();
		Color faderColor = faderTexture.color;
		faderColor.a +=0.02f;
		faderTexture.color = faderColor;
		if(faderTexture.color.a > 1)
			{
			print("LOAD LEVEL "+lvlToLoad);
			Application.LoadLevel(lvlToLoad);
			}
	}
	
	public void OnMouseUp(){
		startFade = true;
	}
}
