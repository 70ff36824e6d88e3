/*
 * Same random recolouring as pickRandomColor, applied to the materials of child TrailRenderers
 * found once in Start.
 */
using UnityEngine;

[System.Serializable]
public class pickRandomStringColor : MonoBehaviour {
	public Color	newColor;
	public float	newAlpha		= 0.3f;
	public float	gamma			= 0.2f * -1;
	public int		useShader		= 1;
	
	private Material[]	mats;
	private Component[]	kids;
	
	public int		counter			= 0;
	public int		intervalTime	= 10;
	
	public void Start () {
		kids = GetComponentsInChildren(typeof(TrailRenderer));
		} 
	
	
	public void FixedUpdate () {
		// The first change comes when counter reaches intervalTime+1, on the 12th step with the
		// default of 10, and after that every 11 steps.
		if(counter > intervalTime)
			{
			foreach (TrailRenderer a in kids)
				{
				mats = a.materials;
				
				for (int i=0; i < mats.Length; i++)
					{
					float r = Random.Range(0f,1.0f);
					float g = Random.Range(0f,1.0f);
					float b = Random.Range(0f,1.0f);
					
					newColor = new Color(r,g,b,newAlpha);
				
					mats[i].color = new Color(r,g,b,newAlpha);
					}
				}
			counter = 0;
			}
			
		counter += 1;
		
		}
		

}
