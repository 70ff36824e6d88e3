/*
 * Drives a rotating panel display that shows the world's balance and, once the world controller
 * starts a transition, plays a staged dissolve before asking it to load the next level. Start
 * fetches the world controller, camera controller, motion blur and vortex effect by name, and
 * later access to them goes through RuntimeServices dynamic property calls. Each FixedUpdate
 * refreshes the four text meshes, blinks the panel material red while balance is above 99, runs
 * the transition branch, then calls disolveWorld and spins this object by casualSpeed degrees per
 * second. disolveWorld walks disolveStage from 1 to 7 on a 1.8-second timer, and stage 7 runs the
 * vortex, screen-fader flicker and final sound, counted in fixed steps.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

//Panel O' Lulz - Load Next World

[System.Serializable]
public class TransitionRotate : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject animTriggerObj;

	public GameObject textsOnPanels;
	public TextMesh TextDisplay1;
	public TextMesh TextDisplay2;
	public TextMesh TextDisplay3;
	public TextMesh TextDisplay4;
	/// <summary>
	/// Last text written to all four displays by update3DText.
	/// </summary>
	public string tC;
	public GameObject stagesTop;
	public GameObject stagesBot;
	public GameObject panelsTop;
	public GameObject panelsBot;

	public GameObject topStage1;
	public GameObject topStage2;
	public GameObject topStage3;
	public GameObject topStage4;
	public GameObject topStage5;
	public GameObject topStage6;

	public GameObject botStage1;
	public GameObject botStage2;
	public GameObject botStage3;
	public GameObject botStage4;
	public GameObject botStage5;
	public GameObject botStage6;

	public bool rotate = false;
	public int speed = 1;
	public int dir = 3;
	public int rotateSpeed = 1;
	public float casualSpeed = 5.0f;
	//Global Counter
	public int i = 0;

	private object camCtrl;
	private object motionBlur;
	private GameObject worldController;
	private object worldCtrl;
	private object vortexCtrl;
	private bool vSwitch;
	/// <summary>
	/// Seconds between dissolve stages; stages 1 to 6 each set nextBroadcast this far ahead.
	/// </summary>
	private float broadcastRate = 1.8f;
	public float nextBroadcast = 0;
	/// <summary>
	/// Dissolve step, 1 to 7; stages 1 to 6 advance once per broadcastRate, and 7 stays until the
	/// level load is requested.
	/// </summary>
	public int disolveStage = 1;
	public bool startBroadcast = false;
	public AudioClip soundStart;
	/// <summary>
	/// sT guards the one-shot load sound; sT2 guards one noise shot per fader flash and is cleared
	/// when a flash cycle ends.
	/// </summary>
	public bool sT = false;
	public bool sT2 = false;
	/// <summary>
	/// disolveWorld grows the camera distance by 0.1 per fixed step while it is below this value.
	/// </summary>
	public int camZoomOutDistance = 100;
	public GUITexture GUIFader;
	public int flickerState = 0;

	/// <summary>
	/// Fixed-step counters for stage 7: f counts dark steps and then final-hold steps, f2 counts
	/// steps within a flash, count3 counts finished flashes (0 to 7), fD is the dark steps before
	/// the next flash and flickerPause the f2 value a flash cycle must pass to end.
	/// </summary>
	public int f = 0;
	public int f2 = 0;
	public int count3 = 0;
	public int fD = 15;
	public int flickerPause = 30;
	
	public AudioClip soundLoad;
	public AudioClip soundFinal;
	public AudioClip soundNoise;
	
	/// <summary>
	/// blinkCount counts red steps, and nextBlink holds the time before which no red is shown.
	/// </summary>
	private float blinkRate = 0.6f;
	private float nextBlink = 0;
	private float timer;
	private bool switcher = false;

	private int blinkCount = 0;
	public Material panelsMat;
	
	/// <summary>
	/// Start runs before the first FixedUpdate, so these lookups are in place before any
	/// RuntimeServices call uses them; the vortex component is fetched through the camera
	/// controller's GetComponent.
	/// </summary>
	public void Start()
	{
		worldController = GameObject.Find("World Control");
		worldCtrl = worldController.GetComponent("WorldControl");
		camCtrl = mainCamera.GetComponent("ControllerCamera");
		motionBlur = mainCamera.GetComponent("MotionBlur");
		vortexCtrl = UnityRuntimeServices.Invoke(camCtrl, "GetComponent", new object[] { "VortexEffect" }, typeof(MonoBehaviour));
	}

	public void FixedUpdate()
	{
		update3DText();
		
		// Shows red for ten steps; on the eleventh (blinkCount 11) it turns black and waits
		// blinkRate*2 = 1.2 seconds before red can return.
		if(RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(worldCtrl, "worldBalance")) > 99 && Time.time > nextBlink){ // world desolating
			// FLICKER
			panelsMat.color = Color.red;
			
			blinkCount = blinkCount + 1;
			
			if(blinkCount > 10){
				panelsMat.color = Color.black;
				blinkCount = 0;
				nextBlink = Time.time + (blinkRate*2);
			}
			
			} else {
			panelsMat.color = Color.black;}
		
		
		// Runs on every step while the transition flag is set: lowers music volume by 0.0008 per
		// step, hides the panel text and plays soundLoad once via sT.
		if(RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "startedTransition"))){ // world broadcasting WORLD MODE
			
			RuntimeServices.SetProperty(RuntimeServices.GetProperty(worldCtrl,"gameMusic"), "volume", RuntimeServices.InvokeBinaryOperator( "op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(worldCtrl,"gameMusic"), "volume"), 0.0008f));
			
			textsOnPanels.SetActiveRecursively(false);
			panelsMat.color = Color.black;
			
			if (!sT){
				 audio.PlayOneShot(soundLoad);
				 sT = true;
			}
			
			// Once the trigger's load animation passes 1.425 seconds, swaps the world for the
			// stage objects and arms the dissolve timer; this repeats on each step the condition
			// holds.
			if(animTriggerObj.animation["load"].time > 1.425f) {// load world after a bit
				
				RuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl,"daWorld"), "SetActiveRecursively", new object[] { false });

				stagesTop.SetActiveRecursively(true);
				stagesBot.SetActiveRecursively(true);
				
				panelsTop.SetActiveRecursively(false);
				panelsBot.SetActiveRecursively(false);
				
				nextBroadcast = Time.time + broadcastRate;
				startBroadcast = true;
			}
			
			
			
			} else {
			
			// Outside a transition the stage objects are kept hidden.
			stagesTop.SetActiveRecursively(false);
			stagesBot.SetActiveRecursively(false);
			
			}
				
		
		disolveWorld();
		
		// casualSpeed is degrees per second, and stage 7 adds 0.3 to it each step, so the spin
		// keeps accelerating.
		transform.Rotate(Vector3.up, ((Time.deltaTime) * casualSpeed));
	}
	
	public void disolveWorld(){
		// Zoom-out runs independently of disolveStage: 0.1 per step on distance and minDistance,
		// so from distance 90 it takes 100 steps to reach 100.
		if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(camCtrl, "distance"), camZoomOutDistance)) && startBroadcast == true) {
			RuntimeServices.SetProperty(camCtrl, "distance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(camCtrl, "distance"), (0.1f)));
			RuntimeServices.SetProperty(camCtrl, "minDistance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(camCtrl, "minDistance"), (0.1f)));
			RuntimeServices.SetProperty(motionBlur, "enabled", true);
		}
		
		/////////////////////
		if(Time.time > nextBroadcast && startBroadcast == true){
						
			if(disolveStage == 1){

				topStage1.BroadcastMessage("letsDoThis", 1);
				botStage1.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 2;

				}else {
				
			if(disolveStage == 2){

				topStage2.BroadcastMessage("letsDoThis", 1);
				botStage2.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 3;
				
				}else {
				
			if(disolveStage == 3){

				topStage3.BroadcastMessage("letsDoThis", 1);
				botStage3.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 4;

				}else {
				
			if(disolveStage == 4){

				topStage4.BroadcastMessage("letsDoThis", 1);
				botStage4.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 5;

				}else {
				
			if(disolveStage == 5){

				topStage5.BroadcastMessage("letsDoThis", 1);
				botStage5.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 6;

				}else {
				
			if(disolveStage == 6){
				
				topStage6.BroadcastMessage("letsDoThis", 1);
				botStage6.BroadcastMessage("letsDoThis", 2);
  				nextBroadcast = Time.time + broadcastRate;
				disolveStage = 7;

				}else {
				
			if(disolveStage == 7){
				
				// faderColor is copied, changed and assigned back because GUIFader.color is a
				// struct property.
				Color faderColor;
				
				// Opening flash: the fader is opaque while f2 runs 1 to 6 and cleared on the
				// seventh step, with one low-pitch noise shot; count3 then becomes 1 so this does
				// not repeat.
				if(count3 == 0){
					faderColor = GUIFader.color;
					faderColor.a = 1;
					GUIFader.color = faderColor;
					f2 = f2 + 1;
					if (!sT2){
						 audio.pitch = 0.5f;
						 audio.PlayOneShot(soundNoise);
						 sT2 = true;
					}
			
					if(f2>6){
						faderColor = GUIFader.color;
						faderColor.a = 0;
						GUIFader.color = faderColor;
						f2 = 0;
						count3 = 1;
						sT2 = false;
					}
				}
				
				// Each step the vortex angle grows by 1, radius.y by 0.02, radius.x shrinks by
				// 0.0013 and center.y drops by 0.001; each vector is read, changed and written
				// back.
				RuntimeServices.SetProperty(vortexCtrl, "enabled", true);
				
				RuntimeServices.SetProperty(vortexCtrl, "angle", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(vortexCtrl, "angle"), (1f)));
				
				object radius = RuntimeServices.GetProperty(vortexCtrl, "radius");
				RuntimeServices.SetProperty(radius, "y", RuntimeServices.InvokeBinaryOperator( "op_Addition", RuntimeServices.GetProperty(radius, "y"), 0.02f));
				RuntimeServices.SetProperty(vortexCtrl, "radius", radius);
				radius = RuntimeServices.GetProperty(vortexCtrl, "radius");
				RuntimeServices.SetProperty(radius, "x", RuntimeServices.InvokeBinaryOperator( "op_Subtraction", RuntimeServices.GetProperty(radius, "x"), 0.0013f));
				RuntimeServices.SetProperty(vortexCtrl, "radius", radius);
				object center = RuntimeServices.GetProperty(vortexCtrl, "center");
				RuntimeServices.SetProperty(center, "y", RuntimeServices.InvokeBinaryOperator( "op_Subtraction", RuntimeServices.GetProperty(center, "y"), 0.001f));
				RuntimeServices.SetProperty(vortexCtrl, "center", center);
				
				
				// The flicker sequence starts only after radius.x falls below 0.6.
				if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(RuntimeServices.GetProperty(vortexCtrl, "radius"), "x"), 0.6f))) {
					
					// A flash cycle: f2 steps 1 to 10 are opaque, 11 onward transparent, and the
					// cycle ends when f2 exceeds flickerPause. First cycle (count3 1): 16 dark
					// steps, then it ends at f2 31; afterwards fD drops 13, 11, 9, 7, 5 and
					// flickerPause 20, 10, 0 and below, so from the third cycle the end comes at
					// f2 11.
					if(f > fD && count3 < 7){
						faderColor = GUIFader.color;
						faderColor.a = 1;
						GUIFader.color = faderColor;
						f2 = f2 + 1;
						if (!sT2){
							 audio.pitch = 0.7f + UnityEngine.Random.Range(0.0f, 0.3f);
							 audio.PlayOneShot(soundNoise);
							 sT2 = true;
						}
				
						if(f2>10){
							faderColor = GUIFader.color;
							faderColor.a = 0;
							GUIFader.color = faderColor;
							
							if(f2 > flickerPause){
								f = 0;
								f2 = 0;
								count3 = count3 + 1;
								fD = fD - 2;
								sT2 = false;
								flickerPause = flickerPause - 10;
							}
						}

						} else {
									
					// After six cycles count3 is 7: the fader stays opaque, soundFinal loops at
					// pitch 1, and since f was reset to 0, the 51st such step sets loadNextLevel
					// on the world controller.
					if(count3 == 7){
						faderColor = GUIFader.color;
						faderColor.a = 1;
						GUIFader.color = faderColor;
						
						audio.loop = true;
						audio.pitch = 1;
						audio.clip = soundFinal;
						if(!audio.isPlaying)
							audio.Play();
						
						f = f + 1;
						
							if(f>50){
								RuntimeServices.SetProperty(worldCtrl, "loadNextLevel", true);
							}
						
						
				}else {
					// Dark gap between flashes: f counts up past fD while the fader is clear.
					f = f + 1;
					faderColor = GUIFader.color;
					faderColor.a = 0;
					GUIFader.color = faderColor;
					}
				}
			}
			
				casualSpeed = casualSpeed + 0.3f;
				}
				}
				}
				}
				}
				}
		}
		}
	}
	
	/// <summary>
	/// Two-digit text for balances below 10 (3.5 gives "03", 9.7 gives "09", negatives "00"), "=="
	/// above 99 (99.2 included), otherwise the rounded value, so 42.6 gives "43".
	/// </summary>
	public void update3DText()
	{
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
