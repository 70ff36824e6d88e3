/*
 * Each fixed step, this reads docking state from the "WorldControl" component on the same
 * GameObject and turns it into changes to that component's worldBalance. When docking slot 1 holds
 * an object with the same name as possibleDocking2, it grows foliage and raises worldBalance by
 * 0.1 per step until 100 points have been added. When slot 1 is empty, it shrinks the foliage and
 * takes those points back off in 0.1 steps. While worldBalance is above 1, a countdown also
 * switches between camera2 and camera3 and then hands camera control back. All shared state lives
 * on WorldControl and is reached by property name at runtime, so Start must run before
 * FixedUpdate.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.SerializableAttribute]
public class WorldChange_world_01 : MonoBehaviour
{
    /// <summary>
    /// Copied once in Start from WorldControl; of the five, only possibleDocking2's name is
    /// compared below.
    /// </summary>
    private GameObject possibleDocking1;

    private GameObject possibleDocking2;

    private GameObject possibleDocking3;

    private GameObject possibleDocking4;

    private GameObject possibleDocking5;

    /// <summary>
    /// Overwritten from WorldControl at the start of every fixed step, so a value set here from
    /// elsewhere lasts at most one step.
    /// </summary>
    public GameObject docking1ConnectedTo;

    public GameObject docking2ConnectedTo;

    public GameObject docking3ConnectedTo;

    public GameObject docking4ConnectedTo;

    public GameObject docking5ConnectedTo;

    public AudioClip increaseSound;

    public AudioClip decreaseSound;

    /// <summary>
    /// Seconds between increase and decrease clips, and also the blinkRate sent to WorldControl
    /// while points are changing; the idle blinkRate is 0.6.
    /// </summary>
    public float soundRate;

    /// <summary>
    /// Earliest Time.time at which another clip may start; each played clip sets it soundRate
    /// seconds ahead.
    /// </summary>
    private float nextSound;

    /// <summary>
    /// The WorldControl component, held as object, so every read, write and call on it goes through
    /// RuntimeServices by member name.
    /// </summary>
    private object worldCtrl;

    private float timer;

    public int u;

    /// <summary>
    /// Target total for pointsAdded1; FixedUpdate sets it to 100 whenever the docking matches.
    /// </summary>
    public float pointsToAdd;

    /// <summary>
    /// Running total this script has added to worldBalance, moved in 0.1 steps so it can be removed
    /// again when slot 1 empties.
    /// </summary>
    public float pointsAdded1;

    /// <summary>
    /// Camera countdown; it starts at 500 and drops by one each step while worldBalance is above 1.
    /// </summary>
    private int cameraSequenceSteps;

    /// <summary>
    /// Makes the one-time camera3 shutdown in FixedUpdate run on the first active step only.
    /// </summary>
    private bool camFix;

    /// <summary>
    /// True after growFoliage has been broadcast and until shrinkFoliage follows, so each message
    /// goes out once per connect or disconnect.
    /// </summary>
    public bool bT;

    public GameObject trees;

    /// <summary>
    /// cameraSequenceSteps starts at 500 so that the first qualifying step hits the exact-500
    /// branch that shows camera2.
    /// </summary>
    public WorldChange_world_01()
    {
        soundRate = 0.2f;
        nextSound = 0f;
        timer = 0f;
        u = 0;
        cameraSequenceSteps = 500;
        camFix = false;
        bT = false;
    }

    public void Start()
    {
        // Looked up by type name, which is why its members are reached only through the runtime
        // property calls below.
        worldCtrl = gameObject.GetComponent("WorldControl");
        possibleDocking1 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking1"), typeof(GameObject))));
        possibleDocking2 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking2"), typeof(GameObject))));
        possibleDocking3 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking3"), typeof(GameObject))));
        possibleDocking4 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking4"), typeof(GameObject))));
        possibleDocking5 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking5"), typeof(GameObject))));
    }

    public void FixedUpdate()
    {
        // Refreshed before the worldActive check, so these mirrors stay current even while the
        // world is inactive.
        docking1ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking1ConnectedTo"), typeof(GameObject))));
        docking2ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking2ConnectedTo"), typeof(GameObject))));
        docking3ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking3ConnectedTo"), typeof(GameObject))));
        docking4ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking4ConnectedTo"), typeof(GameObject))));
        docking5ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking5ConnectedTo"), typeof(GameObject))));
        // When the world is inactive, nothing below runs: no camera, foliage, balance or sound
        // changes.
        if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldActive"))) {
            return ;
        }
        if (!(camFix)) {
            // Sets camera3 inactive and writes the changed value back to worldCtrl.camera3 in case
            // it is a value type, then also deactivates its children.
            object camera3 = RuntimeServices.GetProperty(worldCtrl, "camera3");
            RuntimeServices.SetProperty(camera3, "active", false);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(worldCtrl, "camera3", camera3)});
            UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera3"), "SetActiveRecursively", new object[]{
                        false}, typeof(MonoBehaviour));
            camFix = true;
        }
        // The operator is invoked dynamically because worldBalance's type is only known at
        // runtime.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 1))) {
            // Trace: at 500, the next branch shows camera2; from 499 to 260 neither branch acts,
            // so camera2 stays on; from 259 to 1, camera3 is shown and camera2 hidden each step.
            if (cameraSequenceSteps < 260 && (!RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "startedTransition")))) {
                RuntimeServices.SetProperty(worldCtrl, "cameraCtrlEnabled", false);
                UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera2"), "SetActiveRecursively", new object[]{
                            false}, typeof(MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera3"), "SetActiveRecursively", new object[]{
                            true}, typeof(MonoBehaviour));
            } else {
                // Matches only once, on the first step of the sequence, because the counter is
                // decremented right after.
                if (cameraSequenceSteps == 500 && (!RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "startedTransition")))) {
                    RuntimeServices.SetProperty(worldCtrl, "cameraCtrlEnabled", false);
                    UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera3"), "SetActiveRecursively", new object[]{
                                false}, typeof(MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera2"), "SetActiveRecursively", new object[]{
                                true}, typeof(MonoBehaviour));
                }
            }
            // The counter drops every step while the balance is above 1, even when
            // startedTransition blocks the camera switches.
            cameraSequenceSteps = checked(cameraSequenceSteps - 1);
            // Reached first when the counter goes from 1 to 0. After that, each step with balance
            // above 1 turns camera3 on in the branch above and off again here.
            if (cameraSequenceSteps < 1) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera2"), "SetActiveRecursively", new object[]{
                            false}, typeof(MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(worldCtrl, "camera3"), "SetActiveRecursively", new object[]{
                            false}, typeof(MonoBehaviour));
                RuntimeServices.SetProperty(worldCtrl, "cameraCtrlEnabled", true);
            }
        }
        // Names are compared, not references, so any object named like possibleDocking2 counts.
        // When slot 1 holds some other object, neither this block nor the empty-slot block runs,
        // and pointsAdded1 stays where it is.
        if (docking1ConnectedTo != null && docking1ConnectedTo.name == possibleDocking2.name) {
            if (!bT) {
                trees.BroadcastMessage("growFoliage");
                print("I\'M BROADCASTING TREE GROW");
                bT = true;
            }
            // At 0.1 per step, reaching 100 takes about 1000 fixed steps; the greater-than test
            // stops the climb even though summed 0.1s are inexact.
            pointsToAdd = 100;
            if (!(pointsToAdd == pointsAdded1) && pointsToAdd > pointsAdded1) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded1 = pointsAdded1 + 0.1f;
                // blinkRate is soundRate while points move and 0.6 once they stop.
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", soundRate);
                // Plays only when no clip is playing and nextSound has passed, at normal pitch for
                // an increase.
                if ((audio.isPlaying == false) && (Time.time > nextSound)) {
                    nextSound = Time.time + soundRate;
                    audio.pitch = 1;
                    audio.PlayOneShot(increaseSound);
                }
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        /* if the tree is disconnected, shrink
    */
        if (docking1ConnectedTo == null) {
            // bT limits the shrink broadcast to once after a grow.
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldActive")) && bT) {
                trees.BroadcastMessage("shrinkFoliage");
                print("I\'M BROADCASTING TREE SHRINK FUUUUUUU");
                bT = false;
            }
            // Removes points in 0.1 steps until pointsAdded1 reaches zero or slightly below, with
            // a lower-pitched clip.
            if (!(pointsAdded1 == 0f) && pointsAdded1 > 0) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded1 = pointsAdded1 - 0.1f;
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", soundRate);
                if ((audio.isPlaying == false) && (Time.time > nextSound)) {
                    nextSound = Time.time + soundRate;
                    audio.pitch = 0.7F;
                    audio.PlayOneShot(decreaseSound);
                }
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
    }

    public void Main()
    {
    }
}
