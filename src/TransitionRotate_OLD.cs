/*
 * Each fixed step shows the world controller's worldBalance on four text meshes, using the same
 * rules as TransitionRotate.update3DText. While the controller reports startedTransition, it plays
 * soundStart once, fades the game music and shows the top and bottom elements; otherwise it hides
 * them. The object's own "Take 001" animation drives everything else. After 0.1 s, motion blur is
 * enabled and the camera zooms out. Before 2.9 s the object spins slowly; after that it spins
 * faster and faster about axes chosen by dir, and sets the controller's enableCameraFlicker flag
 * once rotateSpeed passes 600.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

//Panel O' Lulz - Load Next World

[System.Serializable]
public class TransitionRotate_OLD : MonoBehaviour
{
	public GameObject mainCamera;
	public TextMesh TextDisplay1;
	public TextMesh TextDisplay2;
	public TextMesh TextDisplay3;
	public TextMesh TextDisplay4;
	public string tC;
	/// <summary>
	/// These elements are active only while a transition is running.
	/// </summary>
	public GameObject topElement;
	public GameObject botElement;
	
	public bool rotate = false;
	public int speed = 1;
	public int dir = 3;
	public int rotateSpeed = 1;
	/// <summary>
	/// Reset to 5 on every step before the animation passes 2.9 s, giving a spin of 5 degrees per
	/// second.
	/// </summary>
	public int casualSpeed;
	//Global Counter
	public int i = 0;

	private object camCtrl;
	private object motionBlur;
	private GameObject worldController;
	private object worldCtrl;
	public AudioClip soundStart;
	private bool sT = false;
	public int camZoomOutDistance = 100;
	
	public void Start()
	{
		// worldCtrl, camCtrl and motionBlur are used by name on every FixedUpdate, so they must be
		// found here first.
		worldController = GameObject.Find("World Control");
		worldCtrl = worldController.GetComponent("WorldControl");
		camCtrl = mainCamera.GetComponent("ControllerCamera");
		motionBlur = mainCamera.GetComponent("MotionBlur");
	}

	public void FixedUpdate()
	{
		update3DText();
		
		if(RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "startedTransition"))){ // world broadcasting WORLD MODE
			
			if (!sT){
				 audio.PlayOneShot(soundStart);
				 sT = true;
			}
			
			// The volume drops by 0.001 per fixed step, so at 50 steps per second a volume of 1
			// reaches 0 after 20 s.
			RuntimeServices.SetProperty(RuntimeServices.GetProperty(worldCtrl,"gameMusic"), "volume", RuntimeServices.InvokeBinaryOperator( "op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(worldCtrl,"gameMusic"), "volume"), 0.001f));
			
			topElement.active = true;
			topElement.SetActiveRecursively(true);
			
			botElement.active = true;
			botElement.SetActiveRecursively(true);
			
			} else {
			
			topElement.active = false;
			topElement.SetActiveRecursively(false);
			
			botElement.active = false;
			botElement.SetActiveRecursively(false);
			
			}
		
			
		// After 0.1 s of animation, distance and minDistance grow by 1 per step until distance
		// reaches camZoomOutDistance.
		if(animation["Take 001"].time > .1f) {
			RuntimeServices.SetProperty(motionBlur, "enabled", true);
					
			if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(camCtrl, "distance"), camZoomOutDistance))) {
				RuntimeServices.SetProperty(camCtrl, "distance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(camCtrl, "distance"), 1));
				RuntimeServices.SetProperty(camCtrl, "minDistance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(camCtrl, "minDistance"), 1));
			}
		}

		
		
		// rotate is never cleared, so the fast spin continues after it starts.
		if(animation["Take 001"].time > 2.9f) {
			rotate = true;
		}
		else {
			casualSpeed = (5);
			transform.Rotate(Vector3.forward, ((Time.deltaTime) * casualSpeed));
		}
		
		if (rotate) {
			if(!audio.isPlaying)
				audio.Play();
			
			// The speed grows by speed on every step. With the defaults it goes 2, 3, 4 and so on,
			// and passes 600 after 600 steps.
			rotateSpeed = (rotateSpeed + speed);
			
		// dir picks the axes: 1 up, 2 right, 3 forward (the default), 4 right and forward, 5 up
		// and forward. Any other value rotates nothing.
		if(dir == (1))
			transform.Rotate(Vector3.up, ((Time.deltaTime) * rotateSpeed));
		else
		if(dir == (2))
			transform.Rotate(Vector3.right, ((Time.deltaTime) * rotateSpeed));
		else
		if(dir == (3))
			transform.Rotate(Vector3.forward, ((Time.deltaTime) * rotateSpeed));
		else
		if(dir == (4))
		{
			transform.Rotate(Vector3.right, ((Time.deltaTime) * rotateSpeed));
			transform.Rotate(Vector3.forward, ((Time.deltaTime) * rotateSpeed));
		}
		else
		if(dir == (5))
		{
			transform.Rotate(Vector3.up, ((Time.deltaTime) * rotateSpeed));
			transform.Rotate(Vector3.forward, ((Time.deltaTime) * rotateSpeed));
			transform.Rotate(Vector3.forward, ((Time.deltaTime) * rotateSpeed));
		}
		
		// Once set, enableCameraFlicker is set again on every later step.
		if(rotateSpeed > 600){
		RuntimeServices.SetProperty(worldCtrl, "enableCameraFlicker", true);
			}
			
		}
	}
	
	public void update3DText()
	{
		// Balances below 10 show as "00"–"09" by their whole part, and above 99 show as "==".
		// Otherwise the value is rounded to an integer, so 42.4 shows "42".
		if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 1))){
			tC = "00";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 2))){
			tC = "01";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 3))){
			tC = "02";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 4))){
			tC = "03";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 5))){
			tC = "04";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 6))){
			tC = "05";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 7))){
			tC = "06";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 8))){
			tC = "07";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 9))){
			tC = "08";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 10))){
			tC = "09";
		} else if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 99))){
			tC = "==";
		} else {
			tC = Mathf.RoundToInt(RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(worldCtrl, "worldBalance"))).ToString();
		}
		TextDisplay1.text = tC;
		TextDisplay2.text = tC;
		TextDisplay3.text = tC;
		TextDisplay4.text = tC;
	}
	
	public void Main()
	{
	}
}
