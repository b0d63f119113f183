// A stand-in for Unity's engine: the scene, the frame loop and message dispatch, input, screen and application.
// Engine is the host-facing part (example/ and tests): it registers scene builders, loads and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }
		internal static readonly List<Object> s_Destroyed = new List<Object>();
		internal static string s_PendingLevel;
		internal static bool s_Building;
		internal static int s_Frame;

		public static void Register(string name, Action build) => s_Scenes[name] = build;

		// Starts a fresh run: time, input and the quit flag reset, then the scene loads.
		public static void Start(string scene)
		{
			s_Frame = 0;
			Time.time = 0;
			QuitRequested = false;
			Input.Reset();
			Load(scene);
		}

		static void Load(string scene)
		{
			foreach (GameObject g in Objects) g.m_InScene = false;
			Objects.Clear();
			s_Destroyed.Clear();
			Physics.s_Overlaps.Clear();
			SceneName = scene;
			s_Building = true;
			try { s_Scenes[scene](); } finally { s_Building = false; }
			foreach (GameObject g in Objects.ToArray())
				if (g.m_InScene && g.activeInHierarchy) Activated(g.transform, true, false);
		}

		// Keeps a built object and its children out of the scene, to be instantiated only.
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (GameObject g in Tree(prefab.transform)) { g.m_InScene = false; Objects.Remove(g); }
			return prefab;
		}

		public static GameObject Find(string name) => Objects.FirstOrDefault(g => g.name == name);

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 60); i < n && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			s_Frame++;
			Time.deltaTime = 1f / 60;
			Time.time = s_Frame / 60f;
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && !b.m_Started) { b.m_Started = true; b.Send("Start"); }
			// FixedUpdate runs exactly once per 1/60 s frame here. Unity runs it on its own fixed
			// timestep, zero or more times per frame.
			foreach (MonoBehaviour b in Behaviours()) if (Live(b) && b.m_Started) b.Send("FixedUpdate");
			Physics.UpdateTriggers();
			foreach (MonoBehaviour b in Behaviours()) if (Live(b) && b.m_Started) b.Send("Update");
			foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.m_InScene && b.gameObject.activeInHierarchy) b.StepCoroutines();
			foreach (Animator a in Objects.SelectMany(g => g.m_Components).OfType<Animator>().ToList()) a.StepEvents();
			Input.EndFrame();
			foreach (Object o in s_Destroyed.ToArray())
			{
				if (o is Component c) c.gameObject.m_Components.Remove(c);
				if (!(o is GameObject go)) continue;
				foreach (GameObject g in Tree(go.transform)) { g.m_InScene = false; Objects.Remove(g); }
				go.transform.SetParent(null);
			}
			s_Destroyed.Clear();
			if (s_PendingLevel != null) { string level = s_PendingLevel; s_PendingLevel = null; Load(level); }
		}

		internal static bool Live(MonoBehaviour b) => b.m_Awoken && b.enabled && b.gameObject.m_InScene && b.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Behaviours() => Objects.SelectMany(g => g.m_Components).OfType<MonoBehaviour>().ToList();

		internal static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.m_Children.ToArray().SelectMany(Tree));

		// Sends Awake/OnEnable or OnDisable down a hierarchy whose active state changed.
		internal static void Activated(Transform t, bool on, bool recurse)
		{
			foreach (Component c in t.gameObject.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				if (on)
				{
					if (!t.gameObject.activeInHierarchy) return;
					if (!b.m_Awoken) { b.m_Awoken = true; b.Send("Awake"); }
					if (b.enabled && t.gameObject.activeInHierarchy) b.Send("OnEnable");
				}
				else
				{
					if (b.m_Awoken && b.enabled) b.Send("OnDisable");
					b.StopAllCoroutines();
				}
			}
			if (recurse)
				foreach (Transform ch in t.m_Children.ToArray()) if (ch.gameObject.m_Active) Activated(ch, on, true);
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (s_Methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
			return s_Methods[(type, name, argCount)] = found;
		}

		internal static object Call(MethodInfo method, object target, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(b) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(b, mapped);
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			foreach (GameObject g in Tree(copy.transform)) { g.m_InScene = true; Objects.Add(g); }
			if (copy.activeInHierarchy && !s_Building) Activated(copy.transform, true, true);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, false) { layer = source.layer, tag = source.tag, m_Active = source.m_Active };
			if (source.transform is RectTransform) g.AddComponent<RectTransform>();
			Transform from = source.transform, to = g.transform;
			to.m_Pos = from.m_Pos; to.m_Rot = from.m_Rot; to.localScale = from.localScale;
			map[source] = g;
			map[from] = to;
			foreach (Component c in source.m_Components.Skip(1))
			{
				Component copy = c.Copy();
				copy.m_GameObject = g;
				g.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform ch in from.m_Children)
			{
				Transform t = CloneTree(ch.gameObject, map).transform;
				t.m_Parent = to;
				to.m_Children.Add(t);
			}
			return g;
		}
	}

	/// <summary>
	/// Only these keys exist here, numbered from 0 in this order. Unity's KeyCode has many more,
	/// with values such as Backspace 8 and A 97.
	/// </summary>
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		static readonly HashSet<string> s_Held = new HashSet<string>(), s_Down = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static string[] s_Joysticks = new string[0];
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) => s_Held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key.ToString());
		public static bool anyKeyDown => s_Down.Count > 0;
		/// <summary>
		/// The axis returns exactly the value set, with none of the smoothing Unity applies to
		/// keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetButton(string buttonName) => s_Held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => s_Down.Contains(buttonName);
		public static bool GetMouseButton(int button) => s_Held.Contains("mouse" + button);
		public static bool GetMouseButtonDown(int button) => s_Down.Contains("mouse" + button);
		public static string[] GetJoystickNames() => s_Joysticks;

		// Host-facing: a key (KeyCode name), mouse button (mouse0..2) or input button (p0A...) goes down or up.
		public static void Press(string name, bool down)
		{
			if (!down) s_Held.Remove(name);
			else if (s_Held.Add(name)) s_Down.Add(name);
		}

		public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
		public static void SetJoystickNames(params string[] names) => s_Joysticks = names;
		internal static void EndFrame() => s_Down.Clear();

		internal static void Reset()
		{
			s_Held.Clear(); s_Down.Clear(); s_Axes.Clear();
			s_Joysticks = new string[0];
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720, where Unity reports the real window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static Texture2D texture { get; private set; }
		/// <summary>
		/// Hotspot and cursor mode are ignored; only the texture is kept.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.s_PendingLevel = name;
		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
