/*
 * On start, turns off shadow casting and receiving on every child MeshRenderer, inactive ones
 * included, and adds disolveCubes and an AudioSource to each renderer's object.
 */
using UnityEngine;

[System.Serializable]
public class removeShadowRenderingsInChilds : MonoBehaviour {

	public AudioClip disolveSound;

	public void Start()
		{
		Component[] kids = this.GetComponentsInChildren(typeof(MeshRenderer),true);
		foreach (MeshRenderer k in kids) 
			{
            k.castShadows = false;
            k.receiveShadows = false;
			}
			
		foreach (MeshRenderer kid in kids) 
			{
			kid.gameObject.AddComponent("disolveCubes");
			kid.gameObject.AddComponent("AudioSource");
			}
			
		// This lookup runs after the AddComponent calls, so it finds the new sources and any
		// existing ones, and gives each the disolveSound clip without play on awake.
		Component[] kidsAudio = this.GetComponentsInChildren(typeof(AudioSource),true);
		foreach (AudioSource aud in kidsAudio) 
			{
			aud.clip = disolveSound;
			aud.playOnAwake = false;
			}
			
		}
}
