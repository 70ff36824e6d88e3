/*
 * Unit tests for the world state: WorldControl, WorldStarter, the two world-change behaviours and
 * the string spawner. The World01, World02 and Spawner helpers build a WorldControl marked active
 * but disabled, together with the objects each behaviour changes. The tests then connect dockings
 * through WorldControl's fields, run a number of steps and read back balance, colours, emitters,
 * cameras and flags. At 50 steps per second, a balance rate of 0.1 per step gives 5 per second.
 */
using UnityEngine;
using Xunit;

// The world: WorldControl, WorldStarter, WorldChange_world_01/02, SpawnerControl.
public class WorldTests : SceneTest
{
	[Fact]
	public void WorldControl_ActivatesDaWorldOnceTheSpawnAnimationPasses2_2s()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.worldSpawn1 = Make<Animation>("Spawn 1").gameObject;
		w.worldSpawn1.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		w.daWorld = new GameObject("daWorld");
		w.daWorld.active = false;
		w.daDisolver = new GameObject("Disolver").transform;
		w.debugGUI = Make<GUIText>("Debug GUI");
		w.worldBalance = 42;
		w.worldSpawn1.animation.Play("Take 001");
		Run(100);
		// The world is still inactive after 100 steps and active by step 120, around the 2.2 s
		// mark of the spawn clip.
		Assert.False(w.daWorld.active);
		Run(20);
		Assert.True(w.worldActive && w.daWorld.active);
		Assert.Equal("World Balance at: 42%", w.debugGUI.text);
	}

	[Fact]
	public void WorldControl_HidesTheSpawnsAndRestoresTheDisolverWhenTheAnimationEnds()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.worldSpawn1 = Make<Animation>("Spawn 1").gameObject;
		w.worldSpawn1.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		w.worldSpawn2 = new GameObject("Spawn 2");
		w.daWorld = new GameObject("daWorld");
		w.daDisolver = new GameObject("Disolver").transform;
		w.daDisolver.localScale = new Vector3(2, 2, 2);
		w.debugGUI = Make<GUIText>("Debug GUI");
		w.worldSpawn1.animation.Play("Take 001");
		Run(140);
		// While the 3 s spawn clip is still playing at step 140, the disolver is held at zero
		// scale and both spawns stay active.
		Assert.Equal(Vector3.zero, w.daDisolver.localScale);
		Assert.True(w.worldSpawn1.active && w.worldSpawn2.active);
		Run(20);
		// After the clip ends, the disolver gets back its saved scale of 2 and both spawns are
		// hidden.
		Assert.Equal(new Vector3(2, 2, 2), w.daDisolver.localScale);
		Assert.False(w.worldSpawn1.active || w.worldSpawn2.active);
	}

	[Fact]
	public void WorldControl_KeepsTheBalanceAtZeroOrMoreAndLoadsTheNextLevelWhenAsked()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.worldSpawn1 = Make<Animation>("Spawn 1").gameObject;
		w.worldSpawn1.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		w.daDisolver = new GameObject("Disolver").transform;
		w.debugGUI = Make<GUIText>("Debug GUI");
		w.worldBalance = -5;
		w.nextLevelID = 3;
		Run(2);
		// A negative balance is clamped to 0 within two steps, and the debug text shows the
		// clamped value.
		Assert.Equal(0, w.worldBalance);
		Assert.Equal("World Balance at: 0%", w.debugGUI.text);
		Assert.Equal(0, Application.loadedLevel);
		w.loadNextLevel = true;
		Run(1);
		// Setting loadNextLevel loads the level whose number is in nextLevelID.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void WorldStarter_AClickActivatesBothSpawnersAndPlaysThemThenHidesItself()
	{
		MainCamera();
		Make<WorldControl>("World Control").enabled = false;
		WorldStarter s = Make<WorldStarter>("World Starter", typeof(Collider), typeof(AudioSource));
		s.spawner1 = Make<Animation>("Spawn 1").gameObject;
		s.spawner2 = Make<Animation>("Spawn 2").gameObject;
		s.spawner1.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		s.spawner2.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		s.spawner1.active = s.spawner2.active = false;
		Engine.mousePosition = new Vector3(512, 384, 0);
		Engine.SetMouseButton(0, true);
		Run(1);
		Assert.True(s.spawner1.active && s.spawner2.active);
		Assert.True(s.spawner1.animation.IsPlaying("Take 001") && s.spawner2.animation.IsPlaying("Take 001"));
		// The starter is still active on the click step and has hidden itself within the next 120
		// steps.
		Assert.True(s.gameObject.active);
		Run(120);
		Assert.False(s.gameObject.active);
	}

	[Fact]
	public void WorldStarter_GrowsToMaxSizeOnceWorldReadyPlayingItsSoundOnce()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		WorldStarter s = Make<WorldStarter>("World Starter", typeof(AudioSource));
		s.spawner1 = Make<Animation>("Spawn 1").gameObject;
		s.spawner1.animation.AddClip(new AnimationClip { length = 3 }, "Take 001");
		s.maxSize = 2;
		AudioClip sound = new AudioClip();
		s.audio.clip = sound;
		Run(2);
		// Before worldReady the scale stays at 1 and no sound plays.
		Assert.Equal(1, s.transform.localScale.x);
		Assert.Null(s.audio.lastPlayed);
		w.worldReady = true;
		Run(1);
		Assert.Same(sound, s.audio.lastPlayed);
		s.audio.clip = new AudioClip();
		Run(10);
		// Replacing the clip does not cause a second play, so the sound is played only once.
		Assert.Same(sound, s.audio.lastPlayed);
		Assert.Equal(64f / 27, s.transform.localScale.x, 4);
	}

	// World Control, active and held, with WorldChange_world_01, docking 2 and the two cameras.
	WorldChange_world_01 World01()
	{
		WorldControl w = Make<WorldControl>("World Control", typeof(AudioSource));
		w.enabled = false;
		// WorldControl is disabled but marked active, so the world-change behaviour runs as if the
		// world had spawned.
		w.worldActive = true;
		WorldChange_world_01 c = w.gameObject.AddComponent<WorldChange_world_01>();
		w.possibleDocking2 = new GameObject("Docking 2");
		w.camera2 = new GameObject("Camera 2");
		w.camera3 = new GameObject("Camera 3");
		return c;
	}

	[Fact]
	public void WorldChange_world_01_Docking1OnDocking2GrowsTheTreesAndAddsBalance()
	{
		WorldChange_world_01 c = World01();
		WorldControl w = c.GetComponent<WorldControl>();
		c.increaseSound = new AudioClip();
		c.trees = Make<treesGrow>("Trees", typeof(Animation)).gameObject;
		c.trees.animation.AddClip(new AnimationClip { length = 1 }, "grow");
		w.docking1ConnectedTo = w.possibleDocking2;
		Run(50);
		// Docking 1 on docking 2 adds 0.1 per step, so 50 steps give a balance of 5.
		Assert.Equal(5, w.worldBalance, 3);
		Assert.Equal("grow", c.trees.animation.lastPlayed);
		Assert.Same(c.increaseSound, w.audio.lastPlayed);
	}

	[Fact]
	public void WorldChange_world_01_CapsAt100PointsAndTakesThemBackOnDisconnect()
	{
		WorldChange_world_01 c = World01();
		WorldControl w = c.GetComponent<WorldControl>();
		c.decreaseSound = new AudioClip();
		c.trees = Make<treesGrow>("Trees", typeof(Animation)).gameObject;
		c.trees.animation.AddClip(new AnimationClip { length = 1 }, "grow");
		c.trees.animation.AddClip(new AnimationClip { length = 1 }, "shrink");
		w.docking1ConnectedTo = w.possibleDocking2;
		Run(1100);
		// At 0.1 per step the balance reaches 100 after about 1000 steps and then stays there.
		Assert.InRange(w.worldBalance, 99.9f, 100.1f);
		float full = w.worldBalance;
		Run(10);
		Assert.Equal(full, w.worldBalance);
		w.docking1ConnectedTo = null;
		Run(1);
		// Disconnecting plays the shrink clip and the decrease sound, and 1100 more steps bring
		// the balance back to about 0.
		Assert.Equal("shrink", c.trees.animation.lastPlayed);
		Assert.Same(c.decreaseSound, w.audio.lastPlayed);
		Run(1100);
		Assert.InRange(w.worldBalance, -0.05f, 0.05f);
	}

	[Fact]
	public void WorldChange_world_01_RunsTheCamera2ThenCamera3SequenceWhileBalanceIsAbove1()
	{
		WorldChange_world_01 c = World01();
		WorldControl w = c.GetComponent<WorldControl>();
		w.cameraCtrlEnabled = true;
		w.camera2.active = false;
		c.trees = new GameObject("Trees");
		w.docking1ConnectedTo = w.possibleDocking2;
		// After 5 steps the balance is only 0.5, so no camera has switched. It passes 1 after 10
		// steps, and camera 2 is on by step 20 with camera control taken away.
		Run(5);
		Assert.True(w.cameraCtrlEnabled);
		Assert.False(w.camera2.active || w.camera3.active);
		Run(15);
		Assert.True(w.camera2.active);
		Assert.False(w.cameraCtrlEnabled);
		Run(250);
		Assert.True(w.camera3.active);
		Assert.False(w.camera2.active);
		// Camera 3 replaces camera 2 after about 250 more steps. After another 250 both are off
		// and camera control is back.
		Run(250);
		Assert.False(w.camera2.active || w.camera3.active);
		Assert.True(w.cameraCtrlEnabled);
	}

	// World Control, active and held, with WorldChange_world_02, its three dockings and every object
	// it changes; both spawners are held.
	WorldChange_world_02 World02()
	{
		WorldControl w = Make<WorldControl>("World Control", typeof(AudioSource));
		w.enabled = false;
		w.worldActive = true;
		WorldChange_world_02 c = w.gameObject.AddComponent<WorldChange_world_02>();
		w.possibleDocking1 = new GameObject("Docking 1");
		w.possibleDocking2 = new GameObject("Docking 2");
		w.possibleDocking3 = new GameObject("Docking 3");
		c.water = Make<MeshRenderer>("Water").gameObject;
		c.waterUG = Make<MeshRenderer>("UG").gameObject;
		c.pipeIntoWater = Make<ParticleEmitter>("In").gameObject;
		c.pipeIntoOutside = Make<ParticleEmitter>("Out").gameObject;
		// Both spawners are disabled so that their own update does not run. The test reads only
		// their spawnerEnabled flags.
		SpawnerControl ws = Make<SpawnerControl>("WS"), ts = Make<SpawnerControl>("TS");
		ws.enabled = ts.enabled = false;
		c.waterSpawner = ws.gameObject;
		c.treeSpawner = ts.gameObject;
		c.waterDragger = new GameObject("WD");
		c.treeDragger = new GameObject("TD");
		c.smog = Make<ParticleAnimator>("Smog", typeof(ParticleEmitter)).gameObject;
		c.factorySmog = Make<ParticleAnimator>("Factory").gameObject;
		c.trees = new GameObject("Trees");
		return c;
	}

	[Fact]
	public void WorldChange_world_02_TheTreeDockingEnablesTheTreeSpawnerAndAddsItsPoints()
	{
		WorldChange_world_02 c = World02();
		WorldControl w = c.GetComponent<WorldControl>();
		SpawnerControl ws = c.waterSpawner.GetComponent<SpawnerControl>(), ts = c.treeSpawner.GetComponent<SpawnerControl>();
		w.docking1ConnectedTo = w.possibleDocking2;
		Run(300);
		Assert.True(ts.spawnerEnabled && c.treeDragger.active);
		Assert.True(ws.spawnerEnabled && c.waterDragger.active);
		Assert.False(c.pipeIntoWater.particleEmitter.emit);
		// Docking 1 on docking 2 enables both spawners and draggers, leaves the pipe into the
		// water off and adds 50 points over 300 steps.
		Assert.InRange(w.worldBalance, 49.9f, 50.1f);
	}

	[Fact]
	public void WorldChange_world_02_Docking3OnDocking1TurnsTheWaterGreenAndSwitchesThePipes()
	{
		WorldChange_world_02 c = World02();
		WorldControl w = c.GetComponent<WorldControl>();
		SpawnerControl ws = c.waterSpawner.GetComponent<SpawnerControl>();
		c.greenWater = Color.green;
		Run(100);
		Assert.Equal(Color.white, c.water.renderer.material.color);
		w.docking3ConnectedTo = w.possibleDocking1;
		Run(150);
		Assert.Equal(Color.green, c.water.renderer.material.color);
		Assert.Equal(Color.green, c.waterUG.renderer.material.color);
		// Docking 3 on docking 1 turns both waters green, disables the water spawner and its
		// dragger, and moves emission from the outside pipe to the water pipe. The balance ends
		// near 0.
		Assert.False(ws.spawnerEnabled || c.waterDragger.active);
		Assert.True(c.pipeIntoWater.particleEmitter.emit);
		Assert.False(c.pipeIntoOutside.particleEmitter.emit);
		Assert.InRange(w.worldBalance, -0.11f, 0.11f);
	}

	[Fact]
	public void WorldChange_world_02_TheSmogDockingWhitensTheSmogThenStopsItAndGraysItOnDisconnect()
	{
		WorldChange_world_02 c = World02();
		WorldControl w = c.GetComponent<WorldControl>();
		c.smogWhite = Color.white;
		c.smogGray = Color.red;
		ParticleAnimator smog = c.smog.GetComponent<ParticleAnimator>();
		// The alpha of the fifth colour key is set to 0.5 so the assertions can show that colour
		// changes keep it.
		smog.colorAnimation[4].a = 0.5f;
		w.docking1ConnectedTo = w.possibleDocking3;
		Run(1);
		Assert.Equal(new Color(1, 1, 1, 0.5f), smog.colorAnimation[4]);
		Assert.Equal(new Color(1, 1, 1, 0.5f), c.factorySmog.GetComponent<ParticleAnimator>().colorAnimation[4]);
		Assert.True(c.smog.particleEmitter.emit);
		Run(901);
		// The smog stops emitting between 1 and 902 steps after connecting.
		Assert.False(c.smog.particleEmitter.emit);
		w.docking1ConnectedTo = null;
		Run(1);
		// Disconnecting switches the smog to the gray colour (red here, to tell it apart) and
		// restarts emission.
		Assert.Equal(new Color(1, 0, 0, 0.5f), smog.colorAnimation[4]);
		Assert.True(c.smog.particleEmitter.emit);
	}

	// A spawner with its definitions, a held dragger and a held string prefab; World Control held.
	SpawnerControl Spawner()
	{
		Make<WorldControl>("World Control").enabled = false;
		SpawnerDefinitions d = Make<SpawnerDefinitions>("Spawner", typeof(SpawnerControl));
		SpawnerControl s = d.GetComponent<SpawnerControl>();
		StringTargetDragger g = Make<StringTargetDragger>("Dragger");
		g.enabled = false;
		d.draggerObject = g.gameObject;
		s.stringProjectile = Make<StringsFollowControl>("String").gameObject;
		s.stringProjectile.GetComponent<StringsFollowControl>().enabled = false;
		// The string is registered as the prefab the spawner copies, and its follow logic is
		// disabled.
		Engine.Prefab(s.stringProjectile);
		return s;
	}

	[Fact]
	public void SpawnerControl_SpawnsAStringHandingItTheDefinitions()
	{
		SpawnerControl s = Spawner();
		SpawnerDefinitions d = s.GetComponent<SpawnerDefinitions>();
		d.maxStringLife = 77;
		s.spawnerEnabled = true;
		Run(1);
		// Exactly one string is spawned as a child of the spawner, and it carries the spawner's
		// definitions and dragger.
		StringsFollowControl f = (StringsFollowControl)Assert.Single(s.GetComponentsInChildren(typeof(StringsFollowControl)));
		Assert.Equal(77, f.maxStringLife);
		Assert.Same(s.gameObject, f.spawnedBy);
		Assert.Same(d.draggerObject, f.draggerObject);
	}

	[Fact]
	public void SpawnerControl_SpawnsEveryPauseTimeStepsUpToMaxAmount()
	{
		SpawnerControl s = Spawner();
		s.spawnerEnabled = true;
		s.maxAmount = 3;
		Run(5);
		Assert.Equal(1, s.spawnedAmount);
		Run(1);
		// The first string appears within 5 steps and the second on step 6. After 100 more steps
		// there are 3, the cap set by maxAmount.
		Assert.Equal(2, s.spawnedAmount);
		Run(100);
		Assert.Equal(3, s.GetComponentsInChildren(typeof(StringsFollowControl)).Length);
	}

	[Fact]
	public void SpawnerControl_ReportsNearStringsConnectsAboveTheMinimumAndSendsTheDraggerBack()
	{
		SpawnerControl s = Spawner();
		SpawnerDefinitions d = s.GetComponent<SpawnerDefinitions>();
		StringTargetDragger g = d.draggerObject.GetComponent<StringTargetDragger>();
		WorldControl w = GameObject.Find("World Control").GetComponent<WorldControl>();
		s.transform.parent = new GameObject("Station").transform;
		d.id = 2;
		s.currentStringTarget = new GameObject("Docking");
		s.stringsNearCount = 5;
		g.returnToStart = true;
		Run(1);
		// With id 2, the near count is reported as spawner2ConnectedStrings. Five strings are not
		// enough to connect the docking.
		Assert.Equal(5, w.spawner2ConnectedStrings);
		Assert.Null(w.docking2ConnectedTo);
		Assert.True(g.returnToStart);
		s.stringsNearCount = 6;
		Run(1);
		// Six strings connect the target and stop the dragger from returning.
		Assert.Same(s.currentStringTarget, w.docking2ConnectedTo);
		Assert.False(g.returnToStart);
		s.currentStringTarget.name = "Station";
		Run(1);
		// A target with the same name as the spawner's parent, or the dragger itself, is not
		// connected.
		Assert.Null(w.docking2ConnectedTo);
		s.currentStringTarget = g.gameObject;
		Run(1);
		Assert.Null(w.docking2ConnectedTo);
		s.stringsNearCount = 0;
		s.spawnerEnabled = true;
		Run(1);
		Assert.False(g.returnToStart);
		s.spawnerEnabled = false;
		Run(1);
		// With no near strings, the dragger is sent back only once the spawner is disabled.
		Assert.True(g.returnToStart);
	}
}
