/*
 * Tests the string controllers, draggers, docking changes and mesh crumble scaler in small scenes.
 * DockedString builds a StringsFollowControl idling at a docking its dragger holds. PlayerString
 * builds a PlayerStringController with a player pull target, and OrbitString builds an
 * OrbitStringController centred on its spawner. Tests then set input and fields, run frames, and
 * check distances to targets, the object a string follows, spawner counts, docking links in
 * WorldControl, and the shader and mesh changes of the crumbling objects. Distances are checked as
 * ranges because strings end up circling their targets rather than sitting on them.
 */
using UnityEngine;
using Xunit;

// The strings, their draggers and the dockings they change.
public class StringTests : SceneTest
{
	// A string of a held spawner, idle at docking 1 (5, 0, 0), which its held dragger is docked to.
	StringsFollowControl DockedString()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		// The docking carries stringsTargetDefinitions and is registered as docking 1.
		GameObject dock = w.possibleDocking1 = Make<stringsTargetDefinitions>("Docking").gameObject;
		dock.transform.position = new Vector3(5, 0, 0);
		SpawnerControl sp = Make<SpawnerControl>("Spawner");
		// Spawner and dragger are disabled so they do not act on their own. The string only reads
		// their fields.
		sp.enabled = false;
		sp.transform.parent = new GameObject("Station").transform;
		StringTargetDragger d = Make<StringTargetDragger>("Dragger");
		d.enabled = false;
		d.isDockedTo = dock;
		StringsFollowControl s = Make<StringsFollowControl>("Light", typeof(TrailRenderer));
		(s.StringOrbitTargetObj = new GameObject("Orbit")).transform.parent = s.transform.parent = new GameObject("String").transform;
		// The spawner is both the string's owner and its source.
		s.spawnedBy = s.sourceObject = sp.gameObject;
		s.draggerObject = d.gameObject;
		s.idleObject = dock;
		s.maxLength = 15;
		return s;
	}

	[Fact]
	public void StringsFollowControl_FliesToTheDraggersDockingAndCountsItselfNear()
	{
		StringsFollowControl s = DockedString();
		SpawnerControl sp = s.spawnedBy.GetComponent<SpawnerControl>();
		// A long life keeps the string alive through the 300 frames.
		s.maxStringLife = 2500;
		Run(300);
		// The string ends circling the docking 0.5 to 1.6 away, and its spawner counts it as near.
		Assert.InRange(Vector3.Distance(s.transform.position, s.idleObject.transform.position), 0.5f, 1.6f);
		Assert.Equal(1, sp.stringsNearCount);
	}

	[Fact]
	public void StringTargetDragger_DraggedNearADockingSnapsToItAndDocks()
	{
		Camera cam = MainCamera();
		cam.transform.position = new Vector3(0, 20, 0);
		// The camera looks straight down from 20 above, so horizontal mouse moves map onto world
		// x.
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		GameObject dock = w.possibleDocking1 = new GameObject("Docking");
		dock.transform.position = new Vector3(5, 0, 0);
		StringTargetDragger d = Make<StringTargetDragger>("Dragger", typeof(Collider), typeof(MeshRenderer), typeof(AudioSource));
		d.transform.parent = new GameObject("Station").transform;
		d.id = 1;
		d.mySpawner = Make<SpawnerDefinitions>("Spawner").gameObject;
		d.lineHelpers = new GameObject("Lines");
		d.soundPickup = new AudioClip();
		d.soundDrop = new AudioClip();
		d.soundConnect = new AudioClip();
		Engine.mousePosition = new Vector3(512, 384, 0);
		// Pressing at the centre picks up the dragger at the origin and plays soundPickup.
		Engine.SetMouseButton(0, true);
		Run(1);
		Assert.Same(d.soundPickup, d.audio.lastPlayed);
		// 150 pixels to the right drags it to about x 4.5, close to the docking at 5.
		Engine.mousePosition = new Vector3(662, 384, 0);
		Run(1);
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.Same(d.soundDrop, d.audio.lastPlayed);
		Assert.InRange(d.transform.position.x, 4.4f, 4.6f);
		// Over 50 frames it snaps onto the docking. Its id of 1 makes it fill dragger1ConnectedTo.
		Run(50);
		Assert.Same(dock, d.isDockedTo);
		Assert.Same(dock, w.dragger1ConnectedTo);
		Assert.Same(d.soundConnect, d.audio.lastPlayed);
	}

	// The main camera, the player's pull target at player, its glow and a held spawner.
	SpawnerDefinitions PlayerAndSpawner(Vector3 player)
	{
		MainCamera();
		// The pull target is found by this name. The orbit tests read playerIsPullingStrings from
		// its SharedGameVars.
		Make<SharedGameVars>("01_Player Strings Target").transform.position = player;
		Make<Light>("StringPull Glow");
		SpawnerDefinitions def = Make<SpawnerDefinitions>("Spawner", typeof(SpawnerControl));
		def.GetComponent<SpawnerControl>().enabled = false;
		return def;
	}

	// That scene with one string of the spawner, as the spawner makes it.
	PlayerStringController PlayerString(Vector3 player)
	{
		SpawnerDefinitions def = PlayerAndSpawner(player);
		PlayerStringController s = Make<PlayerStringController>("Light", typeof(TrailRenderer));
		(s.StringOrbitTargetObj = new GameObject("Orbit")).transform.parent = s.transform.parent = new GameObject("String").transform;
		s.spawnedBy = s.sourceObject = def.gameObject;
		// The spawner shares the idle object, so a drop onto a connector shows up in the spawner's
		// idleObject.
		s.idleObject = def.idleObject = Make<stringsTargetDefinitions>("Idle").gameObject;
		s.maxLength = 15;
		s.maxStringLife = 2500;
		return s;
	}

	[Fact]
	public void PlayerStringController_Fire1PullsItToThePlayerAndDropsItOnConnector1()
	{
		PlayerStringController s = PlayerString(new Vector3(4, 0, 0));
		s.connectorObject1 = Make<stringsTargetDefinitions>("Connector 1").gameObject;
		// Connector 1 is 2 from the player.
		s.connectorObject1.transform.position = new Vector3(4, 0, 2);
		Engine.SetMouseButton(0, true);
		// 150 frames of Fire1 pull the string to within 0.5 to 1.6 of the player.
		Run(150);
		Assert.InRange(Vector3.Distance(s.transform.position, s.playerObject.transform.position), 0.5f, 1.6f);
		Engine.SetMouseButton(0, false);
		// One frame after release the string follows connector 1, and the spawner's idle object
		// becomes connector 1 as well.
		Run(1);
		Assert.Same(s.connectorObject1, s.followThisObject);
		Assert.Same(s.connectorObject1, s.spawnedBy.GetComponent<SpawnerDefinitions>().idleObject);
	}

	[Fact]
	public void PlayerStringController_ReleasedAwayFromTheConnectorsFliesBackToItsIdleObject()
	{
		PlayerStringController s = PlayerString(new Vector3(4, 0, 0));
		s.idleObject.transform.position = new Vector3(-4, 0, 0);
		(s.connectorObject1 = new GameObject("Connector 1")).transform.position = new Vector3(4, 0, 10);
		(s.connectorObject2 = new GameObject("Connector 2")).transform.position = new Vector3(4, 0, -10);
		Engine.SetMouseButton(0, true);
		Run(150);
		Engine.SetMouseButton(0, false);
		Run(400);
		// After release the string returns to its idle object and circles it 0.9 to 1.5 away.
		Assert.Same(s.idleObject, s.followThisObject);
		Assert.InRange(Vector3.Distance(s.transform.position, s.idleObject.transform.position), 0.9f, 1.5f);
	}

	// The same scene with one orbit string of the spawner, idle at the spawner and connected to it.
	OrbitStringController OrbitString(Vector3 player)
	{
		SpawnerDefinitions def = PlayerAndSpawner(player);
		OrbitStringController s = Make<OrbitStringController>("Light", typeof(TrailRenderer));
		// The spawner plays all five roles, so the string circles it when not pulled.
		s.spawnedBy = s.sourceObject = s.idleObject = s.connectorObject1 = s.connectorObject2 = def.gameObject;
		s.maxLength = 15;
		s.maxStringLife = 2500;
		return s;
	}

	[Fact]
	public void OrbitStringController_Fire1PullsTheStringToThePlayer()
	{
		OrbitStringController s = OrbitString(new Vector3(4, 0, 0));
		SharedGameVars v = GameObject.Find("01_Player Strings Target").GetComponent<SharedGameVars>();
		s.minOrbitRange = 1;
		// With the orbit range set to 1 to 1.5, the pulled string is expected 0.5 to 1.6 from the
		// player.
		s.maxOrbitRange = 1.5f;
		Engine.SetMouseButton(0, true);
		Run(150);
		Assert.True(v.playerIsPullingStrings);
		Assert.InRange(Vector3.Distance(s.transform.position, v.transform.position), 0.5f, 1.6f);
		// Released in a frame with no physics step: the next step frees the pull.
		ReleaseInAFrameWithNoPhysicsStep(0);
		Assert.False(v.playerIsPullingStrings);
	}

	[Fact]
	public void StringsDockingChange_ConnectedCrumblesXAndZWithTheDiffuseShader()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		StringsDockingChange c = Make<StringsDockingChange>("Docking 2", typeof(MeshFilter), typeof(MeshRenderer));
		c.meshCrumbleThisObject = c.gameObject;
		// A one-vertex mesh makes a change in each axis visible.
		Mesh mesh = c.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0.3f, 0.6f, 0.9f) } };
		Run(1);
		// While unconnected, the object shows Transparent/Diffuse.
		Assert.Equal("Transparent/Diffuse", c.renderer.material.shader.name);
		// The link is matched by name: a new object named Docking 2 in slot 1 counts as this
		// docking being connected.
		w.docking1ConnectedTo = new GameObject("Docking 2");
		Run(3);
		Vector3 p = mesh.vertices[0];
		Assert.NotEqual(0.3f, p.x);
		Assert.Equal(0.6f, p.y);
		// Crumbling moves x and z but leaves y alone, and the shader switches to Diffuse.
		Assert.NotEqual(0.9f, p.z);
		Assert.Equal("Diffuse", c.renderer.material.shader.name);
	}

	[Fact]
	public void MeshCrumbleScaler_GrowsToRescaleFactorWhileSpawner1TargetsIt()
	{
		MeshCrumbleScaler m = Make<MeshCrumbleScaler>("Docking");
		m.modifyThisObject = new GameObject("Tree");
		SpawnerControl s1 = Make<SpawnerControl>("Spawner 1"), s2 = Make<SpawnerControl>("Spawner 2");
		s1.enabled = s2.enabled = false;
		m.spawner1 = s1.gameObject;
		m.spawner2 = s2.gameObject;
		// Spawner 1 aims its strings at this docking, while spawner 2 aims at itself.
		s1.currentStringTarget = m.gameObject;
		s2.currentStringTarget = s2.gameObject;
		m.resizeSpeed = 0.05f;
		Run(100);
		Vector3 s = m.modifyThisObject.transform.localScale;
		// 100 frames at resizeSpeed 0.05 grow x and z to about 3.
		Assert.InRange(s.x, 2.99f, 3.06f);
		Assert.InRange(s.z, 2.99f, 3.06f);
	}

	// The rules the jobs rest on.
	[Fact]
	public void StringsFollowControl_UncountsWhenUndockedAndDiesAfterMaxStringLife()
	{
		StringsFollowControl s = DockedString();
		WorldControl w = GameObject.Find("World Control").GetComponent<WorldControl>();
		SpawnerControl sp = s.spawnedBy.GetComponent<SpawnerControl>();
		StringTargetDragger d = s.draggerObject.GetComponent<StringTargetDragger>();
		// Three strings are counted, so the death of this one must take the count to 2.
		sp.spawnedAmount = 3;
		s.maxStringLife = 650;
		Run(300);
		d.isDockedTo = null;
		// Undocking the dragger removes the string from the near count within one frame.
		Run(1);
		Assert.Equal(0, sp.stringsNearCount);
		Engine.SetMouseButton(0, w.playerIsPullingStrings = true);
		Run(300);
		// With pulling held, the string ends within 0.3 of the origin and is still alive after 601
		// frames.
		Assert.InRange(s.transform.position.magnitude, 0, 0.3f);
		Assert.Equal(3, sp.spawnedAmount);
		Run(60);
		Vector3 p = s.transform.position;
		Run(5);
		Assert.Equal(p, s.transform.position);
		// A life of 650 runs out within the next 60 frames: the string stops moving and the count
		// drops from 3 to 2.
		Assert.Equal(2, sp.spawnedAmount);
		Assert.Equal(0, sp.stringsNearCount);
	}

	[Fact]
	public void StringTargetDragger_OutsideMinDistRangeGoesBackToStartUndocked()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		(w.possibleDocking1 = new GameObject("Docking")).transform.position = new Vector3(5, 0, 0);
		StringTargetDragger d = Make<StringTargetDragger>("Dragger", typeof(MeshRenderer), typeof(AudioSource));
		d.transform.parent = new GameObject("Station").transform;
		d.transform.parent.position = new Vector3(0, 3.5f, -2);
		// 2.8 from the docking at 5 is outside the docking range.
		d.transform.position = new Vector3(2.2f, 0, 0);
		d.id = 1;
		d.mySpawner = Make<SpawnerDefinitions>("Spawner").gameObject;
		Run(400);
		Assert.Null(d.isDockedTo);
		// The dragger stays undocked and goes back to within 1 of (0, 0, -2), below its station.
		Assert.InRange(Vector3.Distance(d.transform.position, new Vector3(0, 0, -2)), 0, 1);
	}

	[Fact]
	public void StringTargetDragger_ReturnsToStartOnceWorldReadyAndBlinksOnlyWhileFree()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		GameObject dock = w.possibleDocking1 = new GameObject("Docking");
		dock.transform.position = new Vector3(5, 0, 0);
		StringTargetDragger d = Make<StringTargetDragger>("Dragger", typeof(MeshRenderer), typeof(AudioSource));
		d.transform.parent = new GameObject("Station").transform;
		d.transform.parent.position = new Vector3(1, 4, 2);
		// Placed on the docking, it docks within 2 frames.
		d.transform.position = dock.transform.position;
		d.id = 1;
		d.mySpawner = Make<SpawnerDefinitions>("Spawner").gameObject;
		d.soundDisconnect = new AudioClip();
		Run(2);
		Assert.Same(dock, d.isDockedTo);
		d.returnToStart = true;
		Run(5);
		// returnToStart waits for worldReady. Five frames later it is still docked and still
		// white, since it does not blink while docked.
		Assert.Same(dock, d.isDockedTo);
		Assert.Equal(Color.white, d.renderer.material.color);
		w.worldReady = true;
		// Once the world is ready, 1300 frames undock it, clear the request, bring it to its start
		// and play soundDisconnect.
		Run(1300);
		Assert.Null(d.isDockedTo);
		Assert.False(d.returnToStart);
		Assert.InRange(Vector3.Distance(d.transform.position, new Vector3(1, 0.5f, 2)), 0, 0.1f);
		Assert.Same(d.soundDisconnect, d.audio.lastPlayed);
		Color c = d.renderer.material.color;
		Run(1);
		// While free, its colour changes from frame to frame.
		Assert.NotEqual(c, d.renderer.material.color);
	}

	[Fact]
	public void PlayerStringController_DropsOnConnector2WhenConnector1IsBeyond3_5()
	{
		PlayerStringController s = PlayerString(new Vector3(2, 0, 0));
		(s.connectorObject1 = new GameObject("Connector 1")).transform.position = new Vector3(2, 0, 4);
		(s.connectorObject2 = new GameObject("Connector 2")).transform.position = new Vector3(2, 0, -3);
		Engine.SetMouseButton(0, true);
		Run(1);
		// Released in a frame with no physics step: the next step drops it.
		ReleaseInAFrameWithNoPhysicsStep(0);
		Assert.Same(s.connectorObject2, s.spawnedBy.GetComponent<SpawnerDefinitions>().idleObject);
		Assert.Same(s.connectorObject2, s.followThisObject);
	}

	[Fact]
	public void PlayerStringController_PausesOnAForeignTriggerButNotOnItsTargetsCollider()
	{
		// A plain object with this name and no SharedGameVars.
		new GameObject("01_Player Strings Target");
		SpawnerControl sp = Make<SpawnerControl>("Spawner");
		sp.enabled = false;
		PlayerStringController s = Make<PlayerStringController>("Light", typeof(TrailRenderer), typeof(Collider));
		(s.StringOrbitTargetObj = new GameObject("Orbit")).transform.parent = s.transform.parent = new GameObject("String").transform;
		s.transform.localScale = Vector3.one * 0.2f;
		s.spawnedBy = s.sourceObject = sp.gameObject;
		stringsTargetDefinitions idle = Make<stringsTargetDefinitions>("Idle", typeof(Collider));
		idle.transform.position = new Vector3(6, 0, 0);
		// The idle trigger is 4 wide around x 6, spanning 4 to 8. The string comes to circle
		// inside it.
		idle.transform.localScale = Vector3.one * 4;
		idle.GetComponent<Collider>().isTrigger = true;
		// The idle object is also its own targetIntersectCollider, so touching it does not pause
		// the string, which keeps moving.
		s.idleObject = idle.targetIntersectCollider = idle.gameObject;
		s.maxLength = 15;
		s.maxStringLife = 2500;
		Run(300);
		Vector3 p = s.transform.position;
		Assert.InRange(p.x, 4.4f, 7.6f);
		Run(1);
		Assert.NotEqual(p, s.transform.position);
		Collider rock = Make<Collider>("Rock");
		rock.isTrigger = true;
		rock.transform.position = s.transform.position;
		Run(1);
		p = s.transform.position;
		Run(5);
		// A foreign trigger on the string holds it still for 5 frames.
		Assert.Equal(p, s.transform.position);
	}

	[Fact]
	public void PlayerStringController_ReleasedNearThePlayerWithoutConnectorsGoesBackToIdle()
	{
		PlayerStringController s = PlayerString(new Vector3(4, 0, 0));
		Engine.SetMouseButton(0, true);
		Run(150);
		Engine.SetMouseButton(0, false);
		Run(2);
		// With no connectors, a release near the player goes back to the idle object within 2
		// frames.
		Assert.Same(s.idleObject, s.followThisObject);
	}

	[Fact]
	public void StringControllers_DieAfterMaxStringLifeAndUncountThemselvesOnce()
	{
		PlayerStringController s = PlayerString(Vector3.zero);
		s.maxStringLife = 5;
		OrbitStringController o = Make<OrbitStringController>("Orbit Light", typeof(TrailRenderer));
		o.spawnedBy = o.sourceObject = o.idleObject = o.connectorObject1 = o.connectorObject2 = s.spawnedBy;
		o.maxLength = 15;
		o.maxStringLife = 5;
		SpawnerControl sp = s.spawnedBy.GetComponent<SpawnerControl>();
		sp.spawnedAmount = 3;
		Run(30);
		// Both strings of the spawner die within 30 frames, each subtracting once, so 3 becomes 1.
		Assert.Equal(1, sp.spawnedAmount);
	}

	[Fact]
	public void StringsFollowControl_InDemoModeKeepsOrbitingItsIdleObjectWhileTheMouseIsHeld()
	{
		SpawnerControl sp = Make<SpawnerControl>("Spawner");
		sp.enabled = false;
		StringsFollowControl s = Make<StringsFollowControl>("Light", typeof(TrailRenderer));
		(s.StringOrbitTargetObj = new GameObject("Orbit")).transform.parent = s.transform.parent = new GameObject("String").transform;
		// In demo mode, holding the mouse does not pull the string. It keeps circling its idle
		// object at (3, 0, 0).
		s.demoMode = true;
		s.spawnedBy = s.sourceObject = sp.gameObject;
		s.draggerObject = new GameObject("Dragger");
		(s.idleObject = Make<stringsTargetDefinitions>("Idle").gameObject).transform.position = new Vector3(3, 0, 0);
		s.maxLength = 15;
		s.maxStringLife = 2500;
		Engine.SetMouseButton(0, true);
		Run(200);
		Assert.InRange(Vector3.Distance(s.transform.position, s.idleObject.transform.position), 0.5f, 1.6f);
	}

	[Fact]
	public void OrbitStringController_DoesNotPullBeyond6Units()
	{
		OrbitStringController s = OrbitString(new Vector3(7, 0, 0));
		SharedGameVars v = GameObject.Find("01_Player Strings Target").GetComponent<SharedGameVars>();
		Engine.SetMouseButton(0, true);
		Run(150);
		Assert.False(v.playerIsPullingStrings);
		// At 7 from the player nothing is pulled, and the string stays near the spawner at the
		// origin.
		Assert.InRange(s.transform.position.x, -1.6f, 1.6f);
	}

	[Fact]
	public void StringsDockingChange_WithChildsSwitchesEachChildsShader()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		StringsDockingChange c = Make<StringsDockingChange>("Docking 3");
		c.meshCrumbleThisObject = c.gameObject;
		c.thisObjectHasChilds = true;
		MeshFilter k1 = Make<MeshFilter>("Kid 1", typeof(MeshRenderer)), k2 = Make<MeshFilter>("Kid 2", typeof(MeshRenderer));
		k1.transform.parent = c.transform;
		k2.transform.parent = c.transform;
		k1.mesh = new Mesh { vertices = new[] { new Vector3(0.3f, 0.6f, 0.9f) } };
		k2.mesh = new Mesh { vertices = new[] { new Vector3(2, 7, 2) } };
		// A link named Docking 4 does not match this Docking 3, so the children stay transparent
		// and unchanged.
		w.docking5ConnectedTo = new GameObject("Docking 4");
		Run(2);
		Assert.Equal("Transparent/Diffuse", k1.renderer.material.shader.name);
		Assert.Equal("Transparent/Diffuse", k2.renderer.material.shader.name);
		Assert.Equal(0.3f, k1.mesh.vertices[0].x);
		// Renaming the slot 5 link to match switches both children to Diffuse and crumbles them.
		w.docking5ConnectedTo = new GameObject("Docking 3");
		Run(2);
		Assert.Equal("Diffuse", k1.renderer.material.shader.name);
		Assert.Equal("Diffuse", k2.renderer.material.shader.name);
		Assert.NotEqual(0.3f, k1.mesh.vertices[0].x);
		// The second child's y keeps its 7, because crumbling leaves y alone.
		Assert.Equal(7, k2.mesh.vertices[0].y);
	}

	[Fact]
	public void MeshCrumbleScaler_CrumblesWhileSpawner2TargetsItAndShrinksBackWhenNeither()
	{
		MeshCrumbleScaler m = Make<MeshCrumbleScaler>("Docking");
		Mesh mesh = (m.modifyThisObject = new GameObject("Tree")).AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0.3f, 0.6f, 0.9f) } };
		SpawnerControl s1 = Make<SpawnerControl>("Spawner 1"), s2 = Make<SpawnerControl>("Spawner 2");
		s1.enabled = s2.enabled = false;
		m.spawner1 = s1.gameObject;
		m.spawner2 = s2.gameObject;
		s1.currentStringTarget = m.gameObject;
		s2.currentStringTarget = s2.gameObject;
		m.resizeSpeed = 0.05f;
		Run(100);
		// Growing for spawner 1 leaves the mesh's vertices untouched.
		Assert.Equal(new Vector3(0.3f, 0.6f, 0.9f), mesh.vertices[0]);
		s1.currentStringTarget = s1.gameObject;
		s2.currentStringTarget = m.gameObject;
		Run(5);
		Assert.InRange(m.modifyThisObject.transform.localScale.x, 2.99f, 3.06f);
		Vector3 v = mesh.vertices[0];
		// When spawner 2 targets the docking, all three axes of the vertex move within 5 frames
		// while the scale stays near 3.
		Assert.True(v.x != 0.3f && v.y != 0.6f && v.z != 0.9f);
		s2.currentStringTarget = s2.gameObject;
		Run(100);
		// With neither spawner targeting it, 100 frames shrink it back to about 1.
		Assert.InRange(m.modifyThisObject.transform.localScale.x, 0.94f, 1.001f);
	}
}
