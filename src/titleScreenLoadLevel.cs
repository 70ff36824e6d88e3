/*
 * Pressing the mouse on this object starts the fade. The object's own GUITexture alpha then rises
 * by 0.01 per physics step, and level nextLevelID is loaded once alpha exceeds 1, about 101 steps
 * from zero.
 */
using UnityEngine;

[System.Serializable]
public class titleScreenLoadLevel : MonoBehaviour {
 
	public int	nextLevelID;
	public bool	loadNextLevel = false;
	public bool	startFade = false;
	
	private GUITexture fader;
	
	public void Start () {
		fader = GetComponent<GUITexture>();
	}
	
	public void FixedUpdate () {
		
		if(startFade)
			{
			Color faderColor = fader.color;
			faderColor.a +=0.01f;
			fader.color = faderColor;

			if(fader.color.a > 1)
				{
				print("LOAD LEVEL "+nextLevelID);
				Application.LoadLevel(nextLevelID);
				}
			}
		}
	
	public void OnMouseDown(){
		startFade = true;
		}

	}
