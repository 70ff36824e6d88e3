/*
 * Drives an orbit camera that circles a target Transform, zooms with the scroll wheel, rotates
 * while a mouse button is held, and can pan its parent by dragging. LateUpdate does all the work
 * each frame, but only while a target is set and a WorldControl component reports camera control
 * on and camera flicker off. The camera's height then picks one of three bands: above 3, below -3,
 * or the band in between. Each band sets fog, the culling mask, and the noise and
 * colour-correction values, and moves the target up or down toward a limit taken from worldTop's
 * scale. The effect components are found by name and read through late-bound property calls, so
 * their property names must match at run time.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ControllerCamera : MonoBehaviour
{
	public bool draggingEnabled;

	public Transform target;

	public Collider theWorld;

	public Transform worldTop;

	public Light otherLight;

	public GameObject worldController;

	public GameObject bgFogCamera;

	public float targetHeight;

	public float distance;

	public float maxDistance;

	public float minDistance;

	public float xSpeed;

	public float ySpeed;

	public float zoomRate;

	public float rotationDampening;

	public GameObject vignette1;

	public GameObject vignette2;

	private bool isMovingCam;

	public bool isRotatingCam;

	/// <summary>
	/// Yaw in degrees, fed into Quaternion.Euler as the Y angle.
	/// </summary>
	private float x;

	/// <summary>
	/// Pitch in degrees, fed into Quaternion.Euler as the X angle.
	/// </summary>
	private float y;

	private object scriptGlow;

	private object scriptGrayscale;

	private object scriptNoise;

	private object scriptColorCorr;

	/// <summary>
	/// The WorldControl component, read and written only through RuntimeServices property calls by
	/// name.
	/// </summary>
	private object worldCtrl;

	public int tMoveScale;

	public float amount;

	/// <summary>
	/// Holds "above" or "below" to record which fixed effect preset was last applied. The middle
	/// band reads it to pick the direction of its gradual shift.
	/// </summary>
	public string lastDScope;

	private Color origBGColor;

	public float camAdjustSpeed;

	public object normalFog;

	public object spiritFog;

	public bool adjustCam;

	public float mouseSpeed;

	public AudioClip transferSound;

	/// <summary>
	/// Latch that lets the transfer sound play once per pass through the middle band. Applying
	/// either preset clears it.
	/// </summary>
	public bool sT;

	public ControllerCamera()
	{
		targetHeight = 0f;
		distance = 10f;
		maxDistance = 30f;
		minDistance = 5f;
		xSpeed = 300f;
		ySpeed = 170f;
		zoomRate = 0.01f;
		rotationDampening = 3f;
		isMovingCam = false;
		isRotatingCam = false;
		x = 0f;
		y = 0f;
		lastDScope = "above";
		sT = false;
	}

	public void Start()
	{
		Vector3 eulerAngles = base.transform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		// Limit for the target's vertical drift, from worldTop's world-space height plus a quarter
		// of it. For example, a lossyScale.y of 8 gives (int)10. The checked cast throws if the
		// result falls outside int range.
		tMoveScale = checked((int)(worldTop.lossyScale.y + worldTop.lossyScale.y / 4f));
		// Per-frame step for that drift, one fiftieth of worldTop's local Y scale. For example, 10
		// gives 0.2.
		camAdjustSpeed = worldTop.localScale.y / 10f / 5f;
		origBGColor = base.camera.backgroundColor;
		// Seeds yaw and pitch from the starting rotation, then adds whatever mouse delta is
		// present on the first frame.
		MouseRotate();
		isRotatingCam = false;
		// A mask of -1 renders every layer. This value leaves some layers out, and it is the mask
		// used above the surface.
		base.camera.cullingMask = -2561;
		worldCtrl = worldController.GetComponent("WorldControl");
		scriptGlow = base.GetComponent("GlowEffect");
		scriptGrayscale = base.GetComponent("GrayscaleEffect");
		scriptNoise = base.GetComponent("NoiseEffect");
		scriptColorCorr = base.GetComponent("ColorCorrectionEffect");
		normalFog = base.GetComponent("CameraRenderSettings2");
	}

	public void Update()
	{
		float y = base.transform.position.y;
	}

	public void LateUpdate()
	{
		if ((bool)target && RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "cameraCtrlEnabled")) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "enableCameraFlicker")))
		{
			object flickerEnabled = RuntimeServices.GetProperty(worldCtrl, "enableCameraFlicker");
			// The zoom step scales with the current distance, so zooming is proportional. For
			// example, scroll 0.1, deltaTime 0.02, zoomRate 0.01 and distance 10 give a change of
			// 0.0002.
			distance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(distance);
			distance = Mathf.Clamp(distance, minDistance, maxDistance);
			Quaternion rotation = Quaternion.Euler(y, x, 0f);
			// Places the camera distance units back along its view direction from the target,
			// raised by targetHeight.
			Vector3 position = target.position - (rotation * Vector3.forward * distance + new Vector3(0f, targetHeight * -1f, 0f));
			base.transform.rotation = rotation;
			base.transform.position = position;
			if ((Input.GetMouseButton(0) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings"))) || (Input.GetMouseButton(1) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings"))))
			{
				// One unit of Mouse X turns the camera by 300 × 0.02 = 6 degrees.
				x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				// Pitch follows mouse motion, clamped to 0.5 to 2. Playback starts above 0.01 and
				// stops below 0.001. If the X and Y deltas cancel out, the sum comes out near
				// zero.
				mouseSpeed = Mathf.Abs((Input.GetAxis("Mouse X") + Input.GetAxis("Mouse Y")) * 1);
				base.audio.pitch = Mathf.Clamp(mouseSpeed, 0.5f, 2f);
				if (!base.audio.isPlaying && mouseSpeed > 0.01f)
				{
					base.audio.Play();
				}
				if (mouseSpeed < 0.001f)
				{
					base.audio.Stop();
				}
				RuntimeServices.SetProperty(worldCtrl, "playerRotatingCam", true);
			}
			// Releasing either button ends both rotation and drag panning. This is the only place
			// isMovingCam is cleared.
			if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
			{
				isMovingCam = false;
				isRotatingCam = false;
				RuntimeServices.SetProperty(worldCtrl, "playerRotatingCam", false);
				base.audio.Stop();
			}
			if (draggingEnabled && Input.GetMouseButton(0))
			{
				MouseMoveCamTarget();
			}
			// Effect step size grows with the camera's distance from height 0. For example, a
			// camera at y = 2 gives 0.02 per frame.
			amount = Mathf.Abs(base.transform.position.y / 100f);
			if (base.transform.position.y > 3f)
			{
				// Once grain is at 0.1, the preset below keeps it there, so the preset is
				// reapplied every frame the camera stays above 3.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(scriptNoise, "grainIntensityMax"), 0.1f)))
				{
					RuntimeServices.SetProperty(scriptNoise, "grainIntensityMax", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptNoise, "grainIntensityMax"), amount));
					if (lastDScope == "below")
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
						y += 0.1f;
					}
					else
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
					}
					// The fixed above preset replaces the adjusted grain and ramp values from just
					// before, within the same frame.
					lastDScope = "above";
					RuntimeServices.SetProperty(scriptNoise, "grainIntensityMax", 0.1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", 0.03f * -1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", 0.03f * -1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", 0.03f * -1f);
					sT = false;
					RuntimeServices.SetProperty(worldCtrl, "cameraIsAbove", true);
				}
				RenderSettings.fogDensity = 0.007f;
				base.camera.cullingMask = -2561;
				// Raises the target by camAdjustSpeed each frame until it reaches tMoveScale.
				if (target.position.y < tMoveScale)
				{
					Vector3 raisedPosition = target.position;
					raisedPosition.y = target.position.y + camAdjustSpeed;
					target.position = raisedPosition;
				}
			}
			else if (base.transform.position.y < 3f)
			{
				base.camera.cullingMask = -1;
				RenderSettings.fogDensity = 0.002f;
				// The test is a strict greater-than, so after this branch sets grain to 0.1 it
				// does not run again. It runs next only once the middle band has pushed grain
				// above 0.1.
				if (base.transform.position.y < -3f && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(scriptNoise, "grainIntensityMax"), 0.1f)))
				{
					RuntimeServices.SetProperty(scriptNoise, "grainIntensityMax", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptNoise, "grainIntensityMax"), amount));
					if (lastDScope == "below")
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
					}
					else
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
					}
					lastDScope = "below";
					RuntimeServices.SetProperty(scriptNoise, "grainIntensityMax", 0.1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", 0.15f * -1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", 0.05f * -1f);
					RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", 0.05f * -1f);
					sT = false;
					RuntimeServices.SetProperty(worldCtrl, "cameraIsAbove", false);
				}
				else if (base.transform.position.y > -3f)
				{
					RuntimeServices.SetProperty(scriptNoise, "grainIntensityMax", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptNoise, "grainIntensityMax"), amount));
					if (!sT)
					{
						base.audio.PlayOneShot(transferSound);
						sT = true;
					}
					if (lastDScope == "below")
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
						// Nudges pitch up toward the side the camera came from and restores the
						// above mask. The else branch does the opposite.
						y += 0.1f;
						base.camera.cullingMask = -2561;
					}
					else
					{
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetR", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetR"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetG", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetG"), amount));
						RuntimeServices.SetProperty(scriptColorCorr, "rampOffsetB", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(scriptColorCorr, "rampOffsetB"), amount));
						y -= 0.1f;
						base.camera.cullingMask = -1;
					}
				}
				// Lowers the target each frame until it reaches -tMoveScale, the mirror of the
				// upward drift above 3.
				if (target.position.y > tMoveScale * -1f)
				{
					Vector3 loweredPosition = target.position;
					loweredPosition.y = target.position.y - camAdjustSpeed;
					target.position = loweredPosition;
				}
			}
			// Below -3, this swaps to a black background and enables the glow, grayscale and extra
			// light. Any other height restores the original background and disables them.
			if (base.transform.position.y < -3f)
			{
				if (!RuntimeServices.ToBool(flickerEnabled))
				{
					base.camera.backgroundColor = Color.black;
				}
				RuntimeServices.SetProperty(scriptGlow, "enabled", true);
				RuntimeServices.SetProperty(scriptGrayscale, "enabled", true);
				otherLight.enabled = true;
			}
			else
			{
				if (!RuntimeServices.ToBool(flickerEnabled))
				{
					base.camera.backgroundColor = origBGColor;
				}
				RuntimeServices.SetProperty(scriptGlow, "enabled", false);
				RuntimeServices.SetProperty(scriptGrayscale, "enabled", false);
				otherLight.enabled = false;
			}
		}
		else
		{
			// Silences the rotation sound whenever camera control is off, the target is missing,
			// or flicker is on.
			base.audio.Stop();
		}
	}

	public void OnTriggerStay(Collider other)
	{
		// Pushes the camera out by 0.1 on every physics step it stays inside a trigger. The
		// LateUpdate clamp keeps the result at or under maxDistance.
		distance += 0.1f;
	}

	public void MouseRotate()
	{
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
	}

	public void MouseMoveCamTarget()
	{
		RaycastHit hitInfo = default(RaycastHit);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Dragging starts only when the ray, cast 100 units from the mouse, first hits theWorld.
		// After that it continues until the button is released, wherever the mouse points.
		if (Physics.Raycast(ray, out hitInfo, 100f) && !isMovingCam && RuntimeServices.EqualityOperator(hitInfo.collider, theWorld))
		{
			Debug.DrawLine(ray.origin, hitInfo.point);
			isMovingCam = true;
		}
		if (isMovingCam)
		{
			Vector3 parentPosition;
			// Above height 5, Mouse X pans the parent along -X and Mouse Y along -Z. Below that,
			// the axes are swapped. Each axis unit moves the parent 0.5.
			if (base.transform.position.y > 5f)
			{
				parentPosition = base.transform.parent.position;
				parentPosition.x = base.transform.parent.position.x - Input.GetAxis("Mouse X") / 2f;
				base.transform.parent.position = parentPosition;
				parentPosition = base.transform.parent.position;
				parentPosition.z = base.transform.parent.position.z - Input.GetAxis("Mouse Y") / 2f;
				base.transform.parent.position = parentPosition;
			}
			else
			{
				parentPosition = base.transform.parent.position;
				parentPosition.z = base.transform.parent.position.z - Input.GetAxis("Mouse X") / 2f;
				base.transform.parent.position = parentPosition;
				parentPosition = base.transform.parent.position;
				parentPosition.x = base.transform.parent.position.x - Input.GetAxis("Mouse Y") / 2f;
				base.transform.parent.position = parentPosition;
			}
		}
	}

	public void Main()
	{
	}
}
