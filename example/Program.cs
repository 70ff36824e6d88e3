/*
 * The start: builds the world level in code, as loading its scene would, and plays it through the
 * engine stand-in's frame loop with scripted mouse input. A click on the world starter makes the
 * world; the dragger is dragged to a docking; the strings gather there, the docking connects and
 * the world balance rises. Each turn of that story is printed as the scripts compute it.
 */
using System;
using UnityEngine;

public static class Example
{
	static Camera mainCamera;

	public static int Main()
	{
		Engine.Reset();

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 20, 0);
		cameraObject.transform.rotation = Quaternion.Euler(90, 0, 0);
		mainCamera = cameraObject.AddComponent<Camera>();
		new GameObject("01_Player Strings Target");

		GameObject control = new GameObject("World Control");
		WorldControl world = control.AddComponent<WorldControl>();
		WorldChange_world_01 change = control.AddComponent<WorldChange_world_01>();
		control.AddComponent<AudioSource>();
		change.increaseSound = Clip("increase", 0.1f);
		change.decreaseSound = Clip("decrease", 0.1f);
		world.camera2 = new GameObject("Camera 2");
		world.camera3 = new GameObject("Camera 3");
		world.worldSpawn1 = Animated("World Spawn 1", "Take 001", 3);
		world.worldSpawn2 = Animated("World Spawn 2", "Take 001", 3);
		world.worldSpawn1.active = world.worldSpawn2.active = false;
		world.daDisolver = new GameObject("Disolver").transform;
		world.debugGUI = new GameObject("Debug GUI").AddComponent<GUIText>();
		world.possibleDocking1 = Make("Docking 1", new Vector3(0, 0, 8), null);
		world.possibleDocking2 = Make("Docking 2", new Vector3(5, 0, 0), null);
		world.possibleDocking1.AddComponent<stringsTargetDefinitions>();
		world.possibleDocking2.AddComponent<stringsTargetDefinitions>();
		change.trees = new GameObject("Trees");
		for (int i = 1; i <= 3; i++)
		{
			GameObject tree = Animated("Tree " + i, "grow", 1);
			tree.animation.AddClip(new AnimationClip { length = 1 }, "shrink");
			tree.AddComponent<treesGrow>();
			tree.transform.parent = change.trees.transform;
		}

		GameObject starterObject = Make("World Starter", new Vector3(0, 0, -6), null);
		starterObject.AddComponent<Collider>();
		starterObject.AddComponent<AudioSource>();
		WorldStarter starter = starterObject.AddComponent<WorldStarter>();
		starter.spawner1 = world.worldSpawn1;
		starter.spawner2 = world.worldSpawn2;
		starter.maxSize = 2;

		// One spawner station, part of the world that the spawn animation brings in.
		world.daWorld = new GameObject("daWorld");
		Transform station = Make("Tree Station", new Vector3(-5, 3.5f, 0), world.daWorld.transform).transform;
		GameObject spawnerObject = Make("Spawner", new Vector3(-5, 0, 0), station);
		GameObject draggerObject = Make("Dragger", new Vector3(-5, 0, 0), station);
		SpawnerDefinitions definitions = spawnerObject.AddComponent<SpawnerDefinitions>();
		definitions.id = 1;
		definitions.sourceObject = Make("Source", new Vector3(-5, 0, 0), station);
		definitions.idleObject = Make("Idle", new Vector3(-5, 1, 0), station);
		definitions.idleObject.AddComponent<stringsTargetDefinitions>();
		definitions.draggerObject = draggerObject;
		definitions.stringMaterial = new Material(Shader.Find("Particles/Additive"));
		SpawnerControl spawner = spawnerObject.AddComponent<SpawnerControl>();
		spawner.spawnerEnabled = true;
		spawner.stringProjectile = StringPrefab();

		draggerObject.AddComponent<Collider>();
		draggerObject.AddComponent<MeshRenderer>();
		draggerObject.AddComponent<AudioSource>();
		StringTargetDragger dragger = draggerObject.AddComponent<StringTargetDragger>();
		dragger.id = 1;
		dragger.mySpawner = spawnerObject;
		dragger.lineHelpers = Make("Line Helpers", new Vector3(-5, 0, 0), draggerObject.transform);
		dragger.soundPickup = Clip("pickup", 0.3f);
		dragger.soundDrop = Clip("drop", 0.3f);
		dragger.soundConnect = Clip("connect", 0.5f);
		dragger.soundDisconnect = Clip("disconnect", 0.5f);
		world.daWorld.SetActiveRecursively(false);

		// Click the world starter, then wait for the spawn animation to bring the world in.
		Click(ScreenPoint(starterObject.transform.position), true);
		Click(ScreenPoint(starterObject.transform.position), false);
		if (!StepUntil(() => world.worldActive, 500)) return Fail("the world did not become active");
		Console.WriteLine("world active");

		// Drag the dragger over to the second docking and let go.
		Vector3 from = ScreenPoint(draggerObject.transform.position), to = ScreenPoint(new Vector3(4, 0, 0));
		Click(from, true);
		for (int i = 1; i <= 25; i++) Click(from + (to - from) * (i / 25f), true);
		Click(to, false);
		if (!StepUntil(() => dragger.isDockedTo != null, 500)) return Fail("the dragger did not dock");
		Console.WriteLine("dragger docked to " + dragger.isDockedTo.name);

		int near = 0;
		if (!StepUntil(() =>
		{
			if (spawner.stringsNearCount != near) Console.WriteLine("strings near: " + (near = spawner.stringsNearCount));
			return world.docking1ConnectedTo != null;
		}, 2000)) return Fail("the docking did not connect");
		Console.WriteLine("docking 1 connected to " + world.docking1ConnectedTo.name);

		// The balance rises until WorldChange_world_01 has added its points.
		float shown = 0, last = -1;
		StepUntil(() =>
		{
			if (world.worldBalance >= shown + 10)
			{
				Console.WriteLine(world.debugGUI.text);
				shown += 10;
			}
			bool done = world.worldBalance == last;
			last = world.worldBalance;
			return done;
		}, 1500);
		Console.WriteLine("balance reached: " + world.debugGUI.text);
		return world.worldBalance > 99.9f ? 0 : Fail("the balance stopped at " + world.worldBalance);
	}

	static GameObject Make(string name, Vector3 position, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	static GameObject Animated(string name, string clip, float length)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Animation>().AddClip(new AnimationClip { length = length }, clip);
		return go;
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	// The string projectile: a root whose child flies, trails and circles an orbit target.
	static GameObject StringPrefab()
	{
		GameObject root = new GameObject("String");
		GameObject light = Make("String Light", Vector3.zero, root.transform);
		light.AddComponent<TrailRenderer>();
		StringsFollowControl follow = light.AddComponent<StringsFollowControl>();
		follow.StringOrbitTargetObj = Make("String Orbit Target", Vector3.zero, root.transform);
		Engine.Prefab(root);
		return root;
	}

	// Where a world point shows on the screen of the main camera.
	static Vector3 ScreenPoint(Vector3 world)
	{
		Vector3 local = Quaternion.Inverse(mainCamera.transform.rotation) * (world - mainCamera.transform.position);
		float tan = (float)Math.Tan(mainCamera.fieldOfView * Math.PI / 360);
		return new Vector3((local.x / (local.z * tan * Screen.width / Screen.height) + 1) * Screen.width / 2, (local.y / (local.z * tan) + 1) * Screen.height / 2, 0);
	}

	static void Click(Vector3 position, bool down)
	{
		Engine.mousePosition = position;
		Engine.SetMouseButton(0, down);
		Engine.Frame();
	}

	static bool StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			if (done()) return true;
			Engine.Frame();
		}
		return done();
	}

	static int Fail(string why)
	{
		Console.WriteLine("stopped: " + why);
		return 1;
	}
}
