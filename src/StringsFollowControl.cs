/*
 * Moves a "string" object toward a target and then orbits it, and keeps shared counters on the
 * SpawnerControl of the object that spawned it. Each FixedUpdate ages the string with areWeDeadYet
 * and stops all movement once it is past maxStringLife or too far from its source. Otherwise it
 * picks a stop distance from the target's orbit range, refreshes the distances, sometimes picks a
 * new orbit axis, chooses a target (the dragger, or whatever the dragger is docked to), and moves.
 * Movement switches between an approach phase, which translates the parent and circles a jittered
 * pivot, and an orbit phase, which rotates around the target. The spawner's stringsNearCount,
 * spawnedAmount, currentStringTarget and currentIdleObject are written here through Boo late
 * binding. Start must run first, since it resolves the world controller, the spawner and the
 * dragger.
 */
using System;
using System.Runtime;
using System.Reflection;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StringsFollowControl : MonoBehaviour
{
    /// <summary>
    /// In demo mode no world lookups or target selection happen, so the string follows idleObject,
    /// set in Start, unless another script assigns followThisObject.
    /// </summary>
    public bool demoMode = false;
    public bool targetIsDragger = false;
    public int id;
    public float stringSpeed = 2F;
    public GameObject draggerObject;
    public GameObject sourceObject;
    public GameObject playerObject;
    public Transform sourceMesh;
    public GameObject idleObject;
    public GameObject possibleDocking1;
    public GameObject possibleDocking2;
    public GameObject possibleDocking3;
    public GameObject possibleDocking4;
    public GameObject possibleDocking5;
    public GameObject spawnedBy;
    public GameObject explosionEmitter;
    public GameObject StringOrbitTargetObj;
    public GameObject spawnerIntersectCollider;
    /// <summary>
    /// Once distToSource goes past this while the string is not orbiting, takeABreak freezes the
    /// string.
    /// </summary>
    public float maxLength;
    /// <summary>
    /// Counted in FixedUpdate steps, because stringLife grows by one per step.
    /// </summary>
    public int maxStringLife;
    public int randomizeFlightTime;
    public int followOrbitSpeed = 200;
    public int normalOrbitSpeed = 200;
    /// <summary>
    /// Half-size of the cube within which the approach pivot is placed around the string.
    /// </summary>
    public float followOrbitOffset = 0.5F;
    public Material stringMaterial;
    private GameObject worldController;
    private System.Object worldCtrl;
    private Vector3 moveDirection = Vector3.zero;
    public GameObject followThisObject;
    private GameObject pullGlow;
    private GameObject mCamera;

    
    /// <summary>
    /// True while orbiting the target and false while approaching it; moveThisString switches
    /// between the two.
    /// </summary>
    private bool duringRandomFlight = false;
    /// <summary>
    /// Once this is set, FixedUpdate stops after the life check. Nothing in this class sets it back
    /// to false.
    /// </summary>
    private bool takeABreak = false;
    private int flightTime = 0;
    private int stringLife = 0;
    private Vector3 rndV;
    private Vector3 rndV2;
    private float nearestDistance;
    private System.Object pSharedVars;
    private System.Object spawnControlVars;
    /// <summary>
    /// Set during orbiting, so that the next approach picks one new pivot and then keeps it.
    /// </summary>
    private bool repositionStringOrbitTarget = true;
    private GameObject targetIntersectCollider;
    /// <summary>
    /// Makes sure this string adds itself to stringsNearCount at most once and removes itself only
    /// after adding.
    /// </summary>
    private bool counterSet = false;
    /// <summary>
    /// Makes sure spawnedAmount is reduced only once when the string dies.
    /// </summary>
    private bool deadCountSet = false;
    private System.Object spawner;
    private System.Object draggerCtrl;


    #region Cached variables for calculation  
    /// <summary>
    /// The maxOrbit of each docking target, read once in Start. A slot left null keeps its range at
    /// 0.
    /// </summary>
    public float d1closestRange;
    public float d2closestRange;
    public float d3closestRange;
    public float d4closestRange;
    private float d5closestRange;
    private float distToPlayer;
    private float distToSource;
    private float distSourceToPlayer;
    private float distPlayerToConnector1;
    private float distPlayerToConnector2;
    public float distToDocking1;
    public float distToDocking2;
    public float distToDocking3;
    public float distToDocking4;
    public float distToDocking5;
    private float distToTarget;
    #endregion


    public virtual void Start()
    {
        if (!demoMode)
        {
            worldController = GameObject.Find("World Control");
            worldCtrl = worldController.GetComponent("WorldControl");
            playerObject = GameObject.Find("01_Player Strings Target");
            mCamera = GameObject.Find("Main Camera");
        }
        // Both fields refer to the same SpawnerControl component, because spawnedBy.gameObject is
        // spawnedBy itself.
        spawnControlVars = spawnedBy.GetComponent("SpawnerControl");
        spawner = spawnedBy.gameObject.GetComponent("SpawnerControl");
        draggerCtrl = draggerObject.GetComponent("StringTargetDragger");
        // A random unit axis for orbiting: each component is drawn from -1 to 1 and the vector is
        // then normalized.
        rndV = new Vector3(UnityEngine.Random.Range(1F * -1, 1F), UnityEngine.Random.Range(1F * -1, 1F), UnityEngine.Random.Range(1F * -1, 1F)).normalized;
        System.Object thisTrail = this.GetComponent(typeof(TrailRenderer));
        Boo.Lang.Runtime.RuntimeServices.SetProperty(thisTrail, "material", stringMaterial);        
        // The starting target. In normal mode, generateFlightTarget replaces it on every step.
        followThisObject = idleObject;
        

        if (!demoMode)
        {            
            // The docking objects are copied from the world controller only here, so later changes
            // there are not picked up.
            possibleDocking1 = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "possibleDocking1"), typeof(GameObject))));
            possibleDocking2 = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "possibleDocking2"), typeof(GameObject))));
            possibleDocking3 = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "possibleDocking3"), typeof(GameObject))));
            possibleDocking4 = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "possibleDocking4"), typeof(GameObject))));
            possibleDocking5 = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "possibleDocking5"), typeof(GameObject))));
            if (possibleDocking1 != null)
            {
                d1closestRange = RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.GetProperty(possibleDocking1.GetComponent("stringsTargetDefinitions"), "maxOrbit")));
            }
            if (possibleDocking2 != null)
            {
                d2closestRange = RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.GetProperty(possibleDocking2.GetComponent("stringsTargetDefinitions"), "maxOrbit")));
            }
            if (possibleDocking3 != null)
            {
                d3closestRange = RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.GetProperty(possibleDocking3.GetComponent("stringsTargetDefinitions"), "maxOrbit")));
            }
            if (possibleDocking4 != null)
            {
                d4closestRange = RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.GetProperty(possibleDocking4.GetComponent("stringsTargetDefinitions"), "maxOrbit")));
            }
            if (possibleDocking5 != null)
            {
                d5closestRange = RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.GetProperty(possibleDocking5.GetComponent("stringsTargetDefinitions"), "maxOrbit")));
            }

        }
    }
    public virtual void OnTriggerEnter(Collider hit)
    {
    }

    public virtual void calculateDistances()
    {
        // Recomputed on every step, before the flight and movement decisions that compare against
        // it.
        distToSource = Vector3.Distance(sourceObject.transform.position, transform.position);
        if (!demoMode)
        {
            if (possibleDocking1 != null) { distToDocking1 = Vector3.Distance(transform.position, possibleDocking1.transform.position); }
            if (possibleDocking2 != null) { distToDocking2 = Vector3.Distance(transform.position, possibleDocking2.transform.position); }
            if (possibleDocking3 != null) { distToDocking3 = Vector3.Distance(transform.position, possibleDocking3.transform.position); }
            if (possibleDocking4 != null) { distToDocking4 = Vector3.Distance(transform.position, possibleDocking4.transform.position); }
            if (possibleDocking5 != null) { distToDocking5 = Vector3.Distance(transform.position, possibleDocking5.transform.position); }
        }
        // followThisObject must not be null at this point, because its transform is read.
        distToTarget = Vector3.Distance(followThisObject.transform.position, transform.position);
    }
    public virtual void FixedUpdate()
    {
        if (followThisObject == spawnedBy) { print("weeeeuuuuuu eeeeeuuuuuu "); }
        // The life check runs before the break test. So after death, the explosion emitter is set
        // to emit again on every step.
        areWeDeadYet();
        if (takeABreak)
        {
            return;
        }
        if (followThisObject == draggerObject)
        {
            // The dragger uses a fixed stop distance of 0.2 units instead of an orbit range.
            nearestDistance = 0.2F;
        }
        else
        {
            System.Object targetProperties = followThisObject.GetComponent("stringsTargetDefinitions");
            // The stop distance is redrawn on every step between the target's maxOrbit and
            // minOrbit, so the threshold for switching between approach and orbit varies from
            // frame to frame.
            nearestDistance = RuntimeServices.UnboxSingle(UnityRuntimeServices.Invoke(typeof(UnityEngine.Random), "Range", new System.Object[]
            {
                Boo.Lang.Runtime.RuntimeServices.GetProperty(targetProperties, "maxOrbit"),
                Boo.Lang.Runtime.RuntimeServices.GetProperty(targetProperties, "minOrbit")
            }, typeof(MonoBehaviour)));
            targetIntersectCollider = ((GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(targetProperties, "targetIntersectCollider"), typeof(GameObject))));
        }
        calculateDistances();
        isItTimeToChangeFlight();
        // This stop applies only while approaching. An orbiting string can drift beyond maxLength
        // without freezing.
        if (maxLength < distToSource && !duringRandomFlight)
        {
            takeABreak = true;
        }
        if (!demoMode)
        {
            generateFlightTarget();
        }
        moveThisString();
        // The target and idle object are published to the spawner on every step, including the
        // step where takeABreak was just set.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnControlVars, "currentStringTarget", followThisObject);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnControlVars, "currentIdleObject", idleObject);
    }
    
    public virtual void generateFlightTarget()
    {
        if (Input.GetMouseButton(0) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings")))
        {
            followThisObject = draggerObject;
        }
        // The result is to follow the object the dragger is docked to when isDockedTo is set, and
        // otherwise the dragger itself.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(draggerCtrl, "isDockedTo"), null))
        {
            followThisObject = (GameObject)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(draggerCtrl, "isDockedTo"), typeof(GameObject)));
        } else { followThisObject = draggerObject; }        
        // A string never targets its own spawner's parent and falls back to the dragger. spawnedBy
        // must therefore have a parent.
        if (followThisObject.name == spawnedBy.transform.parent.name) { followThisObject = draggerObject; }
        // A string counts as "near" while it orbits a docked target that is not its home. It adds
        // one to stringsNearCount when it starts and takes one away when the condition stops
        // holding.
        if (followThisObject != null && followThisObject != draggerObject && followThisObject.name != spawnedBy.transform.parent.name && duringRandomFlight)
        {
        if (!counterSet)
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnControlVars, "stringsNearCount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawnControlVars, "stringsNearCount"), 1));
                counterSet = true;
            }

        }
        else
        {
            if (counterSet)
            {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnControlVars, "stringsNearCount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawnControlVars, "stringsNearCount"), 1));
                counterSet = false;
            }
        }
    }
    public virtual void moveThisString()
    {
        moveDirection = new Vector3(0F, 0F, 0F);
        // This vector points from the target to the string. The approach branch flips it so that
        // it points toward the target.
        moveDirection = this.transform.position - followThisObject.transform.position;
        moveDirection = Vector3.Normalize(moveDirection);
        if (takeABreak)
        {
            return;
        }
        // Approach phase. Example: distToTarget 3 and nearestDistance 1 means the parent keeps
        // moving toward the target.
        if (distToTarget > nearestDistance && !duringRandomFlight)
        {
            moveDirection = moveDirection * -1;
            moveDirection = transform.parent.TransformDirection(moveDirection);
            // Scaling by stringSpeed, and later by deltaTime, moves the parent stringSpeed units
            // per second.
            moveDirection = moveDirection * stringSpeed;
            if (repositionStringOrbitTarget)
            {
                // Each axis is drawn between followOrbitOffset and its negative. With 0.5, the
                // pivot lies within 0.5 units of the string on each axis.
                Vector3 offsetOrbitVec = new Vector3(UnityEngine.Random.Range(followOrbitOffset, followOrbitOffset * -1), UnityEngine.Random.Range(followOrbitOffset, followOrbitOffset * -1), UnityEngine.Random.Range(followOrbitOffset, followOrbitOffset * -1));
                StringOrbitTargetObj.transform.position = transform.position + offsetOrbitVec;
                repositionStringOrbitTarget = false;
            }
            // The string circles the pivot at followOrbitSpeed degrees per second while its parent
            // translates, which gives a spiralling approach.
            transform.RotateAround(StringOrbitTargetObj.transform.position, rndV, followOrbitSpeed * UnityEngine.Time.deltaTime);
            transform.parent.Translate(moveDirection * UnityEngine.Time.deltaTime, transform.parent);


        }
        else if (duringRandomFlight && Input.GetMouseButton(0) && !demoMode && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "playerIsPullingStrings")) && distToTarget > nearestDistance)
        {
            // While orbiting, if the player holds the mouse, is pulling strings, and the target is
            // out of range, the orbit ends and the next step approaches again.
            duringRandomFlight = false;
        }
        else if (duringRandomFlight)
        {
            // Orbits the target at normalOrbitSpeed degrees per second about rndV. It also arms a
            // new approach pivot for later.
            transform.RotateAround(followThisObject.transform.position, rndV, normalOrbitSpeed * UnityEngine.Time.deltaTime);
            repositionStringOrbitTarget = true;

        }
        else if(duringRandomFlight && distToTarget > nearestDistance) { duringRandomFlight = false; }
        else if (!duringRandomFlight)
        {
            // Reached when the string is within nearestDistance and not orbiting, so arriving
            // starts the orbit phase on the next step.
            duringRandomFlight = true;
        }
    }
    public virtual void areWeDeadYet()
    {
        // The comparison is strict. With maxStringLife 100, steps 1 to 101 raise stringLife to
        // 101, and the string dies on step 102.
        if ( stringLife > maxStringLife )
        {
            takeABreak = true;
            if (!deadCountSet)
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(spawner, "spawnedAmount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawner, "spawnedAmount"), 1));
                deadCountSet = true;                
                // FixedUpdate returns before generateFlightTarget once takeABreak is set, so this
                // is the only place a dead string gives back its near count.
                if (counterSet)
                {
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnControlVars, "stringsNearCount", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(spawnControlVars, "stringsNearCount"), 1));
                }
            }
            if (explosionEmitter != null)
            {
                explosionEmitter.particleEmitter.emit = true;
            }
        }
        else
        {
            stringLife = stringLife + 1;
        }
    }

    public virtual void isItTimeToChangeFlight()
    {
        // With randomizeFlightTime 50, the first new axis comes on the 52nd call and then on every
        // 50th call after that, because the counter restarts at 1 and is then incremented.
        if (flightTime > randomizeFlightTime)
        {
            rndV = new Vector3(UnityEngine.Random.Range(1F * -1, 1F), UnityEngine.Random.Range(1F * -1, 1F), UnityEngine.Random.Range(1F * -1, 1F)).normalized;
            rndV2 = new Vector3(UnityEngine.Random.Range(1.7F, 0.1F), UnityEngine.Random.Range(1.7F, 0.1F), UnityEngine.Random.Range(1.7F, 0.1F)).normalized;
            flightTime = 1;
        }
        flightTime = flightTime + 1;
    }
    public virtual void Main()
    {
    }
}
