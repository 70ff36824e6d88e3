/*
 * Drives one glowing string from a single FixedUpdate: it draws a new orbit axis and radius when
 * due, handles fire-button pulling and dropping, moves or orbits the string, counts its lifetime
 * and reports its target to the spawner. The pull is coordinated with other strings through fields
 * of the player's SharedGameVars. The spawner's SpawnerControl and SpawnerDefinitions are written
 * by property name at runtime. Compared with the waypoint version, the orbit radius holds steady
 * between axis changes, the string moves itself in world space, and pausing stops movement while
 * input handling continues.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using Random = UnityEngine.Random;

[Serializable]
public class OrbitStringController : MonoBehaviour
{
    private float speed;
    private Vector3 moveDirection;
    public GameObject followThisObject;
    private GameObject pullGlow;
    private GameObject mCamera;
    /// <summary>
    /// True while orbiting after arrival. Only a fire-button press or release clears it.
    /// </summary>
    private bool duringRandomFlight;
    /// <summary>
    /// Once set, movement stops and the explosion emitter, if any, is told to emit on every step.
    /// Input is still processed.
    /// </summary>
    private bool takeABreak;
    /// <summary>
    /// flightTime counts steps toward the next axis and radius change; stringLife counts them
    /// toward the end of life.
    /// </summary>
    private int flightTime;
    private int stringLife;
    /// <summary>
    /// Set once the string has died, so the spawner's count is lowered only once.
    /// </summary>
    private bool deadCountSet;
    /// <summary>
    /// Fire1 as the last physics step saw it; a release is seen even in a frame with no step.
    /// </summary>
    private bool fireHeld;
    private Vector3 rndV;
    /// <summary>
    /// Orbit radius, held fixed between axis changes.
    /// </summary>
    private float nearestDistance;
    private object pSharedVars;
    private object spawnControlVars;
    public GameObject sourceObject;
    public GameObject playerObject;
    public GameObject idleObject;
    public GameObject connectorObject1;
    public GameObject connectorObject2;
    public GameObject spawnedBy;
    public GameObject explosionEmitter;
    public Transform sourceMesh;
    public float maxLength;
    public int maxStringLife;
    public int randomizeFlightTime;
    public Material stringMaterial;
    /// <summary>
    /// Bounds for the orbit radius around targets other than the player.
    /// </summary>
    public float minOrbitRange;
    public float maxOrbitRange;

    public OrbitStringController()
    {
        this.speed = 1.7f;
        this.moveDirection = Vector3.zero;
        this.duringRandomFlight = false;
        this.takeABreak = false;
        this.flightTime = 0;
        this.stringLife = 0;
    }

    /// <summary>
    /// Finds the shared scene objects by name and needs spawnedBy already assigned. The first orbit
    /// radius lies between minOrbitRange and maxOrbitRange, and the string starts by following
    /// idleObject.
    /// </summary>
    public virtual void Start()
    {
        this.playerObject = GameObject.Find("01_Player Strings Target");
        this.pullGlow = GameObject.Find("StringPull Glow");
        this.mCamera = GameObject.Find("Main Camera");
        this.spawnControlVars = this.spawnedBy.GetComponent("SpawnerControl");
        this.rndV = new Vector3(Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f)).normalized;
        this.nearestDistance = Random.Range(this.maxOrbitRange, this.minOrbitRange);
        object thisTrail = this.GetComponent(typeof(TrailRenderer));
        Boo.Lang.Runtime.RuntimeServices.SetProperty(thisTrail, "material", this.stringMaterial);
        this.followThisObject = this.idleObject;
        this.fireHeld = Input.GetButton("Fire1");
    }

    public virtual void FixedUpdate()
    {
        this.moveDirection = new Vector3(0, 0, 0);
        this.pSharedVars = this.playerObject.GetComponent("SharedGameVars");
        // Every randomizeFlightTime steps this draws a new axis and a new radius: 1.2 to 1.5
        // around the player, or within the orbit range otherwise. flightTime resets to 1 and then
        // increments, so with 50 the first change happens on call 52 and then every 50 calls.
        if (this.flightTime > this.randomizeFlightTime)
        {
            this.rndV = new Vector3(Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f)).normalized;
            if (this.followThisObject == this.playerObject)
            {
                this.nearestDistance = Random.Range(1.5f, 1.2f);
            }
            else
            {
                this.nearestDistance = Random.Range(this.maxOrbitRange, this.minOrbitRange);
            }
            this.flightTime = 1;
        }
        this.flightTime = (this.flightTime + 1);
        // Distance, input and movement work is skipped when idleObject is missing, though the
        // lifetime count below still runs. Both connectors are read here without a null check, so
        // they must be assigned.
        if (this.idleObject != null)
        {
            float distToPlayer = Vector3.Distance(this.playerObject.transform.position, this.transform.position);
            float distToSource = Vector3.Distance(this.sourceObject.transform.position, this.transform.position);
            float distSourceToPlayer = Vector3.Distance(this.sourceObject.transform.position, this.playerObject.transform.position);
            float distPlayerToConnector1 = Vector3.Distance(this.playerObject.transform.position, this.connectorObject1.transform.position);
            float distPlayerToConnector2 = Vector3.Distance(this.playerObject.transform.position, this.connectorObject2.transform.position);
            // Holding fire while the string is beyond maxLength from its source and not orbiting
            // pauses it.
            if ((this.maxLength < distToSource) && Input.GetButton("Fire1"))
            {
                if (!this.duringRandomFlight)
                {
                    this.takeABreak = true;
                }
            }
            if (Input.GetButton("Fire1"))
            {
                // Pulling is ignored while the camera's culling mask equals this value.
                if (this.mCamera.camera.cullingMask != -513)
                {
                    this.pullGlow.light.enabled = true;
                    // Within 6 units of the player and outside the orbit radius, the string claims
                    // the pull for its spawner if it is free. It then follows the player only if
                    // its own spawner holds the pull.
                    if (distToPlayer < 6)
                    {
                        if (distToPlayer > this.nearestDistance)
                        {
                            if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerIsPullingStrings")))
                            {
                                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerPullingSource", this.spawnedBy);
                                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerIsPullingStrings", true);
                            }
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerPullingSource"), this.spawnedBy))
                            {
                                this.followThisObject = this.playerObject;
                                this.speed = 2f;
                                // Zeroing the rotation makes TransformDirection below leave the
                                // direction unchanged until orbiting rotates the string again.
                                this.transform.eulerAngles = new Vector3(0, 0, 0);
                                this.duringRandomFlight = false;
                                this.pullGlow.light.color = Color.blue;
                            }
                        }
                        else
                        {
                            this.pullGlow.light.color = Color.yellow;
                        }
                    }
                    else
                    {
                        // Beyond 6 units, the string keeps its state while its spawner owns the
                        // pull and either the string or the player is within maxLength of the
                        // source. Otherwise, unless it is parked on a connector, it returns to
                        // idle at speed 2.8.
                        if (!(((this.maxLength > distToSource) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerPullingSource"), this.spawnedBy)) || ((this.maxLength > distSourceToPlayer) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerPullingSource"), this.spawnedBy))))
                        {
                            if ((this.followThisObject != this.connectorObject1) && (this.followThisObject != this.connectorObject2))
                            {
                                this.followThisObject = this.idleObject;
                                this.speed = 2.8f;
                                this.pullGlow.light.color = Color.black;
                            }
                        }
                    }
                }
            }
            // Release frees the shared pull and drops the string on the first connector that is
            // within 3.5 units of both the player and the string. The chosen connector also
            // becomes the spawner's idle object.
            if (this.fireHeld && !Input.GetButton("Fire1"))
            {
                if (this.mCamera.camera.cullingMask != -513)
                {
                    this.transform.eulerAngles = new Vector3(0, 0, 0);
                    this.duringRandomFlight = false;
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerIsPullingStrings", false);
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerPullingSource", null);
                    object spawnerDefinitions = this.spawnedBy.GetComponent("SpawnerDefinitions");
                    if ((distPlayerToConnector1 < 3.5f) && (distToPlayer < 3.5f))
                    {
                        this.followThisObject = this.connectorObject1;
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnerDefinitions, "idleObject", this.connectorObject1);
                    }
                    else if ((distPlayerToConnector2 < 3.5f) && (distToPlayer < 3.5f))
                    {
                        this.followThisObject = this.connectorObject2;
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnerDefinitions, "idleObject", this.connectorObject2);
                    }
                    else
                    {
                        this.followThisObject = this.idleObject;
                    }
                    this.pullGlow.light.enabled = false;
                }
            }
            this.fireHeld = Input.GetButton("Fire1");
            // Direction from the target to the string, negated below so the step moves toward the
            // target.
            this.moveDirection = this.transform.position - this.followThisObject.transform.position;
            this.moveDirection = Vector3.Normalize(this.moveDirection);
            float distToTarget = Vector3.Distance(this.followThisObject.transform.position, this.transform.position);
            if (this.takeABreak)
            {
                // While paused, the emitter is switched on every step instead of the string
                // moving.
                if (this.explosionEmitter != null)
                {
                    this.explosionEmitter.particleEmitter.emit = true;
                }
            }
            else
            {
                if ((distToTarget > this.nearestDistance) && !this.duringRandomFlight)
                {
                    this.moveDirection *= -1;
                    // The direction is turned through the string's own rotation and applied in
                    // world space at speed units per second.
                    this.moveDirection = this.transform.TransformDirection(this.moveDirection);
                    this.moveDirection *= this.speed;
                    this.transform.Translate((this.moveDirection * Time.deltaTime), Space.World);
                }
                else
                {
                    if (this.duringRandomFlight)
                    {
                        // Orbits at 200 degrees per second around the target about rndV, until a
                        // fire press or release clears duringRandomFlight.
                        this.transform.RotateAround(this.followThisObject.transform.position, this.rndV, 200 * Time.deltaTime);
                    }
                    else
                    {
                        // Within the orbit radius and not orbiting, the string begins orbiting.
                        if (this.duringRandomFlight && (distToTarget > this.nearestDistance))
                        {
                            this.duringRandomFlight = false;
                        }
                        else if (!this.duringRandomFlight)
                        {
                            this.duringRandomFlight = true;
                        }
                    }
                }
            }
        }
        // Once the string has lived past maxStringLife steps, it pauses and the spawner's
        // spawnedAmount drops by one, once. stringLife then restarts from 1.
        if ((this.stringLife > this.maxStringLife) && !this.deadCountSet)
        {
            this.takeABreak = true;
            this.deadCountSet = true;
            object spawnerControl = this.spawnedBy.gameObject.GetComponent("SpawnerControl");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnerControl, "spawnedAmount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawnerControl, "spawnedAmount"), 1));
            this.stringLife = 1;
        }
        this.stringLife = (this.stringLife + 1);
        // The current target and idle object are reported to SpawnerControl on every step, paused
        // or not.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.spawnControlVars, "currentStringTarget", this.followThisObject);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.spawnControlVars, "currentIdleObject", this.idleObject);
    }

    public virtual void Main()
    {
    }
}
