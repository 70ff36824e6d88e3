/*
 * Spawns copies of the stringProjectile prefab on a step interval and configures each one from the
 * SpawnerDefinitions component on the same object. Start must run before FixedUpdate: it caches
 * the WorldControl and StringTargetDragger components, skipping them in demo mode, and reads id.
 * Each FixedUpdate spawns if due and writes stringsNearCount into the world controller's slot for
 * this id. It also asks the dragger to return when nothing is near and spawning is off. When
 * enough strings are near, it records currentStringTarget as this spawner's docking target.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SpawnerControl : MonoBehaviour
{
	public bool demoMode;

	public bool randomColored;

	public bool spawnerEnabled;

	public GameObject stringProjectile;

	public int pauseTime;

	public int maxAmount;

	/// <summary>
	/// This is zero only until the first enabled step. After any spawn it is reset to 1 and then
	/// incremented, so between steps it is always at least 2.
	/// </summary>
	private int stepsSinceSpawn;

	public int spawnedAmount;

	public GameObject currentStringTarget;

	public GameObject currentIdleObject;

	public float randomSpawnPositionOffset;

	public int id;

	public int stringsNearCount;

	public int minNearCountToTriggerChange;

	private GameObject worldController;

	private object worldCtrl;

	private object gObjSource;

	private object draggerCtrl;

	public bool intervalSpawning;

	public SpawnerControl()
	{
		demoMode = false;
		randomColored = false;
		pauseTime = 5;
		maxAmount = 20;
		stepsSinceSpawn = 0;
		spawnedAmount = 0;
		randomSpawnPositionOffset = 1f;
		minNearCountToTriggerChange = 5;
	}

	public void Start()
	{
		if (!demoMode)
		{
			worldController = GameObject.Find("World Control");
			worldCtrl = worldController.GetComponent("WorldControl");
		}
		gObjSource = gameObject.GetComponent("SpawnerDefinitions");
		if (!demoMode)
		{
			draggerCtrl = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(gObjSource, "draggerObject"), "GetComponent", new object[] { "StringTargetDragger" }, typeof(MonoBehaviour));
		}
		id = ((int)(RuntimeServices.GetProperty(gObjSource, "id")));
	}

	public void FixedUpdate()
	{
		if (spawnerEnabled)
		{
			// By operator precedence this reads (interval passed and cap not reached) or first
			// step, so the very first spawn ignores maxAmount. With pauseTime 5, the checks after
			// a spawn see 2, 3, 4, 5, 6, and the spawn fires at 6: one spawn every pauseTime
			// steps.
			if (stepsSinceSpawn > pauseTime && spawnedAmount < maxAmount || stepsSinceSpawn == 0)
			{
				spawnString();
				stepsSinceSpawn = 1;
			}
			stepsSinceSpawn = checked(stepsSinceSpawn + 1);
		}
		if (!demoMode)
		{
			if (id == 1)
			{
				RuntimeServices.SetProperty(worldCtrl, "spawner1ConnectedStrings", stringsNearCount);
			}
			else if (id == 2)
			{
				RuntimeServices.SetProperty(worldCtrl, "spawner2ConnectedStrings", stringsNearCount);
			}
			else if (id == 3)
			{
				RuntimeServices.SetProperty(worldCtrl, "spawner3ConnectedStrings", stringsNearCount);
			}
			else if (id == 4)
			{
				RuntimeServices.SetProperty(worldCtrl, "spawner4ConnectedStrings", stringsNearCount);
			}
			else if (id == 5)
			{
				RuntimeServices.SetProperty(worldCtrl, "spawner5ConnectedStrings", stringsNearCount);
			}
			// Nothing near and spawning off sends the dragger home. The target check further down
			// can set the same flag back to false in this step, and that later write wins.
			if (stringsNearCount < 1 && !spawnerEnabled)
			{
				RuntimeServices.SetProperty(draggerCtrl, "returnToStart", true);
			}
			// The docking slot is cleared on every non-demo step and refilled below only while the
			// target condition holds, so the world controller sees null as soon as it stops
			// holding.
			if (id == 1)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking1ConnectedTo", null);
			}
			else if (id == 2)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking2ConnectedTo", null);
			}
			else if (id == 3)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking3ConnectedTo", null);
			}
			else if (id == 4)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking4ConnectedTo", null);
			}
			else if (id == 5)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking5ConnectedTo", null);
			}
		}
		// A target counts only when more than minNearCountToTriggerChange strings are near (with
		// the default 5, six or more). Its name must also differ from this spawner's parent, and
		// it must not be this spawner's own dragger object.
		if (currentStringTarget != null && stringsNearCount > minNearCountToTriggerChange && currentStringTarget.name != transform.parent.name && !RuntimeServices.EqualityOperator(currentStringTarget, RuntimeServices.GetProperty(gObjSource, "draggerObject")))
		{
			RuntimeServices.SetProperty(draggerCtrl, "returnToStart", false);
			if (id == 1)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking1ConnectedTo", currentStringTarget);
			}
			else if (id == 2)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking2ConnectedTo", currentStringTarget);
			}
			else if (id == 3)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking3ConnectedTo", currentStringTarget);
			}
			else if (id == 4)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking4ConnectedTo", currentStringTarget);
			}
			else if (id == 5)
			{
				RuntimeServices.SetProperty(worldCtrl, "docking5ConnectedTo", currentStringTarget);
			}
		}
	}

	public void spawnString()
	{
		GameObject projectile = null;
		// Each offset lies between -randomSpawnPositionOffset and +randomSpawnPositionOffset on x
		// and z, and y stays 0.
		Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(randomSpawnPositionOffset, randomSpawnPositionOffset * -1), 0, UnityEngine.Random.Range(randomSpawnPositionOffset, randomSpawnPositionOffset * -1));
		Color randomColor = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
		projectile = (GameObject)UnityEngine.Object.Instantiate(stringProjectile, transform.position, transform.rotation);
		// GetComponentInChildren also checks the projectile's root object. Each setting below is
		// read from SpawnerDefinitions at the moment of spawning.
		StringsFollowControl stringGeneratorScript = ((StringsFollowControl)(projectile.gameObject.GetComponentInChildren(typeof(StringsFollowControl))));
		stringGeneratorScript.demoMode = ((bool)(RuntimeServices.GetProperty(gObjSource, "demoMode")));
		stringGeneratorScript.targetIsDragger = ((bool)(RuntimeServices.GetProperty(gObjSource, "targetIsDragger")));
		stringGeneratorScript.id = ((int)(RuntimeServices.GetProperty(gObjSource, "id")));
		stringGeneratorScript.spawnedBy = gameObject;
		stringGeneratorScript.draggerObject = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "draggerObject"), typeof(GameObject)));
		stringGeneratorScript.sourceObject = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "sourceObject"), typeof(GameObject)));
		stringGeneratorScript.idleObject = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "idleObject"), typeof(GameObject)));
		stringGeneratorScript.spawnerIntersectCollider = ((GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "spawnerIntersectCollider"), typeof(GameObject)));
		stringGeneratorScript.sourceMesh = ((Transform)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "sourceMesh"), typeof(Transform)));
		stringGeneratorScript.maxLength = ((float)(RuntimeServices.GetProperty(gObjSource, "maxLength")));
		stringGeneratorScript.maxStringLife = ((int)(RuntimeServices.GetProperty(gObjSource, "maxStringLife")));
		stringGeneratorScript.randomizeFlightTime = ((int)(RuntimeServices.GetProperty(gObjSource, "randomizeFlightTime")));
		stringGeneratorScript.stringSpeed = ((float)(RuntimeServices.GetProperty(gObjSource, "stringSpeed")));
		stringGeneratorScript.followOrbitSpeed = ((int)(RuntimeServices.GetProperty(gObjSource, "followOrbitSpeed")));
		stringGeneratorScript.normalOrbitSpeed = ((int)(RuntimeServices.GetProperty(gObjSource, "normalOrbitSpeed")));
		stringGeneratorScript.followOrbitOffset = ((float)(RuntimeServices.GetProperty(gObjSource, "followOrbitOffset")));
		stringGeneratorScript.stringMaterial = ((Material)RuntimeServices.Coerce(RuntimeServices.GetProperty(gObjSource, "stringMaterial"), typeof(Material)));
		// The projectile is parented before the Translate. Translate moves in the projectile's own
		// axes, which match the spawner's rotation from Instantiate, so the random offset follows
		// the spawner's orientation.
		projectile.transform.parent = transform;
		projectile.transform.Translate(randomPosition);
		// This counts toward maxAmount and is not reset anywhere in this class.
		spawnedAmount = checked(spawnedAmount + 1);
	}

	public void Main()
	{
	}
}
