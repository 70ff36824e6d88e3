/*
 * Keeps a stretched marker between two objects. Each physics step it moves to the midpoint of
 * stringColliderSource and stringColliderTarget, sets its z scale from their distance, and aims at
 * the target with its up axis hinted toward the main camera. Both objects must be assigned, and a
 * camera tagged as main must exist at Start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class draggerTargetsHelper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject stringColliderSource;
    public UnityEngine.GameObject stringColliderTarget;
    private UnityEngine.Camera mainCam;
    private object worldController;
    private object worldCtrl;
    public draggerTargetsHelper()
    {
    }

    public void Start()
    {
        this.worldController = UnityEngine.GameObject.Find("World Control");
        this.worldCtrl = UnityScript.Lang.UnityRuntimeServices.Invoke(this.worldController, "GetComponent", new object[] {
                    "WorldControl"}, typeof(UnityEngine.MonoBehaviour));
        this.mainCam = UnityEngine.Camera.main;
    }

    public void FixedUpdate()
    {
        float distance = UnityEngine.Vector3.Distance(this.stringColliderSource.transform.position, this.stringColliderTarget.transform.position);
        UnityEngine.Vector3 direction = this.stringColliderTarget.transform.position - this.stringColliderSource.transform.position;
        // Adding half of the source-to-target vector to the source gives the midpoint.
        UnityEngine.Vector3 middlePos = this.stringColliderSource.transform.position + 0.500000f*direction;
        {
            // The three blocks set x, y and z one at a time, ending with the position equal to
            // middlePos.
            UnityEngine.Vector3 pos = this.transform.position;
            pos.x = middlePos.x;
            this.transform.position = pos;
        }
        {
            UnityEngine.Vector3 pos = this.transform.position;
            pos.y = middlePos.y;
            this.transform.position = pos;
        }
        {
            UnityEngine.Vector3 pos = this.transform.position;
            pos.z = middlePos.z;
            this.transform.position = pos;
        }
        {
            // Distance is divided by 12; for example points 24 units apart give a z scale of 2.
            UnityEngine.Vector3 scale = this.transform.localScale;
            scale.z = distance/12;
            this.transform.localScale = scale;
        }
        // Passing the camera direction as the up hint rolls the marker around its forward axis so
        // its local up leans toward the camera.
        UnityEngine.Vector3 cameraDirection = this.mainCam.transform.position - this.transform.position;
        this.transform.LookAt(this.stringColliderTarget.transform.position, cameraDirection);
    }

    public void Main()
    {
    }
}
