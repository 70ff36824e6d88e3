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
        UnityEngine.Vector3 direction = ((UnityEngine.Vector3) (this.stringColliderTarget.transform.position - this.stringColliderSource.transform.position));
        // Adding half of the source-to-target vector to the source gives the midpoint.
        UnityEngine.Vector3 middlePos = ((UnityEngine.Vector3) (this.stringColliderSource.transform.position + 0.500000f*direction));
        {
            // The three blocks set x, y and z one at a time, ending with the position equal to
            // middlePos.
            float value = middlePos.x;
            UnityEngine.Vector3 pos = ((UnityEngine.Component) (this)).transform.position;
            pos.x = value;
            ((UnityEngine.Component) (this)).transform.position = ((UnityEngine.Vector3) (pos));
        }
        {
            float value = middlePos.y;
            UnityEngine.Vector3 pos = ((UnityEngine.Component) (this)).transform.position;
            pos.y = value;
            ((UnityEngine.Component) (this)).transform.position = ((UnityEngine.Vector3) (pos));
        }
        {
            float value = middlePos.z;
            UnityEngine.Vector3 pos = ((UnityEngine.Component) (this)).transform.position;
            pos.z = value;
            ((UnityEngine.Component) (this)).transform.position = ((UnityEngine.Vector3) (pos));
        }
        {
            // Distance is divided by 12; for example points 24 units apart give a z scale of 2.
            float value = distance/12;
            UnityEngine.Vector3 pos = ((UnityEngine.Component) (this)).transform.localScale;
            pos.z = value;
            ((UnityEngine.Component) (this)).transform.localScale = ((UnityEngine.Vector3) (pos));
        }
        // Passing the camera direction as the up hint rolls the marker around its forward axis so
        // its local up leans toward the camera.
        UnityEngine.Vector3 cameraDirection = ((UnityEngine.Vector3) (((UnityEngine.Component) (this.mainCam)).transform.position - ((UnityEngine.Component) (this)).transform.position));
        ((UnityEngine.Component) (this)).transform.LookAt(this.stringColliderTarget.transform.position, cameraDirection);
    }

    public void Main()
    {
    }
}
