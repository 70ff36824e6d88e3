/*
 * Drives a simpler orbit camera: each LateUpdate zooms by scroll wheel, places the camera behind
 * the target, and rotates it while either mouse button is held. Mouse speed also sets the pitch of
 * a looping sound. It has no world-control gating, no height bands and no effect changes, and it
 * does not check whether target is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ControllerCamera_tutorial : MonoBehaviour
{
	public bool draggingEnabled;

	public Transform target;

	public GameObject bgFogCamera;

	public float targetHeight;

	public float distance;

	/// <summary>
	/// Held as ints, so they are converted to float when passed to Mathf.Clamp for the zoom range.
	/// </summary>
	public int maxDistance;

	public int minDistance;

	public float xSpeed;

	public float ySpeed;

	public float zoomRate;

	public float rotationDampening;

	public GameObject vignette1;

	public GameObject vignette2;

	private bool isMovingCam;

	public bool isRotatingCam;

	private float x;

	private float y;

	private int tMoveScale;

	public float amount;

	public string lastDScope;

	private Color origBGColor;

	public float camAdjustSpeed;

	public object normalFog;

	public object spiritFog;

	public bool adjustCam;

	public float mouseSpeed;

	public AudioClip transferSound;

	public bool sT;

	public ControllerCamera_tutorial()
	{
		targetHeight = 0f;
		distance = 10f;
		maxDistance = 30;
		minDistance = 5;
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
		MouseRotate();
		isRotatingCam = false;
	}

	public void Update()
	{
		float y = base.transform.position.y;
	}

	public void LateUpdate()
	{
		// Zoom is proportional to the current distance and clamped to 5 to 30 with the default
		// settings.
		distance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(distance);
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
		Quaternion rotation = Quaternion.Euler(y, x, 0f);
		// Places the camera distance units back along its view direction from the target, raised
		// by targetHeight.
		Vector3 position = target.position - (rotation * Vector3.forward * distance + new Vector3(0f, targetHeight * -1f, 0f));
		base.transform.rotation = rotation;
		base.transform.position = position;
		if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			// The sum of both mouse axes sets the sound pitch, clamped to 0.5 to 2. Playback
			// starts above 0.01 and stops below 0.001.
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
		}
		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
			isMovingCam = false;
			isRotatingCam = false;
			base.audio.Stop();
		}
	}

	public void OnTriggerStay(Collider other)
	{
		// Each physics step inside a trigger pushes the camera out by 0.1, up to maxDistance.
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
		// Unlike the main camera, any collider within 100 units under the mouse starts a drag.
		if (Physics.Raycast(ray, out hitInfo, 100f) && !isMovingCam)
		{
			Debug.DrawLine(ray.origin, hitInfo.point);
			isMovingCam = true;
		}
		if (isMovingCam)
		{
			Vector3 parentPosition;
			// Above height 5, mouse X and Y pan the parent along -X and -Z. Lower down, the axes
			// are swapped. Each axis unit moves the parent 0.5.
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
