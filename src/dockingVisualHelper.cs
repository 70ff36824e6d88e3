/*
 * Widens a docking marker in x and z to show how many strings are attached to it. Start caches the
 * WorldControl component on the World Control object, the marker's original scale and its parent's
 * name. Each FixedUpdate reads WorldControl's members by name, finds the first of dragger1 to
 * dragger5 whose connected object carries that parent name, takes the matching spawner's string
 * count and rescales from it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class dockingVisualHelper : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The original x scale serves as the per-string unit for both x and z.
    /// </summary>
    public float rescaleFactor;
    public Vector3 origSize;
    public string daName;
    private int connectedStrings;
    private UnityEngine.GameObject worldController;
    /// <summary>
    /// Typed as object, so each WorldControl member below is looked up by its name string while
    /// running.
    /// </summary>
    private object worldCtrl;
    public dockingVisualHelper()
    {
    }

    public void Start()
    {
        this.worldController = UnityEngine.GameObject.Find("World Control");
        this.worldCtrl = this.worldController.GetComponent("WorldControl");
        this.rescaleFactor = this.transform.localScale.x;
        this.origSize = this.transform.localScale;
        // Matching is by this name, so two markers whose parents share a name both react to the
        // same dragger.
        this.daName = this.transform.parent.name;
    }

    public void FixedUpdate()
    {
        // Draggers are tested in order 1 to 5 and the first match wins; the null test comes first
        // so name is never read from an empty connection.
        if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.worldCtrl, "dragger1ConnectedTo"), null) == false && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.worldCtrl, "dragger1ConnectedTo"), "name"), this.daName)) {
            this.connectedStrings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.worldCtrl, "spawner1ConnectedStrings"));
        } else {
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.worldCtrl, "dragger2ConnectedTo"), null) == false && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.worldCtrl, "dragger2ConnectedTo"), "name"), this.daName)) {
                this.connectedStrings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.worldCtrl, "spawner2ConnectedStrings"));
            } else {
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.worldCtrl, "dragger3ConnectedTo"), null) == false && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.worldCtrl, "dragger3ConnectedTo"), "name"), this.daName)) {
                    this.connectedStrings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.worldCtrl, "spawner3ConnectedStrings"));
                } else {
                    if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.worldCtrl, "dragger4ConnectedTo"), null) == false && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.worldCtrl, "dragger4ConnectedTo"), "name"), this.daName)) {
                        this.connectedStrings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.worldCtrl, "spawner4ConnectedStrings"));
                    } else {
                        if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.worldCtrl, "dragger5ConnectedTo"), null) == false && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.worldCtrl, "dragger5ConnectedTo"), "name"), this.daName)) {
                            this.connectedStrings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.worldCtrl, "spawner5ConnectedStrings"));
                        } else {
                            // No dragger is connected to this parent.
                            this.connectedStrings = 0;
                        }
                    }
                }
            }
        }
        if (this.connectedStrings == 0) {
            this.transform.localScale = this.origSize;
        } else {
            // Counts of 1 to 5 rescale; a count of 6 or more, or below zero, leaves the last scale
            // in place.
            if (this.connectedStrings < 6) {
                // For example an original x scale of 0.4 and 3 strings give x and z of 1.2, while
                // y keeps its current value.
                UnityEngine.Vector3 scale = this.transform.localScale;
                scale.x = this.rescaleFactor*this.connectedStrings;
                this.transform.localScale = scale;
                scale = this.transform.localScale;
                scale.z = this.rescaleFactor*this.connectedStrings;
                this.transform.localScale = scale;
            }
        }
    }

    public void Main()
    {
    }
}
