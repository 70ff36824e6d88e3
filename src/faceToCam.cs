/*
 * Re-aims this object every frame using the main camera found once at Start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class faceToCam : UnityEngine.MonoBehaviour
{
    private UnityEngine.Camera mainCam;
    private object worldController;
    private object worldCtrl;
    public faceToCam()
    {
    }

    public void Start()
    { 
		this.mainCam = UnityEngine.Camera.main; 
	}

    public void Update()
    {
        // Looks along the direction toward the camera.
        UnityEngine.Vector3 cameraDirection = ((UnityEngine.Vector3) (((UnityEngine.Component) (this.mainCam)).transform.position - ((UnityEngine.Component) (this)).transform.position));
        ((UnityEngine.Component) (this)).transform.LookAt(((UnityEngine.Component) (this)).transform.position + cameraDirection);
    }

    public void Main()
    {
    }
}
