// Stand-in for the Unity player loop: the scene's objects, the messages sent to scripts by reflection
// (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable, OnDestroy, OnTriggerEnter, OnCollisionEnter),
// frames at a fixed deltaTime, LoadLevel at the end of a frame, the log and a reset for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int loading;
		static string pendingLevel;

		public const float FrameTime = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Errors = new List<string>();
		// The host builds the scene of a name; LoadLevel calls it once the old scene is gone.
		public static Action<string> SceneBuilder;
		public static string LoadedLevel = "";
		public static bool QuitRequested;

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects = new List<GameObject>();
			loading = 0;
			pendingLevel = null;
			Errors.Clear();
			QuitRequested = false;
			LoadedLevel = "";
			Time.Reset();
			Input.Clear();
			Physics.Reset();
			Resources.Clear();
			PlayerPrefs.Load(null);
			RenderSettings.skybox = null;
		}

		public static void Log(string line) { Out.WriteLine(line); }

		internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		// While a scene is being built no message is sent; at the end every active object is woken in order.
		public static void Build(Action build)
		{
			HashSet<GameObject> before = new HashSet<GameObject>(objects);
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading > 0) return;
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go) && go.transform.parent == null) Activate(go);
		}

		public static void MarkAsset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		internal static void Activate(GameObject go)
		{
			if (loading > 0 || go.asset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed || !go.activeInHierarchy) continue;
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				if (b.enabled && !b.enableSent && go.activeInHierarchy)
				{
					b.enableSent = true;
					Send(b, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			if (go.asset) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.enableSent)
				{
					b.enableSent = false;
					Send(b, "OnDisable");
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void Added(Component c)
		{
			if (c is Collider col) Physics.Add(col);
			if (c is Behaviour && loading == 0 && c.gameObject.activeInHierarchy) Activate(c.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading > 0 || b.gameObject == null || b.gameObject.asset || !b.gameObject.activeInHierarchy) return;
			if (b.enabled && !b.awoken) Activate(b.gameObject);
			else if (b.enabled && !b.enableSent)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
			else if (!b.enabled && b.enableSent)
			{
				b.enableSent = false;
				Send(b, "OnDisable");
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			Destroyed(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Destroyed(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray()) Destroyed(child.gameObject);
		}

		internal static GameObject Clone(GameObject source, Vector3? position = null, Quaternion? rotation = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			loading++;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
				foreach (Object o in map.Values)
					if (o is Component c) c.Remap(map);
			}
			finally { loading--; }
			if (loading == 0) Activate(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			if (parent != null)
			{
				copy.transform.parentValue = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is Collider col) Physics.Add(col);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		public static void Frame()
		{
			Time.Advance(FrameTime);
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) scripts.Add(mb);
			foreach (MonoBehaviour mb in scripts)
				if (mb.awoken && !mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			// FixedUpdate runs exactly once per frame here, right after Start; Unity runs it zero
			// or more times a frame, as its fixed timestep requires.
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
			Physics.Step();
			// No LateUpdate follows Update in this stub, unlike Unity.
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
			GUI.BeginFrame();
			// OnGUI is called once per frame here; Unity calls it several times a frame, once per
			// GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			if (pendingLevel != null) LoadNow();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Loads a scene at once (the host's first scene, and LoadLevel at the end of a frame).
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			LoadNow();
		}

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyObject(go);
			LoadedLevel = name;
			Log("[scene] " + name);
			if (SceneBuilder != null) Build(() => SceneBuilder(name));
		}

		// The per-frame messages, bound once to each script as delegates.
		static void Call(MonoBehaviour mb, string message)
		{
			if (!mb.calls.TryGetValue(message, out Action a))
			{
				MethodInfo m = Method(mb.GetType(), message);
				mb.calls[message] = a = m == null || m.GetParameters().Length != 0 ? null : (Action)m.CreateDelegate(typeof(Action), mb);
			}
			if (a == null) return;
			try { a(); }
			catch (Exception e) { Report(mb, message, e); }
		}

		// The most-derived declaration of a message, private ones too.
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (found == null || m.GetParameters().Length < found.GetParameters().Length)) found = m;
				if (found != null) break;
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour)) return;
			MethodInfo m = Method(b.GetType(), message);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
			try { m.Invoke(b, values); }
			catch (TargetInvocationException e) { Report(b, message, e.InnerException); }
			catch (ArgumentException e) { Report(b, message, e); }
		}

		internal static void SendMessage(GameObject go, string message, object value)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && Method(mb.GetType(), message) != null)
				{
					if (value == null) Send(mb, message);
					else Send(mb, message, value);
				}
		}

		static void Report(Object where, string message, Exception e)
		{
			string line = "[error] " + where.GetType().Name + "." + message + " on " + where.name + ": " + e.GetType().Name + ": " + e.Message;
			Errors.Add(line + "\n" + e.StackTrace);
			Log(line);
		}
	}
}
