/*
 * Drives one glowing string toward the object it follows, switches it to orbiting once it is
 * close, and lets the player drag it with the fire button and drop it on a connector. Each
 * FixedUpdate advances the lifetime count and returns early once the string is paused. Otherwise
 * it refreshes distances, orbit axis and orbit radius, handles input, moves the string and reports
 * its target to the spawner's SpawnerControl. Pull ownership is shared with other strings through
 * the player's SharedGameVars. These and the spawner components are reached by type and property
 * name at runtime, so renaming their fields breaks this script only when it runs.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using Random = UnityEngine.Random;

[Serializable]
public class PlayerStringController : MonoBehaviour
{
    /// <summary>
    /// Units per second toward the target. Starts at 3.5, is set to 2 while the string follows the
    /// player, and to 2.8 when it is sent back to the idle object.
    /// </summary>
    private float speed;
    private Vector3 moveDirection;
    public GameObject followThisObject;
    private GameObject pullGlow;
    private GameObject mCamera;
    /// <summary>
    /// True while orbiting the target after reaching it. Approach movement is skipped until a
    /// fire-button press or release clears it.
    /// </summary>
    private bool duringRandomFlight;
    /// <summary>
    /// Once set, FixedUpdate returns right after the lifetime check, so the string stops moving and
    /// stops reacting to input. Nothing in this class clears it.
    /// </summary>
    private bool takeABreak;
    /// <summary>
    /// flightTime counts FixedUpdate steps toward the next orbit-axis change; stringLife counts
    /// them toward the end of the string's life.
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
    /// <summary>
    /// Unit axis the string rotates around while orbiting, redrawn every randomizeFlightTime steps.
    /// </summary>
    private Vector3 rndV;
    private Vector3 rndV2;
    /// <summary>
    /// Distance at which approach ends and orbiting starts. It is recomputed every step in
    /// FixedUpdate.
    /// </summary>
    private float nearestDistance;
    private object pSharedVars;
    private object spawnControlVars;
    public bool autoDemoMode;
    public GameObject sourceObject;
    public GameObject playerObject;
    public GameObject idleObject;
    public GameObject connectorObject1;
    public GameObject connectorObject2;
    public GameObject spawnedBy;
    public GameObject explosionEmitter;
    public GameObject StringOrbitTargetObj;
    public GameObject spawnerIntersectCollider;
    /// <summary>
    /// When true, the next approach step places StringOrbitTargetObj near the string. It is cleared
    /// after placing and set again while orbiting.
    /// </summary>
    private bool repositionStringOrbitTarget;
    /// <summary>
    /// Collider taken from the followed object's stringsTargetDefinitions. OnTriggerEnter does not
    /// pause the string when it touches this collider.
    /// </summary>
    private GameObject targetIntersectCollider;
    public Transform sourceMesh;
    public float maxLength;
    public int maxStringLife;
    public int randomizeFlightTime;
    private float distToPlayer;
    private float distToSource;
    private float distSourceToPlayer;
    private float distPlayerToConnector1;
    private float distPlayerToConnector2;
    private float distToTarget;
    public Material stringMaterial;

    public PlayerStringController()
    {
        this.speed = 3.5f;
        this.moveDirection = Vector3.zero;
        this.duringRandomFlight = false;
        this.takeABreak = false;
        this.flightTime = 0;
        this.stringLife = 0;
        this.repositionStringOrbitTarget = true;
    }

    /// <summary>
    /// Finds the shared scene objects by name, so every instance uses the same player target, glow
    /// light and camera. spawnedBy must already be assigned. The first orbit axis has components in
    /// -1..1 and is normalized, and the string begins by following idleObject.
    /// </summary>
    public virtual void Start()
    {
        this.playerObject = GameObject.Find("01_Player Strings Target");
        this.pullGlow = GameObject.Find("StringPull Glow");
        this.mCamera = GameObject.Find("Main Camera");
        this.spawnControlVars = this.spawnedBy.GetComponent("SpawnerControl");
        this.rndV = new Vector3(Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f)).normalized;
        object thisTrail = this.GetComponent(typeof(TrailRenderer));
        // The trail material is set by property name on this object's TrailRenderer.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(thisTrail, "material", this.stringMaterial);
        this.followThisObject = this.idleObject;
        this.fireHeld = Input.GetButton("Fire1");
    }

    /// <summary>
    /// Any trigger other than the current target's collider and the spawner's collider pauses the
    /// string for good.
    /// </summary>
    public virtual void OnTriggerEnter(Collider hit)
    {
        if ((hit.gameObject != this.targetIntersectCollider) && (hit.gameObject != this.spawnerIntersectCollider))
        {
            this.takeABreak = true;
        }
    }

    /// <summary>
    /// Caches the distances that FixedUpdate, moveThisString and the input handlers compare
    /// against. Connector distances keep their previous value when that connector is null.
    /// </summary>
    public virtual void calculateDistances()
    {
        this.distToPlayer = Vector3.Distance(this.playerObject.transform.position, this.transform.position);
        this.distToSource = Vector3.Distance(this.sourceObject.transform.position, this.transform.position);
        this.distSourceToPlayer = Vector3.Distance(this.sourceObject.transform.position, this.playerObject.transform.position);
        if (this.connectorObject1 != null)
        {
            this.distPlayerToConnector1 = Vector3.Distance(this.playerObject.transform.position, this.connectorObject1.transform.position);
        }
        if (this.connectorObject2 != null)
        {
            this.distPlayerToConnector2 = Vector3.Distance(this.playerObject.transform.position, this.connectorObject2.transform.position);
        }
        this.distToTarget = Vector3.Distance(this.followThisObject.transform.position, this.transform.position);
    }

    public virtual void FixedUpdate()
    {
        // The lifetime check runs before the pause test, so stringLife keeps counting even while the
        // string is paused.
        areWeDeadYet();
        if (this.takeABreak)
        {
            return;
        }
        // Fetched every step by type name. The player's SharedGameVars holds the pull flags that
        // the input handlers read and write.
        this.pSharedVars = this.playerObject.GetComponent("SharedGameVars");
        object targetDefinitions = this.followThisObject.GetComponent("stringsTargetDefinitions");
        calculateDistances();
        isItTimeToChangeFlight();
        // While the string follows the player, the orbit radius is drawn between 1.2 and 1.5.
        // Otherwise it comes from the target's minOrbit and maxOrbit: for example, 2 and 4 give a
        // fresh radius between 2 and 4 on every step, so the radius jitters rather than staying
        // fixed.
        if (this.followThisObject == this.playerObject)
        {
            this.nearestDistance = Random.Range(1.5f, 1.2f);
        }
        else
        {
            // Random.Range is invoked by name because the orbit limits arrive as untyped property
            // values.
            this.nearestDistance = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(Random), "Range", new object[] {
                Boo.Lang.Runtime.RuntimeServices.GetProperty(targetDefinitions, "maxOrbit"),
                Boo.Lang.Runtime.RuntimeServices.GetProperty(targetDefinitions, "minOrbit")}, typeof(MonoBehaviour)));
            this.targetIntersectCollider = (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(targetDefinitions, "targetIntersectCollider"), typeof(GameObject));
        }
        // Holding fire while the string is farther than maxLength from its source and not orbiting
        // pauses it permanently. With maxLength 10 and the string 12 units out, a held button
        // stops it.
        if ((this.maxLength < this.distToSource) && Input.GetButton("Fire1"))
        {
            if (!this.duringRandomFlight)
            {
                this.takeABreak = true;
            }
        }
        // In auto demo mode input is ignored and the string keeps its current target.
        if (!this.autoDemoMode)
        {
            if (Input.GetButton("Fire1"))
            {
                // Input handling is skipped while the camera's culling mask equals this value.
                if (this.mCamera.camera.cullingMask != -2561)
                {
                    startStringsFollowPlayer();
                }
            }
            if (this.fireHeld && !Input.GetButton("Fire1"))
            {
                if (this.mCamera.camera.cullingMask != -2561)
                {
                    stopStringsFollowPlayer();
                }
            }
            this.fireHeld = Input.GetButton("Fire1");
        }
        // Movement runs after input, and the distances are measured again, so a target change
        // made in this step takes effect at once.
        calculateDistances();
        moveThisString();
        // The spawner's SpawnerControl receives the current target and idle object on every step
        // that gets past the pause test.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.spawnControlVars, "currentStringTarget", this.followThisObject);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.spawnControlVars, "currentIdleObject", this.idleObject);
    }

    /// <summary>
    /// Approaches the followed object until within nearestDistance, then switches to orbiting it.
    /// </summary>
    public virtual void moveThisString()
    {
        this.moveDirection = new Vector3(0, 0, 0);
        // Direction from the target to the string, normalized. It is negated below so the step
        // points at the target.
        this.moveDirection = this.transform.position - this.followThisObject.transform.position;
        this.moveDirection = Vector3.Normalize(this.moveDirection);
        if (this.takeABreak)
        {
            return;
        }
        // Approach: the direction is turned through the parent's TransformDirection, scaled by
        // speed and applied to the parent with Translate relative to the parent. Meanwhile the
        // string itself rotates about rndV around StringOrbitTargetObj at 200 degrees per second.
        if ((this.distToTarget > this.nearestDistance) && !this.duringRandomFlight)
        {
            this.moveDirection *= -1;
            this.moveDirection = this.transform.parent.TransformDirection(this.moveDirection);
            this.moveDirection *= this.speed;
            if (this.repositionStringOrbitTarget)
            {
                // Places the orbit point once per approach, up to 0.5 units from the string on
                // each axis.
                Vector3 orbitOffset = new Vector3(Random.Range(0.5f, 0.5f * -1), Random.Range(0.5f, 0.5f * -1), Random.Range(0.5f, 0.5f * -1));
                this.StringOrbitTargetObj.transform.position = this.transform.position + orbitOffset;
                this.repositionStringOrbitTarget = false;
            }
            this.StringOrbitTargetObj.transform.LookAt(this.followThisObject.transform);
            this.transform.RotateAround(this.StringOrbitTargetObj.transform.position, this.rndV, 200 * Time.deltaTime);
            this.transform.parent.Translate(this.moveDirection * Time.deltaTime, this.transform.parent);
        }
        else
        {
            // Orbits at 200 degrees per second around the target itself and arms a fresh orbit
            // point for the next approach.
            if (this.duringRandomFlight)
            {
                this.transform.RotateAround(this.followThisObject.transform.position, this.rndV, 200 * Time.deltaTime);
                this.repositionStringOrbitTarget = true;
            }
            else
            {
                // Reaching nearestDistance while not orbiting starts orbiting. Orbiting stays on
                // until startStringsFollowPlayer or stopStringsFollowPlayer clears it.
                if (this.duringRandomFlight && (this.distToTarget > this.nearestDistance))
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

    /// <summary>
    /// Counts steps of life. When stringLife passes maxStringLife, the string is paused, the
    /// spawner's spawnedAmount is lowered by one and the explosion emitter, if set, starts emitting.
    /// With maxStringLife 500, stringLife starts at 0 and the block runs once, on the 502nd call.
    /// </summary>
    public virtual void areWeDeadYet()
    {
        if ((this.stringLife > this.maxStringLife) && !this.deadCountSet)
        {
            this.takeABreak = true;
            this.deadCountSet = true;
            object spawnerControl = this.spawnedBy.gameObject.GetComponent("SpawnerControl");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnerControl, "spawnedAmount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawnerControl, "spawnedAmount"), 1));
            if (this.explosionEmitter != null)
            {
                this.explosionEmitter.particleEmitter.emit = true;
            }
            this.stringLife = 1;
        }
        this.stringLife = (this.stringLife + 1);
    }

    /// <summary>
    /// Picks a new orbit axis every randomizeFlightTime steps. flightTime is reset to 1 and then
    /// raised, so with randomizeFlightTime 100 the first change happens on the 102nd call and later
    /// ones every 100 calls.
    /// </summary>
    public virtual void isItTimeToChangeFlight()
    {
        if (this.flightTime > this.randomizeFlightTime)
        {
            this.rndV = new Vector3(Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f), Random.Range(1f * -1, 1f)).normalized;
            this.rndV2 = new Vector3(Random.Range(1.7f, 0.1f), Random.Range(1.7f, 0.1f), Random.Range(1.7f, 0.1f)).normalized;
            this.flightTime = 1;
        }
        this.flightTime = (this.flightTime + 1);
    }

    /// <summary>
    /// Runs every step while fire is held. If the string is within 6 units of the player and
    /// outside its orbit radius, it claims the pull for its spawner when nobody holds it. It
    /// follows the player only when the shared playerPullingSource is its own spawner, so only
    /// strings from the owning spawner get dragged.
    /// </summary>
    public virtual void startStringsFollowPlayer()
    {
        // The glow light is one scene object, so every string writes to it and the last one to run
        // in a step decides its state and colour.
        this.pullGlow.light.enabled = true;
        if (this.distToPlayer < 6)
        {
            if (this.distToPlayer > this.nearestDistance)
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
                    this.duringRandomFlight = false;
                    this.pullGlow.light.color = Color.blue;
                    this.nearestDistance = Random.Range(1.5f, 1.2f);
                }
            }
            else
            {
                // Yellow marks a string that is already within its orbit radius of the player.
                this.pullGlow.light.color = Color.yellow;
            }
        }
        else
        {
            // Beyond 6 units, a string being pulled by its spawner keeps following while either
            // the string or the player is still within maxLength of the source.
            if (((this.maxLength > this.distToSource) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerPullingSource"), this.spawnedBy)) || ((this.maxLength > this.distSourceToPlayer) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.pSharedVars, "playerPullingSource"), this.spawnedBy)))
            {
                return;
            }
            // Strings parked on a connector stay there; others return to idle at speed 2.8.
            if ((this.followThisObject != this.connectorObject1) && (this.followThisObject != this.connectorObject2))
            {
                this.followThisObject = this.idleObject;
                this.speed = 2.8f;
                this.pullGlow.light.color = Color.black;
            }
        }
    }

    /// <summary>
    /// Runs when fire is released. It frees the shared pull, then drops the string on connector 1
    /// or 2 if it is set and both the player and the string are within 3.5 units of it, checking
    /// connector 1 first. The chosen connector also becomes the spawner's idleObject in SpawnerDefinitions;
    /// otherwise the string goes back to its own idleObject.
    /// </summary>
    public virtual void stopStringsFollowPlayer()
    {
        this.duringRandomFlight = false;
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerIsPullingStrings", false);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.pSharedVars, "playerPullingSource", null);
        object spawnerDefinitions = this.spawnedBy.GetComponent("SpawnerDefinitions");
        if ((this.connectorObject1 != null) && (this.distPlayerToConnector1 < 3.5f) && (this.distToPlayer < 3.5f))
        {
            this.followThisObject = this.connectorObject1;
            Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnerDefinitions, "idleObject", this.connectorObject1);
        }
        else if ((this.connectorObject2 != null) && (this.distPlayerToConnector2 < 3.5f) && (this.distToPlayer < 3.5f))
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

    public virtual void Main()
    {
    }
}
