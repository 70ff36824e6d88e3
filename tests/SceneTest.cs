using System;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and builds the objects its job needs, as a scene would.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
	}

	// An object named as the scripts look it up, with its components; returns the first.
	protected static T Make<T>(string name, params Type[] more) where T : Component
	{
		GameObject go = new GameObject(name);
		T first = go.AddComponent<T>();
		foreach (Type type in more) go.AddComponent(type);
		return first;
	}

	// "Main Camera" at z -10 looking along +z: the screen centre (512, 384) looks at the origin.
	protected static Camera MainCamera()
	{
		Camera camera = Make<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	// Lets a mouse button go in a frame with no physics step, as at a high frame rate, then runs a
	// frame with one.
	protected static void ReleaseInAFrameWithNoPhysicsStep(int button)
	{
		Engine.SetMouseButton(button, false);
		Engine.physicsSteps = 0;
		Run(1);
		Engine.physicsSteps = 1;
		Run(1);
	}
}
