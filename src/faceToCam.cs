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
        UnityEngine.Vector3 cameraDirection = this.mainCam.transform.position - this.transform.position;
        this.transform.LookAt(this.transform.position + cameraDirection);
    }

    public void Main()
    {
    }
}
