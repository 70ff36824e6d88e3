/*
 * Each fixed step, this reads docking state from the "WorldControl" component on the same
 * GameObject and maps several slot-to-object pairings onto scene effects and worldBalance changes.
 * Slot 1 holding possibleDocking2's name grows trees and enables the tree spawner. Slot 1 or slot
 * 2 holding possibleDocking3's name fades the smog to white. Slot 3 holding possibleDocking1's
 * name turns the water green and shrinks trees. Each pairing owns one pointsAdded counter that it
 * raises by 0.1 per step toward its target and lowers when the slot empties, and the effects
 * reverse at the same time. Slot 3 works the other way round: its points are earned while it is
 * empty and lost while it is connected.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class WorldChange_world_02 : MonoBehaviour
{
    private GameObject possibleDocking1;

    private GameObject possibleDocking2;

    private GameObject possibleDocking3;

    private GameObject possibleDocking4;

    private GameObject possibleDocking5;

    /// <summary>
    /// Overwritten from WorldControl at the start of every fixed step.
    /// </summary>
    private GameObject docking1ConnectedTo;

    private GameObject docking2ConnectedTo;

    private GameObject docking3ConnectedTo;

    private GameObject docking4ConnectedTo;

    private GameObject docking5ConnectedTo;

    private object worldCtrl;

    /// <summary>
    /// Lerp parameter for the water colour; it rises while slot 3 is connected and falls while it
    /// is empty, and is kept within about -10 to 10.
    /// </summary>
    public float timer;

    /// <summary>
    /// Counts smokeFade calls since the last smokeOn; once it passes 900, smog emission stops.
    /// </summary>
    private int smokeFadeSteps;

    public float pointsToAdd;

    /// <summary>
    /// Points from slot 1 holding possibleDocking3's name, target 25.
    /// </summary>
    public float pointsAdded1;

    /// <summary>
    /// Points earned while slot 3 is empty, target 25, and lost while it holds possibleDocking1's
    /// name.
    /// </summary>
    public float pointsAdded2;

    /// <summary>
    /// Points from slot 2 holding possibleDocking3's name, target 50.
    /// </summary>
    public float pointsAdded3;

    /// <summary>
    /// Points from slot 1 holding possibleDocking2's name, target 25.
    /// </summary>
    public float pointsAdded4;

    public float pointsAdded5;

    public AudioClip increaseSound;

    public AudioClip decreaseSound;

    public float soundRate;

    private float nextSound;

    public GameObject water;

    public GameObject waterUG;

    public Color greenWater;

    /// <summary>
    /// Replaced in Start by the water's starting material colour, so the Lerp returns exactly to
    /// it.
    /// </summary>
    public Color blueWater;

    public Color smogWhite;

    public Color smogGray;

    public GameObject pipeIntoWater;

    public GameObject pipeIntoOutside;

    public GameObject waterSpawner;

    public GameObject waterDragger;

    public GameObject smog;

    public GameObject factorySmog;

    public GameObject trees;

    public GameObject treeSpawner;

    public GameObject treeDragger;

    /// <summary>
    /// Set while slot 2 is paired, so that smokeOn runs once when slot 2 empties instead of every
    /// step.
    /// </summary>
    private bool wasTreeConnected;

    private bool b;

    /// <summary>
    /// SpawnerControl components on waterSpawner and treeSpawner, switched through their
    /// spawnerEnabled property.
    /// </summary>
    private object sCtrl;

    private object sCtrlT;

    public WorldChange_world_02()
    {
        timer = 0f;
        smokeFadeSteps = 0;
        soundRate = 0.2f;
        nextSound = 0f;
        wasTreeConnected = false;
        b = false;
    }

    public void Start()
    {
        worldCtrl = gameObject.GetComponent("WorldControl");
        possibleDocking1 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking1"), typeof(GameObject))));
        possibleDocking2 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking2"), typeof(GameObject))));
        possibleDocking3 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking3"), typeof(GameObject))));
        possibleDocking4 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking4"), typeof(GameObject))));
        possibleDocking5 = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "possibleDocking5"), typeof(GameObject))));
        blueWater = water.renderer.material.color;
        sCtrl = waterSpawner.GetComponent("SpawnerControl");
        sCtrlT = treeSpawner.GetComponent("SpawnerControl");
    }

    public void FixedUpdate()
    {
        docking1ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking1ConnectedTo"), typeof(GameObject))));
        docking2ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking2ConnectedTo"), typeof(GameObject))));
        docking3ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking3ConnectedTo"), typeof(GameObject))));
        docking4ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking4ConnectedTo"), typeof(GameObject))));
        docking5ConnectedTo = ((GameObject)(RuntimeServices.Coerce(RuntimeServices.GetProperty(worldCtrl, "docking5ConnectedTo"), typeof(GameObject))));
        if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldActive"))) {
            return ;
        }
        // Unlike slot 1's empty branch, nothing gates this broadcast, so growFoliage is sent on
        // every step while the pairing holds.
        if (docking1ConnectedTo != null && docking1ConnectedTo.name == possibleDocking2.name) {
            trees.BroadcastMessage("growFoliage");
            RuntimeServices.SetProperty(sCtrlT, "spawnerEnabled", true);
            treeDragger.active = true;
            pointsToAdd = 25;
            // At 0.1 per step, reaching 25 takes about 250 fixed steps.
            if (!(pointsToAdd == pointsAdded4) && pointsToAdd > pointsAdded4) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded4 = pointsAdded4 + 0.1f;
                pointsIncreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        // Every step with slot 1 empty shrinks foliage, disables the tree spawner and dragger, and
        // removes pointsAdded4.
        if (docking1ConnectedTo == null) {
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(worldCtrl, "worldActive"))) {
                trees.BroadcastMessage("shrinkFoliage");
            }
            RuntimeServices.SetProperty(sCtrlT, "spawnerEnabled", false);
            treeDragger.active = false;
            if (!(pointsAdded4 == 0f) && pointsAdded4 > 0) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded4 = pointsAdded4 - 0.1f;
                pointsDecreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        // Slot 1 is checked again for a second pairing; when it holds neither name, both counters
        // for slot 1 are left unchanged.
        if (docking1ConnectedTo != null && docking1ConnectedTo.name == possibleDocking3.name) {
            smokeFade();
            pointsToAdd = 25;
            if (!(pointsToAdd == pointsAdded1) && pointsToAdd > pointsAdded1) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded1 = pointsAdded1 + 0.1f;
                pointsIncreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        // Calls smokeOn every step while slot 1 is empty, which keeps resetting smokeFadeSteps to
        // 0.
        if (docking1ConnectedTo == null) {
            smokeOn();
            if (!(pointsAdded1 == 0f) && pointsAdded1 > 0) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded1 = pointsAdded1 - 0.1f;
                pointsDecreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        if (docking3ConnectedTo != null && docking3ConnectedTo.name == possibleDocking1.name) {
            // Resets timer to 1 when it drifts beyond ±10, so reconnecting after a long
            // disconnection shows full green at once instead of waiting for timer to climb back
            // past 0.
            if (timer > 10 || timer < -10) {
                timer = 1;
            }
            // Color.Lerp clamps its parameter to 0..1. At a 0.02 s step, timer moves 0.04 per
            // step, so going from 0 to full green takes 25 steps. Values past 1 only hold the
            // colour.
            timer += Time.deltaTime * 2;
            water.renderer.material.color = Color.Lerp(blueWater, greenWater, timer);
            waterUG.renderer.material.color = Color.Lerp(blueWater, greenWater, timer);
            // Because this runs after the slot 1 blocks, it overrides the tree spawner setting
            // made earlier in the same step, and its shrinkFoliage follows any growFoliage sent
            // earlier.
            RuntimeServices.SetProperty(sCtrl, "spawnerEnabled", false);
            waterDragger.active = false;
            pipeIntoWater.particleEmitter.emit = true;
            pipeIntoOutside.particleEmitter.emit = false;
            trees.BroadcastMessage("shrinkFoliage");
            RuntimeServices.SetProperty(sCtrlT, "spawnerEnabled", false);
            if (!(pointsAdded2 == 0f) && pointsAdded2 > 0) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded2 = pointsAdded2 - 0.1f;
                pointsDecreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        if (docking3ConnectedTo == null) {
            // Mirror of the reset above: if timer is beyond ±10, it goes to -1, so the water shows
            // full blue at once.
            if (timer > 10 || timer < -10) {
                timer = -1;
            }
            timer -= Time.deltaTime * 2;
            water.renderer.material.color = Color.Lerp(blueWater, greenWater, timer);
            waterUG.renderer.material.color = Color.Lerp(blueWater, greenWater, timer);
            RuntimeServices.SetProperty(sCtrl, "spawnerEnabled", true);
            waterDragger.active = true;
            pipeIntoWater.particleEmitter.emit = false;
            pipeIntoOutside.particleEmitter.emit = true;
            // While slot 3 is empty, this earns points from the first active step, up to 25.
            pointsToAdd = 25;
            if (!(pointsToAdd == pointsAdded2) && pointsToAdd > pointsAdded2) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded2 = pointsAdded2 + 0.1f;
                pointsIncreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        if (docking2ConnectedTo != null && docking2ConnectedTo.name == possibleDocking3.name) {
            smokeFade();
            wasTreeConnected = true;
            // Target 50, so about 500 steps at 0.1 each.
            pointsToAdd = 50;
            if (!(pointsToAdd == pointsAdded3) && pointsToAdd > pointsAdded3) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded3 = pointsAdded3 + 0.1f;
                pointsIncreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
        if (docking2ConnectedTo == null) {
            // Restores the grey smog only on the first empty step after the slot 2 pairing was
            // seen.
            if (wasTreeConnected) {
                smokeOn();
                wasTreeConnected = false;
            }
            if (!(pointsAdded3 == 0f) && pointsAdded3 > 0) {
                RuntimeServices.SetProperty(worldCtrl, "worldBalance", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(worldCtrl, "worldBalance"), 0.1f));
                pointsAdded3 = pointsAdded3 - 0.1f;
                pointsDecreaseSound();
            } else {
                RuntimeServices.SetProperty(worldCtrl, "blinkRate", 0.6f);
            }
        }
    }

    /// <summary>
    /// Starts increaseSound at normal pitch only if nothing is playing and soundRate seconds have
    /// passed since the last clip; blinkRate changes only when a clip actually starts.
    /// </summary>
    public void pointsIncreaseSound()
    {
        if ((audio.isPlaying == false) && (Time.time > nextSound)) {
            nextSound = Time.time + soundRate;
            audio.pitch = 1;
            audio.PlayOneShot(increaseSound);
            RuntimeServices.SetProperty(worldCtrl, "blinkRate", soundRate);
        }
    }

    /// <summary>
    /// Same gate as pointsIncreaseSound, but plays decreaseSound at 0.7 pitch.
    /// </summary>
    public void pointsDecreaseSound()
    {
        if ((audio.isPlaying == false) && (Time.time > nextSound)) {
            nextSound = Time.time + soundRate;
            audio.pitch = 0.7F;
            audio.PlayOneShot(decreaseSound);
            RuntimeServices.SetProperty(worldCtrl, "blinkRate", soundRate);
        }
    }

    public void smokeOn()
    {
        // Restarts smog emission, resets the fade counter and recolours every colorAnimation entry
        // grey, keeping each entry's alpha from the smog animator.
        object smogAnimator = smog.GetComponent(typeof(ParticleAnimator));
        object factorySmogAnimator = factorySmog.GetComponent(typeof(ParticleAnimator));
        object smogEmitter = smog.GetComponent(typeof(ParticleEmitter));
        RuntimeServices.SetProperty(smogEmitter, "emit", true);
        smokeFadeSteps = 0;
        Color[] colors = ((Color[])(RuntimeServices.Coerce(RuntimeServices.GetProperty(smogAnimator, "colorAnimation"), typeof(Color[]))));
        for (int i = 0; i < colors.Length; i++) {
            object alpha = RuntimeServices.GetProperty(RuntimeServices.GetSlice(smogAnimator, "colorAnimation", new object[]{
                        i}), "a");
            // Writes the alpha into the smogGray field itself, so the field keeps the last entry's
            // alpha after the loop.
            smogGray.a = RuntimeServices.UnboxSingle(alpha);
            colors[i] = smogGray;
        }
        // The same array, built from the smog animator's alphas, goes to both animators, so
        // factorySmog takes on smog's alphas.
        RuntimeServices.SetProperty(smogAnimator, "colorAnimation", colors);
        RuntimeServices.SetProperty(factorySmogAnimator, "colorAnimation", colors);
    }

    public void smokeFade()
    {
        // Recolours both animators white in the same way smokeOn does grey, and counts calls
        // toward stopping emission.
        object smogAnimator = smog.GetComponent(typeof(ParticleAnimator));
        object factorySmogAnimator = factorySmog.GetComponent(typeof(ParticleAnimator));
        Color[] colors = ((Color[])(RuntimeServices.Coerce(RuntimeServices.GetProperty(smogAnimator, "colorAnimation"), typeof(Color[]))));
        for (int i = 0; i < colors.Length; i++) {
            object alpha = RuntimeServices.GetProperty(RuntimeServices.GetSlice(smogAnimator, "colorAnimation", new object[]{
                        i}), "a");
            smogWhite.a = RuntimeServices.UnboxSingle(alpha);
            colors[i] = smogWhite;
        }
        RuntimeServices.SetProperty(smogAnimator, "colorAnimation", colors);
        RuntimeServices.SetProperty(factorySmogAnimator, "colorAnimation", colors);
        // The counter goes 0 to 901 over 901 calls, and the 902nd call stops emission, which is
        // about 18 s at one call per 0.02 s step. When both slot 1 and slot 2 pairings call this
        // in the same step, it counts twice per step.
        if (smokeFadeSteps > 900) {
            object smogEmitter = smog.GetComponent(typeof(ParticleEmitter));
            RuntimeServices.SetProperty(smogEmitter, "emit", false);
        } else {
            smokeFadeSteps = smokeFadeSteps + 1;
        }
    }

    public void Main()
    {
    }
}
