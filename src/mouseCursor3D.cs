/*
 * Draws a 3D mouse cursor as a textured object whose parent sits just in front of the camera on
 * the mouse ray, and hides the system cursor. Each frame Update picks a target texture, from the
 * mouse buttons in simple mode or otherwise from WorldControl's camera flags and a physics
 * raycast, and changeCursor reaches that texture through a timed run of transition frames. Objects
 * carrying cursorInfoText have their text typed out letter by letter by the TypeText coroutine,
 * with sound. Update and TypeText share hitText, infoText and the index q, where -1 means typing
 * has not started.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mouseCursor3D : MonoBehaviour
{
	public bool		simpleMode;

	public Transform	lookAtTarget;

	public GameObject	infoTextObj;
	public TextMesh		infoText;
	public GameObject	infoTextBG;
	
	public Texture		cursorNormal;
	public Texture		cursorRotating;
	public Texture		cursorInfo;
	public Texture		cursorDragging;
	
	public Texture		curTransitionAnim01;
	public Texture		curTransitionAnim02;
	public Texture		curTransitionAnim03;
	public Texture		curTransitionAnim04;
	public Texture		curTransitionAnim05;
	public Texture		curTransitionAnim06;

	public float 		animationRate = 0.2f;
	float 				nextAnim;	

	public int 			animState;
	public bool 		cursorChanged;

	private Vector3 	lastPosition;	
	
	public int 			normalAlpha = 1;
	public float 		fadeTo = 0.5f;
	public float 		fadeRate = 0.05f;
	bool 				cursorIsFading = true;
	private float 		fadeValue;

	private GameObject		worldController;
	private WorldControl	worldCtrl;
	
	public string		hitText;
	public float		letterPause = 0.2f;
	public AudioClip	sound;
	public int			q = -1;
	
	public void Start()
		{
		if(!simpleMode)
			{
			// Only the non-simple mode uses WorldControl, so a scene without an object named
			// "World Control" can run only in simple mode.
			worldController = GameObject.Find("World Control");
			worldCtrl = worldController.GetComponent<WorldControl>();
			infoText = infoTextObj.GetComponent<TextMesh>();
			}

		Screen.showCursor = false;
		fadeValue = normalAlpha;
		// Hide mouse cursor and get its start pos		
		
		lastPosition = Input.mousePosition;
		}
	
		
	public void Update() {

	// --------------------------
	// MOUSE CURSOR ANIMATION

		Vector3 mPos = Input.mousePosition;	// grab current position
		
		if(mPos != lastPosition)
			{
			lastPosition = mPos;
			// Passes the position as fractions of the screen size; for example, x = 960 on a
			// 1920-pixel-wide screen gives 0.5.
			MoveMouse(mPos.x/Screen.width, mPos.y/Screen.height);
			}
			
	
		if(simpleMode)
			{
			if (Input.GetMouseButton (0) || Input.GetMouseButton (1))
				{
				changeCursor(cursorRotating);
				q = -1;
				}
			else
				{
				changeCursor(cursorNormal);
				q = -1;
				}
			}
		else
			{
			
			// Check for collisions withs enough to do more complex behaviour

			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);	
			
			
			if(worldCtrl.playerRotatingCam)
				{
				changeCursor(cursorRotating);
				worldCtrl.cursorState = "ROT";
				infoText.text = string.Empty;
				hitText = string.Empty;
				audio.Stop();
				q = -1;
				infoTextBG.transform.localScale = new Vector3(0.001f,0.001f,0.001f);
				}
			else if (Physics.Raycast (ray, out hit)) 
				{
				// Any collider whose name contains "dragger", in any letter case, gets the drag
				// cursor instead of info text.
				if(hit.collider.name.IndexOf("dragger", System.StringComparison.CurrentCultureIgnoreCase) >= 0)
					{
					changeCursor(cursorDragging);
					worldCtrl.cursorState = "DRG";
					}
				else
					{
					string newText = string.Empty;
					if(hit.transform.GetComponent<cursorInfoText>() != null) {newText = hit.transform.GetComponent<cursorInfoText>().infoText;}
					if(newText != hitText)	// another object's text: clear the old one and type the new one from its start
						{
						hitText = newText;
						infoText.text = string.Empty;
						// Resetting q to -1 lets the next check start a new typing coroutine from
						// the first letter.
						q = -1;
						}
					if(hitText != string.Empty && worldCtrl.cameraIsAbove)	// if we cannot find the cursorInfo script then the do nothing because the text is empty
						{
						// StartCoroutine runs TypeText up to its first yield, which already raises
						// q to 0, so later frames do not start a second coroutine for the same
						// text.
						if(q == -1) {StartCoroutine(TypeText());}		// one typing coroutine per text
						changeCursor(cursorInfo);
						worldCtrl.cursorState = "INF";
						// A scale of 700 by 340 shows the text background, and 0.001 on each axis
						// shrinks it out of sight.
						Vector3 bgScale = infoTextBG.transform.localScale;
						bgScale.x = 700;
						infoTextBG.transform.localScale = bgScale;
						bgScale = infoTextBG.transform.localScale;
						bgScale.y = 340;
						infoTextBG.transform.localScale = bgScale;
						}
					}
				}

			else
				{
				infoText.text = string.Empty;
				
				hitText = string.Empty;
				audio.Stop();
				q = -1;
	
				changeCursor(cursorNormal);
				worldCtrl.cursorState = "GO";
				
				infoTextBG.transform.localScale = new Vector3(0.001f,0.001f,0.001f);
				Screen.showCursor = false;
				}

			if(cursorIsFading)
				{
				// Lowers the fade value by fadeRate per second and holds it at fadeTo. From 1 at
				// 0.05 per second, it reaches 0.5 after about 10 seconds.
				fadeValue -= fadeRate * Time.deltaTime;

					if(fadeValue < fadeTo)
						{
						fadeValue = fadeTo;	// reset
						cursorIsFading = false;
						}
					}
			}
	
// --------------------------	
		
		}


	public void changeCursor(Texture c)
		{
		// During a transition the material shows a transition frame, so it differs from c and
		// cursorChanged stays false until state 9 puts c on the material.
		if(c != renderer.material.mainTexture)	// if we are changing the texture then wait for animation to compltet first
			{
			cursorChanged = false;
			}
			
		if (!cursorChanged)
			{

				// Using Time.time which is the cheapest way to accomplish this result.
				if (Time.time > nextAnim)
					{
					// States go up by at most one per animationRate seconds. At 0.2 s, state 9
					// comes about 1.6 s after the first step.
					nextAnim = Time.time + animationRate;
					// Increment to next animation frame
					animState++;
					}
			}
				
		if (animState == 1)
				{
				renderer.material.mainTexture = curTransitionAnim02;
				}
		
		else if (animState == 3)
				{
				renderer.material.mainTexture = curTransitionAnim03;
				}

		else if (animState == 4)
				{
				renderer.material.mainTexture = curTransitionAnim04;
				}

		else if (animState == 5)
				{
				renderer.material.mainTexture = curTransitionAnim05;
				}		

		else if (animState == 6)
				{
				renderer.material.mainTexture = curTransitionAnim04;
				}
				
		else if (animState == 7)
				{
				renderer.material.mainTexture = curTransitionAnim03;
				}
								
		else if (animState == 8)
				{
				renderer.material.mainTexture = curTransitionAnim02;
				}

		// Reset the animation and play the target animation
		else if (animState == 9)
				{
				renderer.material.mainTexture = c;
				animState = 0;
				cursorChanged = true;
				}
		}

	public IEnumerator TypeText () 
		{   
		// q is raised before it is read, so a run that starts at -1 types from index 0. The loop
		// stops once q reaches the last index.
		for (; q < hitText.Length -1; )
			{
			q += 1;
			infoText.text += hitText[q];
			if(!audio.isPlaying){audio.Play();}
			yield return new WaitForSeconds(letterPause);
			}
			
		audio.Stop();
		yield return null;
		}


	public void LateUpdate()
		{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);	// this doesn't work in Update() so has to be in LateUpdate()!!??
		Debug.DrawRay(ray.origin,ray.direction * 0.1f, Color.yellow);
		// Places the cursor's parent 0.1 units along the mouse ray from the camera, then turns it
		// to face lookAtTarget.
		transform.parent.position = ray.origin + (ray.direction * 0.1f);
		
		transform.parent.LookAt(lookAtTarget);
		}

	// ---
	
	public void MoveMouse(float mousePosX, float mousePosY)
		{
		// Any mouse movement restarts the fade toward fadeTo.
		cursorIsFading = true;	// fade in
		}

// -------------------------------------------------------

}
