/*
 * Plays grow or shrink only when the state changes; b records whether the foliage is grown, so
 * repeated calls do nothing.
 */
using UnityEngine;

[System.Serializable]
public class treesGrow : MonoBehaviour {
	
	public bool b = false;
	
	public void growFoliage()
		{
		if(!b)
			{
			animation.Play("grow");
			b = true;
			}
		}
		
	public void shrinkFoliage()
		{
		if(b)
			{
			animation.Play("shrink");
			b = false;
			}
		}	
}
