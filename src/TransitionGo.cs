/*
 * Steps three panels through a lighting sequence at a rate taken from the world controller. It
 * holds them all white once world balance exceeds 99, and a click then plays the dissolve
 * animations and flags the controller to start the transition.
 */
using UnityEngine;
using System;


[System.Serializable]
public class TransitionGo : MonoBehaviour {
	
	
	//animation
	private GameObject animationObjTop;
	private GameObject animationObjBot;
	
	//black flash
	public MeshRenderer blinkPlane1;
	public MeshRenderer blinkPlane2;
	public MeshRenderer blinkPlane3;

	private float blinkRate =  0.6f;
	private float nextBlink =  0;
	private int blinkStep = 1;
	
	private RaycastHit hit;
	
	
	//my controls
	private GameObject worldController;
	private WorldControl worldCtrl;
	private float timer;
	private bool switcher = false;
	public GameObject panelsBot;
	
    public int blinkCount =  0;
	
	public void Start()
	{
		// The scene must hold objects with these exact names; FixedUpdate and OnMouseDown use them
		// without null checks.
		worldController =  GameObject.Find("World Control");
		worldCtrl =  worldController.GetComponent<WorldControl>();
		
	
		animationObjTop =  GameObject.Find("disolver top");
		animationObjBot =  GameObject.Find("disolver bottom");
	
	}
	
	public void FixedUpdate()
	{
		//update all the time
		blinkRate =  worldCtrl.blinkRate;
	
		// Only the first panel is checked for null before all three are used.
		if (blinkPlane1 == null)return;
		
		// While balance is above 99, blinkStep and nextBlink are left untouched, so the sequence
		// resumes from the same step if balance falls.
		if (worldCtrl.worldBalance > 99) 
		{
			blinkPlane1.material.color =  Color.white;
			blinkPlane2.material.color =  Color.white;
			blinkPlane3.material.color =  Color.white;
		
		} else if (Time.time > nextBlink){
			
			if (blinkStep == 1){
				blinkPlane1.material.color =  Color.white;
				blinkPlane2.material.color =  Color.black;
				blinkPlane3.material.color =  Color.black;
				
				nextBlink = Time.time+blinkRate;
				
				blinkStep =  2;
			} else if (blinkStep ==  2){
				blinkPlane1.material.color =  Color.white;
				blinkPlane2.material.color =  Color.white;
				blinkPlane3.material.color =  Color.black;
				
				nextBlink = Time.time+blinkRate;
				blinkStep =  3;
			} else if (blinkStep ==  3){
				blinkPlane1.material.color =  Color.white;
				blinkPlane2.material.color =  Color.white;
				blinkPlane3.material.color =  Color.white;
				
				nextBlink = Time.time+blinkRate;
				blinkStep =  4;
			} else if (blinkStep ==  4){
				blinkPlane1.material.color =  Color.black;
				blinkPlane2.material.color =  Color.black;
				blinkPlane3.material.color =  Color.black;
				
				// The all-dark step waits twice as long; at a blinkRate of 0.6 the panels light
				// one by one 0.6 s apart, and a full cycle takes 3 s.
				nextBlink = Time.time+blinkRate*2;
				blinkStep =  1;
			} 
			
		}
		
		
	}
	/// <summary>
	/// This uses the same balance threshold above 99 that turns the panels white.
	/// </summary>
	public void OnMouseDown() 
	{
		//no worries if other cameras are off, etc.
		if (worldCtrl.camera2.active ==  false && worldCtrl.worldBalance >  99 ) {
			
			//generic left panel animations
			animationObjTop.animation.Play("load");
			animationObjBot.animation.Play("load");
		
			//trigger camera animations in world control
			worldCtrl.startedTransition =  true;
		
		}

		
		
	}
}
