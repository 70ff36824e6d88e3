/*
 * Implements a mouse-draggable handle that moves on a horizontal plane and docks onto the five
 * possibleDocking objects held by the world controller. Each FixedUpdate runs in one of two modes.
 * In return mode, set through returnToStart by SpawnerControl, it glides back to origPos.
 * Otherwise it picks a dock in range and reports isDockedTo to the world controller under its id.
 * Both paths set goToWhenIdle and moveSpeed, which moveDragger then consumes, and blink shows the
 * idle state. The mouse handlers set playerIsPullingStrings, keep the drag at one height, and
 * clear iHaveBeenDocked so docking is re-evaluated.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StringTargetDragger : MonoBehaviour
{
	public int id;

	public GameObject mySpawner;

	private object mySpawnerCtrl;

	public GameObject lineHelpers;

	public float maximumDistance;

	public float minDistRange;

	private bool returnToOriginalPos;

	private GameObject possibleDocking1;

	private GameObject possibleDocking2;

	private GameObject possibleDocking3;

	private GameObject possibleDocking4;

	private GameObject possibleDocking5;

	public GameObject isDockedTo;

	public Vector3 goToWhenIdle;

	private GameObject worldController;

	public float blinkSpeed;

	public GameObject targetIntersectCollider;

	private Vector3 planeNormal;

	private float currentProjectedOnPlaneNormal;

	private float cameraProjectedOnPlaneNormal;

	private float wantedDistanceFromCamera;

	private float pOnPlaneNormal;

	private float rememberedYPos;

	private float distToTarget;

	private float distToSpawner;

	private float distToOrigPos;

	public float distToDocking1;

	public float distToDocking2;

	public float distToDocking3;

	public float distToDocking4;

	public float distToDocking5;

	public Vector3 origPos;

	private Vector3 moveDirection;

	private object worldCtrl;

	private float moveSpeed;

	private float oMaxOrbit;

	private float oMinOrbit;

	private bool switcher;

	private float timer;

	public bool iHaveBeenDocked;

	public bool returnToStart;

	public float mouseSpeed;

	public AudioClip soundPickup;

	public AudioClip soundDrop;

	public AudioClip soundConnect;

	public AudioClip soundDisconnect;

	private bool sT;

	private bool sT2;

	public StringTargetDragger()
	{
		maximumDistance = 15;
		minDistRange = 2.7f;
		returnToOriginalPos = false;
		blinkSpeed = 2f;
		planeNormal = new Vector3(0, 1, 0);
		moveSpeed = 0.5f;
		timer = 0f;
		iHaveBeenDocked = false;
		returnToStart = false;
		sT = false;
		sT2 = false;
	}

	public void Start()
	{
		// The home position is 3.5 units below the parent object. Both the return mode and the
		// no-dock fallback aim here.
		origPos = new Vector3(transform.parent.position.x, transform.parent.position.y + 3.5f * -1, transform.parent.position.z);
		worldController = GameObject.Find("World Control");
		worldCtrl = worldController.GetComponent("WorldControl");
		possibleDocking1 = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking1"), typeof(GameObject)));
		possibleDocking2 = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking2"), typeof(GameObject)));
		possibleDocking3 = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking3"), typeof(GameObject)));
		possibleDocking4 = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking4"), typeof(GameObject)));
		possibleDocking5 = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking5"), typeof(GameObject)));
		mySpawnerCtrl = mySpawner.GetComponent("SpawnerDefinitions");
		// Replaces the default of 15 with the spawner's maxLength plus 3. Docking is allowed only
		// while the dragger is closer than this to origPos.
		maximumDistance = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(mySpawnerCtrl, "maxLength"), 3));
	}

	public void FixedUpdate()
	{
		if (id == 0)
		{
			// With id 0 the dragger only prints this warning each step and does no movement,
			// docking or reporting.
			UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition("ALERT! ID NOT SET IN: ", name));
		}
		else
		{
			distToOrigPos = Vector3.Distance(origPos, transform.position);
			// This is measured before goToWhenIdle is updated below, so moveDragger decides
			// whether to move using the previous step's target.
			distToTarget = Vector3.Distance(goToWhenIdle, transform.position);
			float maxOrbit;
			float minOrbit;
			// Return mode acts only once the world reports ready. It clears the dock and lasts
			// until the dragger is within 0.1 of origPos, then switches itself off.
			if (returnToStart && RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldReady")))
			{
				if (distToOrigPos > 0.1f)
				{
					// Speed scales with distance, so motion slows on approach: 12 units away gives
					// 2 units per second, and 0.6 away gives 0.1.
					moveSpeed = distToOrigPos / 6;
					goToWhenIdle = origPos;
					isDockedTo = null;
					iHaveBeenDocked = false;
					maxOrbit = oMaxOrbit;
					minOrbit = oMinOrbit;
				}
				else
				{
					returnToStart = false;
				}
				blink();
				moveDragger();
			}
			else
			{
				// Dock distances are refreshed only while undocked. After docking they stay frozen
				// at their last value, so the branch below keeps matching the same dock.
				if (possibleDocking1 != null && !iHaveBeenDocked)
				{
					distToDocking1 = Vector3.Distance(transform.position, possibleDocking1.transform.position);
				}
				if (possibleDocking2 != null && !iHaveBeenDocked)
				{
					distToDocking2 = Vector3.Distance(transform.position, possibleDocking2.transform.position);
				}
				if (possibleDocking3 != null && !iHaveBeenDocked)
				{
					distToDocking3 = Vector3.Distance(transform.position, possibleDocking3.transform.position);
				}
				if (possibleDocking4 != null && !iHaveBeenDocked)
				{
					distToDocking4 = Vector3.Distance(transform.position, possibleDocking4.transform.position);
				}
				if (possibleDocking5 != null && !iHaveBeenDocked)
				{
					distToDocking5 = Vector3.Distance(transform.position, possibleDocking5.transform.position);
				}
				// Docks are tried in order 1 to 5, and the first within minDistRange wins. The
				// dragger must also be within maximumDistance of origPos, and a dock whose name
				// equals this dragger's parent is skipped.
				if (possibleDocking1 != null && distToDocking1 < minDistRange && distToOrigPos < maximumDistance && possibleDocking1.name != transform.parent.name)
				{
					if (!iHaveBeenDocked)
					{
						goToWhenIdle = possibleDocking1.transform.position;
					}
					else
					{
						// Once docked, the target drops 5 units below the dock point. isDockedTo
						// stays set because the frozen distance still reads under 0.1.
						goToWhenIdle = new Vector3(possibleDocking1.transform.position.x, possibleDocking1.transform.position.y - 5, possibleDocking1.transform.position.z);
					}
					moveSpeed = 1f;
					if (distToDocking1 < 0.1f)
					{
						isDockedTo = possibleDocking1;
					}
					else if (!iHaveBeenDocked)
					{
						isDockedTo = null;
					}
				}
				else if (possibleDocking2 != null && distToDocking2 < minDistRange && distToOrigPos < maximumDistance && possibleDocking2.name != transform.parent.name)
				{
					if (!iHaveBeenDocked)
					{
						goToWhenIdle = possibleDocking2.transform.position;
					}
					else
					{
						goToWhenIdle = new Vector3(possibleDocking2.transform.position.x, possibleDocking2.transform.position.y - 5, possibleDocking2.transform.position.z);
					}
					moveSpeed = 1f;
					if (distToDocking2 < 0.1f)
					{
						isDockedTo = possibleDocking2;
					}
					else if (!iHaveBeenDocked)
					{
						isDockedTo = null;
					}
				}
				else if (possibleDocking3 != null && distToDocking3 < minDistRange && distToOrigPos < maximumDistance && possibleDocking3.name != transform.parent.name)
				{
					if (!iHaveBeenDocked)
					{
						goToWhenIdle = possibleDocking3.transform.position;
					}
					else
					{
						goToWhenIdle = new Vector3(possibleDocking3.transform.position.x, possibleDocking3.transform.position.y - 5, possibleDocking3.transform.position.z);
					}
					moveSpeed = 1f;
					if (distToDocking3 < 0.1f)
					{
						isDockedTo = possibleDocking3;
					}
					else if (!iHaveBeenDocked)
					{
						isDockedTo = null;
					}
				}
				else if (possibleDocking4 != null && distToDocking4 < minDistRange && distToOrigPos < maximumDistance && possibleDocking4.name != transform.parent.name)
				{
					if (!iHaveBeenDocked)
					{
						goToWhenIdle = possibleDocking4.transform.position;
					}
					else
					{
						goToWhenIdle = new Vector3(possibleDocking4.transform.position.x, possibleDocking4.transform.position.y - 5, possibleDocking4.transform.position.z);
					}
					moveSpeed = 1f;
					if (distToDocking4 < 0.1f)
					{
						isDockedTo = possibleDocking4;
					}
					else if (!iHaveBeenDocked)
					{
						isDockedTo = null;
					}
				}
				else if (possibleDocking5 != null && distToDocking5 < minDistRange && distToOrigPos < maximumDistance && possibleDocking5.name != transform.parent.name)
				{
					if (!iHaveBeenDocked)
					{
						goToWhenIdle = possibleDocking5.transform.position;
					}
					else
					{
						goToWhenIdle = new Vector3(possibleDocking5.transform.position.x, possibleDocking5.transform.position.y - 5, possibleDocking5.transform.position.z);
					}
					moveSpeed = 1f;
					if (distToDocking5 < 0.1f)
					{
						isDockedTo = possibleDocking5;
					}
					else if (!iHaveBeenDocked)
					{
						isDockedTo = null;
					}
				}
				else if (distToOrigPos > 0.1f && !iHaveBeenDocked)
				{
					moveSpeed = distToOrigPos / 6;
					goToWhenIdle = origPos;
					isDockedTo = null;
					maxOrbit = oMaxOrbit;
					minOrbit = oMinOrbit;
				}
				// This is written every step, null included, so the slot for this id follows
				// isDockedTo.
				if (id == 1)
				{
					RuntimeServices.SetProperty(worldCtrl, "dragger1ConnectedTo", isDockedTo);
				}
				else if (id == 2)
				{
					RuntimeServices.SetProperty(worldCtrl, "dragger2ConnectedTo", isDockedTo);
				}
				else if (id == 3)
				{
					RuntimeServices.SetProperty(worldCtrl, "dragger3ConnectedTo", isDockedTo);
				}
				else if (id == 4)
				{
					RuntimeServices.SetProperty(worldCtrl, "dragger4ConnectedTo", isDockedTo);
				}
				else if (id == 5)
				{
					RuntimeServices.SetProperty(worldCtrl, "dragger5ConnectedTo", isDockedTo);
				}
				if (isDockedTo != null)
				{
					iHaveBeenDocked = true;
					// sT2 remembers the last reported state, so the connect and disconnect sounds
					// play once per change rather than every step.
					if (!sT2)
					{
						audio.PlayOneShot(soundConnect);
						sT2 = true;
					}
				}
				else if (sT2)
				{
					audio.PlayOneShot(soundDisconnect);
					sT2 = false;
				}
				moveDragger();
				blink();
			}
		}
	}

	public void moveDragger()
	{
		// Movement stops within 0.1 of the target, the same tolerance used for docking and for
		// reaching home.
		if (distToTarget > 0.1f)
		{
			moveDirection = new Vector3(0f, 0f, 0f);
			// Subtracting the target and negating gives a unit vector toward goToWhenIdle.
			// TransformDirection and the local-space Translate each apply the dragger's rotation,
			// which leaves the direction unchanged while the dragger is unrotated.
			moveDirection = transform.position - goToWhenIdle;
			moveDirection = Vector3.Normalize(moveDirection);
			moveDirection *= -1;
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= moveSpeed;
			transform.Translate(moveDirection * Time.deltaTime);
		}
	}

	public void blink()
	{
		// Blinking runs only while the player is not pulling strings and this dragger is undocked;
		// otherwise the colour is plain white.
		if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings")) && !iHaveBeenDocked)
		{
			if (!switcher)
			{
				// The timer ping-pongs between 0 and 1: switcher flips to counting down at 1 and
				// back up at 0. With blinkSpeed 2, a full dark-and-back cycle takes about one
				// second.
				timer += Time.deltaTime * blinkSpeed;
			}
			else
			{
				timer -= Time.deltaTime * blinkSpeed;
			}
			if (!(timer < 1))
			{
				switcher = true;
			}
			if (!(timer > 0))
			{
				switcher = false;
			}
			// Color.Lerp clamps timer, so small overshoots past 0 or 1 still give pure white or
			// pure black.
			renderer.material.color = Color.Lerp(Color.white, Color.black, timer);
		}
		else
		{
			renderer.material.color = Color.white;
		}
	}

	public void OnMouseDown()
	{
		// OnMouseDrag restores this height on every drag event.
		rememberedYPos = transform.position.y;
		RuntimeServices.SetProperty(worldCtrl, "playerIsPullingStrings", true);
		returnToStart = false;
		lineHelpers.SetActiveRecursively(true);
		// The sT flag pairs this pickup sound with the drop sound in OnMouseUp, so each plays once
		// per press.
		if (!sT)
		{
			audio.PlayOneShot(soundPickup);
			sT = true;
		}
	}

	public void OnMouseUp()
	{
		RuntimeServices.SetProperty(worldCtrl, "playerIsPullingStrings", false);
		lineHelpers.SetActiveRecursively(false);
		if (sT)
		{
			audio.PlayOneShot(soundDrop);
			sT = false;
		}
	}

	public void OnMouseDrag()
	{
		Camera camera = FindCamera();
		// This is the point on the near clip plane under the cursor, made relative to the camera
		// so that it acts as a ray direction.
		Vector3 worldPosition = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
		worldPosition -= camera.transform.position;
		currentProjectedOnPlaneNormal = Vector3.Dot(planeNormal, transform.position);
		cameraProjectedOnPlaneNormal = Vector3.Dot(planeNormal, camera.transform.position);
		wantedDistanceFromCamera = cameraProjectedOnPlaneNormal - currentProjectedOnPlaneNormal;
		pOnPlaneNormal = Vector3.Dot(planeNormal, worldPosition);
		// Scales the ray so its drop in height equals the camera's height above the dragger,
		// landing on the horizontal plane through the dragger. Example: camera at y 10, dragger at
		// y 0 and a ray with y -0.3 give a factor of about 33.3, taking the ray to -10, which is
		// world y 0.
		worldPosition *= wantedDistanceFromCamera / (pOnPlaneNormal * -1);
		worldPosition += camera.transform.position;
		transform.position = worldPosition;
		Vector3 position = transform.position;
		// Forces the height back to the value recorded on mouse down, so the dragger cannot drift
		// vertically.
		position.y = rememberedYPos;
		transform.position = position;
		// Dragging undocks the handle, so FixedUpdate measures dock distances again and can pick a
		// new dock or send it home.
		iHaveBeenDocked = false;
	}

	public Camera FindCamera()
	{
		// Prefers a Camera on this object and falls back to Camera.main.
		if ((bool)camera)
		{
			return camera;
		}
		else
		{
			return Camera.main;
		}
	}

	public void Main()
	{
	}
}
