/*
 * Drags this object with the mouse across a plane that passes through its current position, with
 * planeNormal as the plane's normal. OnMouseDown records the object's height and draws a debug
 * line to whatever the mouse ray hits. OnMouseDrag then casts a ray from the camera through the
 * cursor each frame, meets it with that plane, moves the object there and puts the recorded height
 * back. FindCamera supplies the camera: an attached one when present, otherwise the main camera.
 */
using System;
[Serializable]
public class DragThis222 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 planeNormal = new UnityEngine.Vector3(0, 1, 0);

	public float currentProjectedOnPlaneNormal;

	public float cameraProjectedOnPlaneNormal;

	public float wantedDistanceFromCamera;

	public float pOnPlaneNormal;

	public UnityEngine.RaycastHit hit;

	private float rememberedYPos;

	public void OnMouseDown()
	{
		this.rememberedYPos = this.transform.position.y;
		UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
		if (UnityEngine.Physics.Raycast(ray, out this.hit, 100))
		{
			UnityEngine.Debug.DrawLine(ray.origin, this.hit.point);
		}
	}

	public void OnMouseDrag()
	{
		UnityEngine.Camera camera = this.FindCamera();
		UnityEngine.Vector3 worldPosition = camera.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, camera.nearClipPlane));
		// Subtracting the camera position turns the near-plane point into the ray direction from
		// the camera through the cursor.
		worldPosition -= camera.transform.position;
		this.currentProjectedOnPlaneNormal = UnityEngine.Vector3.Dot(this.planeNormal, this.transform.position);
		this.cameraProjectedOnPlaneNormal = UnityEngine.Vector3.Dot(this.planeNormal, camera.transform.position);
		this.wantedDistanceFromCamera = (this.cameraProjectedOnPlaneNormal - this.currentProjectedOnPlaneNormal);
		this.pOnPlaneNormal = UnityEngine.Vector3.Dot(this.planeNormal, worldPosition);
		UnityEngine.MonoBehaviour.print("p1 = " + worldPosition);
		// The direction is scaled so that its part along the normal equals the camera's distance
		// to the object's plane, which puts the point on that plane. With the camera at y 10, the
		// object at y 0 and the direction's y at -0.5, the factor is 10 / 0.5 = 20, giving y -10
		// before the camera position is added back.
		worldPosition *= (this.wantedDistanceFromCamera / (this.pOnPlaneNormal * -1));
		UnityEngine.MonoBehaviour.print("p2 = " + worldPosition);
		worldPosition += camera.transform.position;
		
		UnityEngine.MonoBehaviour.print("p3 = " + worldPosition);
		UnityEngine.MonoBehaviour.print("p4 = " + worldPosition);
		this.transform.position = worldPosition;
		// The height from mouse down is written back, so the object keeps it even when planeNormal
		// is not vertical.
		UnityEngine.Vector3 position = this.transform.position;
		position.y = this.rememberedYPos;
		this.transform.position = position;
	}

	public UnityEngine.Camera FindCamera()
	{
		if (this.camera != null)
		{
			return this.camera;
		}
		else
		{
			return UnityEngine.Camera.main;
		}
	}

	public void Main()
	{
	}
}
