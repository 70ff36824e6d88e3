/*
 * Brings the world in on the spawn animation of worldSpawn1, checked each physics step. Once the
 * "Take 001" clip passes 2.2 seconds, daWorld is activated. When that clip later reads time zero,
 * both spawn objects are hidden and the dissolver gets back its scale. Each step also clamps
 * worldBalance, loads level nextLevelID while loadNextLevel is set, and shows the balance on
 * debugGUI.
 */
using UnityEngine;

[System.Serializable]
public class WorldControl : MonoBehaviour {
	
	public GameObject cameraMain;
	public GameObject camera2;
	public GameObject camera3;
	
	public bool playerIsPullingStrings=false;
	public GameObject playerPullingSource;
	
	public GameObject possibleDocking1;
	public GameObject possibleDocking2;
	public GameObject possibleDocking3;
	public GameObject possibleDocking4;
	public GameObject possibleDocking5;
	
	public GameObject docking1ConnectedTo;
	public GameObject docking2ConnectedTo;
	public GameObject docking3ConnectedTo;
	public GameObject docking4ConnectedTo;
	public GameObject docking5ConnectedTo;
	
	public GameObject dragger1ConnectedTo;
	public GameObject dragger2ConnectedTo;
	public GameObject dragger3ConnectedTo;
	public GameObject dragger4ConnectedTo;
	public GameObject dragger5ConnectedTo;
	
	public int spawner1ConnectedStrings=0;
	public int spawner2ConnectedStrings=0;
	public int spawner3ConnectedStrings=0;
	public int spawner4ConnectedStrings=0;
	public int spawner5ConnectedStrings=0;
	
	public GameObject worldSpawn1;
	public GameObject worldSpawn2;
	
	public GameObject daWorld;
	public Transform daDisolver;
	
	public float worldBalance;
	
	public GUIText debugGUI;
	
	public bool startedTransition=false;
	public bool worldReady=false;
	public bool worldActive=false;
	
	public bool cameraCtrlEnabled=false;
	public bool playerRotatingCam=false;
	
	public bool cameraIsAbove=true;
	public bool enableCameraFlicker=false;
	public bool enableCameraStartFlicker=true;
	Vector3 disolverScale;
	
	public bool loadNextLevel=false;
	public int nextLevelID;
	public int playerIdleTime=0;
	
	public GameObject guiResetWarning;
	public float blinkRate=0.6f;
	
	public AudioSource gameMusic;
	public string cursorState;
	
	void Start () {
		// Keep the scale set in the scene before shrinking the dissolver to zero, so FixedUpdate
		// can restore it once the world is active.
		disolverScale=daDisolver.localScale;
		daDisolver.localScale=new Vector3(0,0,0);
	}
	
	
	void FixedUpdate () {
		// The !worldActive guard makes this activation run once, on the first step past 2.2
		// seconds.
		if(worldSpawn1.animation["Take 001"].time>2.2f && !worldActive){
			daWorld.SetActiveRecursively(true);
			worldActive=true;
		}
		// Needs the exact float zero of the clip's time, which comes only after activation. Until
		// then the dissolver stays at zero scale.
		if(worldActive && worldSpawn1.animation["Take 001"].time==0){
			worldSpawn1.SetActiveRecursively(false);
			worldSpawn2.SetActiveRecursively(false);
			daDisolver.localScale=disolverScale;
		}
		
		// Only the lower bound is enforced, so a value of -3 shows as 0%, while values above 100
		// pass through unchanged.
		if (worldBalance<0){
			worldBalance=0;
		}
		
		
		if(loadNextLevel){
			print("LOAD LEVEL "+nextLevelID);
			Application.LoadLevel(nextLevelID);
		}
		
		debugGUI.text="World Balance at: "+worldBalance+"%";
	}
}
