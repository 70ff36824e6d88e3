// Stand-in for the Unity 3.x engine (UnityEngine.dll): the frame loop that starts and steps the
// scripts, its clock, device input, physics queries and the application calls. The host (the
// example or a test) builds a scene in code and drives it through Engine; the rest is Unity's API.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// The host's side: run a frame, set the device input, start again from an empty scene.
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static int frame;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject mouseTarget;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static bool[] mouse = new bool[3], mouseBefore = new bool[3];
		internal static HashSet<string> keys = new HashSet<string>(), keysBefore = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static bool quitAsked;
		// Physics steps in the next frames: 0 makes a frame with no FixedUpdate, as at a high frame
		// rate.
		public static int physicsSteps = 1;

		public static void SetMouseButton(int button, bool down)
		{
			mouse[button] = down;
		}

		public static void SetKey(string key, bool down)
		{
			if (down) keys.Add(key);
			else keys.Remove(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		// Keeps an object and its children out of the scene, as a prefab to Instantiate.
		public static void Prefab(GameObject prefab)
		{
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
		}

		public static void Reset()
		{
			scene.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			mouseTarget = null;
			frame = 0;
			mouse = new bool[3];
			mouseBefore = new bool[3];
			keys.Clear();
			keysBefore.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.showCursor = true;
			quitAsked = false;
			physicsSteps = 1;
			Application.loadedLevel = 0;
			Random.generator = new System.Random(0);
			RenderTexture.active = null;
			RenderSettings.fog = false;
			RenderSettings.fogColor = RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			RenderSettings.fogDensity = RenderSettings.flareStrength = RenderSettings.haloStrength = 0;
		}

		// One frame: FixedUpdate, physics and triggers, mouse events, Update, coroutines and
		// Invoke, animation, LateUpdate, then OnPreRender and OnPostRender for each camera.
		public static void Frame()
		{
			for (int step = 0; step < physicsSteps; step++)
			{
				Each("FixedUpdate");
				foreach (Rigidbody body in Active<Rigidbody>())
				{
					body.velocity.y -= 9.81f * Time.deltaTime;
					body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				}
				Triggers();
			}
			StartPending();
			MouseEvents();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.active) coroutines.Remove(c);
				else if (frame >= c.resumeFrame && Time.time + 1e-4f >= c.resumeAt) c.Step();
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time + 1e-4f < i.time) continue;
				invokes.Remove(i);
				if (i.owner && i.owner.gameObject.active) Call(i.owner, i.methodName, null);
			}
			foreach (Animation a in Active<Animation>())
			{
				// The default clip starts by itself the first time the loop meets its Animation.
				if (a.playAutomatically && a.clip && !a.autoPlayed)
				{
					a.autoPlayed = true;
					foreach (KeyValuePair<string, AnimationState> named in a.states) if (named.Value.clip == a.clip) a.Play(named.Key);
				}
				foreach (AnimationState state in a.states.Values)
				{
					if (!state.playing) continue;
					state.time += Time.deltaTime;
					if (state.time < state.length) continue;
					state.playing = false;
					state.time = 0;
				}
			}
			Each("LateUpdate");
			foreach (Camera c in Active<Camera>())
			{
				if (!c.enabled) continue;
				SendMessage(c.gameObject, "OnPreRender", null);
				SendMessage(c.gameObject, "OnPostRender", null);
			}
			Array.Copy(mouse, mouseBefore, 3);
			keysBefore = new HashSet<string>(keys);
			frame++;
		}

		static List<T> Active<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in scene.ToArray())
				if (go.active) foreach (Component c in go.components) if (c is T) found.Add((T)c);
			return found;
		}

		internal static List<Collider> Colliders()
		{
			return Active<Collider>();
		}

		static void StartPending()
		{
			for (bool started = true; started; )
			{
				started = false;
				foreach (MonoBehaviour b in Active<MonoBehaviour>())
				{
					if (b.started || !b.enabled || !b.gameObject.active || !b) continue;
					b.started = started = true;
					Call(b, "Start", null);
				}
			}
		}

		static void Each(string message)
		{
			StartPending();
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (b.started && b.enabled && b.gameObject.active && b) Call(b, message, null);
		}

		static void Triggers()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					now.Add((a, b));
					SendMessage(a.gameObject, message, b);
					SendMessage(b.gameObject, message, a);
				}
			}
			touching = now;
		}

		static void MouseEvents()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0))
			{
				// A GUITexture covers its localScale of the screen, centred at its position in
				// screen fractions, and takes the click before any collider.
				mouseTarget = null;
				foreach (GUITexture g in Active<GUITexture>())
				{
					Vector3 p = g.transform.position, size = g.transform.localScale;
					if (!mouseTarget && g.enabled && Mathf.Abs(mousePosition.x - p.x * Screen.width) < size.x * Screen.width / 2 && Mathf.Abs(mousePosition.y - p.y * Screen.height) < size.y * Screen.height / 2) mouseTarget = g.gameObject;
				}
				if (!mouseTarget) mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit) ? hit.collider.gameObject : null;
				if (mouseTarget) SendMessage(mouseTarget, "OnMouseDown", null);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (mouseTarget) SendMessage(mouseTarget, "OnMouseUp", null);
				mouseTarget = null;
			}
			else if (mouse[0] && mouseTarget)
			{
				SendMessage(mouseTarget, "OnMouseDrag", null);
			}
		}

		// Calls the method of that name, private ones too, on every enabled behaviour of an
		// active object.
		internal static void SendMessage(GameObject go, string message, object parameter)
		{
			if (!go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && b) Call(b, message, parameter);
			}
		}

		static void Call(MonoBehaviour b, string message, object parameter)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == message);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { parameter });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// A component class by name, from any loaded assembly.
		internal static Type FindType(string className)
		{
			if (!types.ContainsKey(className))
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					foreach (Type t in assembly.GetTypes())
						if (t.Name == className && typeof(Component).IsAssignableFrom(t)) types[className] = t;
			}
			return types[className];
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * 0.02f; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float timeSinceLevelLoad { get { return time; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }

		public static bool GetMouseButton(int button) { return Engine.mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return Engine.mouse[button] && !Engine.mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !Engine.mouse[button] && Engine.mouseBefore[button]; }

		// Fire1 is mouse button 0, Fire3 mouse button 2, Jump the space key.
		static bool Button(string buttonName, bool before)
		{
			if (buttonName == "Jump") return (before ? Engine.keysBefore : Engine.keys).Contains("space");
			return (before ? Engine.mouseBefore : Engine.mouse)[buttonName == "Fire1" ? 0 : 2];
		}

		public static bool GetButton(string buttonName) { return Button(buttonName, false); }
		public static bool GetButtonUp(string buttonName) { return !Button(buttonName, false) && Button(buttonName, true); }

		public static float GetAxis(string axisName)
		{
			float value;
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyDown(string name) { return Engine.keys.Contains(name) && !Engine.keysBefore.Contains(name); }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int loadedLevel;

		// The player's data folder, which is always there.
		public static string dataPath { get { return System.IO.Directory.CreateDirectory(AppContext.BaseDirectory + "Data").FullName; } }

		// Loading a scene is the host's part: the level asked for is recorded.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
		}

		public static void Quit()
		{
			Engine.quitAsked = true;
		}
	}

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		// The nearest box that the ray enters within distance; a ray starting inside a box
		// does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Engine.Colliders())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Vector3 min = c.min, max = c.max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (far < near || near < 0 || near > distance) continue;
				distance = near;
				hitInfo.collider = c;
				hitInfo.distance = near;
				hitInfo.point = ray.origin + ray.direction * near;
				found = true;
			}
			return found;
		}
	}
}
