/*
 * Carries objects. While Fire1 is held, a collider stays in this trigger and the camera named Main
 * Camera has culling mask -2561, the collider is parented to this object at local position (0,
 * -100, 100). Releasing Fire1 unparents it.
 */
using System;
using UnityEngine;
[Serializable]
public class PickupScript : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject mCamera;

	public PickupScript()
	{
	}

	public void Start()
	{
		this.mCamera = UnityEngine.GameObject.Find("Main Camera");
	}

	public void OnTriggerStay(UnityEngine.Collider hit)
	{
		if (UnityEngine.Input.GetButton("Fire1"))
		{
			if (this.mCamera.camera.cullingMask == -2561)
			{
				hit.transform.parent = this.transform;
				hit.transform.localPosition = new UnityEngine.Vector3(0, -100, 100);
			}
		}
		if (!UnityEngine.Input.GetButton("Fire1") && (hit.transform.parent == this.transform))
		{
			hit.transform.parent = null;
		}
	}

	public void Main()
	{
	}
}
