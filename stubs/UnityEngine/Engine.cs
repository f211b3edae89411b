// Stand-in for the engine's player loop (UnityEngine API) and the host's handle on it: fixed
// frames of 1/30 s, Start/Update/LateUpdate, coroutines, messages by name, end-of-frame destroy,
// scene builders registered by name, Instantiate; with Time, Screen, Input, Application,
// PlayerPrefs (in memory), Debug, Resources, Handheld and LayerMask.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simulated player loop for the host. Step advances Time by FrameTime times timeScale,
	/// then calls Start, Physics.Step, Update, due coroutines and LateUpdate on each live
	/// behaviour, and finally carries out queued destroys and scene loads. Build holds back Awake
	/// until a registered scene builder returns. Messages are found by name through reflection,
	/// private methods included, and cached per type. A key passed to PressKey reads as down for
	/// the whole of the next Step only. Reset keeps the registered scenes and PlayerPrefs.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int loading;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();

		/// <summary>Every line printed by Debug.Log and the stand-ins.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;

		public static void RegisterScene(string name, System.Action build) { scenes[name] = build; }

		internal static void RequestLoad(string name, bool additive)
		{
			// An unregistered name throws here at once, unlike Unity's LoadLevel, which logs an
			// error and loads nothing.
			if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		/// <summary>A fresh app: destroys every object and restores time, input, Random and the
		/// device plug-ins; keeps the scenes and PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Roots().ToList()) DestroyNow(go);
			// Anything made while tearing down goes too.
			foreach (Object o in objects.Cast<Object>().Concat(components)) o.destroyed = true;
			objects.Clear();
			components.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			pendingAwake.Clear();
			keysDown.Clear();
			keysNext.Clear();
			Log.Clear();
			Time.timeScale = 1f;
			Time.deltaTime = FrameTime;
			Time.time = 0f;
			QuitRequested = false;
			Random.rng = new System.Random(Random.Seed);
			Application.internetReachability = NetworkReachability.NotReachable;
			EtceteraAndroidManager.Forget();
			InAppPurchaseManager.Forget();
		}

		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
		}

		/// <summary>One frame: Start, physics, Update, coroutines, LateUpdate, then end of frame.</summary>
		public static void Step()
		{
			keysDown.Clear();
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			// deltaTime is always the fixed frame scaled by timeScale, unlike Unity, where it is
			// the measured length of the last frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour mb in Live())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour mb in Live()) if (mb.started && Live(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in Live())
			{
				foreach (Coroutine co in mb.coroutines.ToList())
					if (!co.done && Time.time >= co.waitUntil - 1e-4f) Advance(co, mb);
				mb.coroutines.RemoveAll(co => co.done);
			}
			foreach (MonoBehaviour mb in Live()) if (mb.started && Live(mb)) Call(mb, "LateUpdate");
			EndOfFrame();
		}

		static List<MonoBehaviour> Live() { return components.OfType<MonoBehaviour>().Where(Live).ToList(); }
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			List<Object> doomed = pendingDestroy.ToList();
			pendingDestroy.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			List<KeyValuePair<string, bool>> loads = pendingLoads.ToList();
			pendingLoads.Clear();
			foreach (KeyValuePair<string, bool> load in loads)
			{
				if (!load.Value)
					foreach (GameObject go in Roots().Where(g => !g.keepOnLoad).ToList()) DestroyNow(go);
				Build(scenes[load.Key]);
			}
		}

		/// <summary>Runs a scene builder; Awake waits until the whole scene is wired.</summary>
		static void Build(System.Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			List<MonoBehaviour> waiting = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in waiting) if (mb.gameObject.activeInHierarchy) Awake(mb);
		}

		internal static IEnumerable<GameObject> Roots() { return objects.Where(go => !go.destroyed && go.transform.parent == null).ToList(); }

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.destroyed) return;
			if (loading > 0) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); return; }
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void AwakeTree(Transform t)
		{
			if (!t.gameObject.activeSelf) return;
			foreach (Component c in t.gameObject.components.ToList()) Awake(c);
			foreach (Transform child in t) AwakeTree(child);
		}

		/// <summary>Sends a message by name (private methods too) to the active object's behaviours.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in objects.ToList()) SendMessage(go, message, arg);
		}

		internal static void SendMessage(GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && mb.awoken) Call(mb, message, arg);
		}

		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		internal static void Advance(Coroutine co, MonoBehaviour owner)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				WaitForSeconds wait = y as WaitForSeconds;
				// Any other yielded value, such as WaitForEndOfFrame, resumes on the next frame,
				// whereas Unity resumes those at their own points in the frame.
				co.waitUntil = Time.time + (wait == null ? Time.deltaTime * 0.5f : wait.seconds);
				return;
			}
			co.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null && obj is Transform) go = ((Transform)obj).gameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (mb.awoken) Call(mb, "OnDestroy");
				foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
				go.transform.Detach();
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp is MonoBehaviour && ((MonoBehaviour)comp).awoken) Call((MonoBehaviour)comp, "OnDestroy");
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
			components.Remove(comp);
		}

		/// <summary>Copies a hierarchy with its components; references inside it point at the copies.</summary>
		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			MethodInfo copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				Component to = (Component)copy.Invoke(from, null);
				to.gameObject = (GameObject)map[from.gameObject];
				if (to is MonoBehaviour) ((MonoBehaviour)to).ResetForClone();
				to.gameObject.components.Add(to);
				components.Add(to);
				map[from] = to;
			}
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						Object o = v as Object;
						if (o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
						Array arr = v as Array;
						if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
						{
							Array copyArr = (Array)arr.Clone();
							for (int i = 0; i < copyArr.Length; i++)
							{
								Object e = copyArr.GetValue(i) as Object;
								if (e != null && map.ContainsKey(e)) copyArr.SetValue(map[e], i);
							}
							f.SetValue(c, copyArr);
						}
					}
			if (clone.activeInHierarchy) AwakeTree(clone.transform);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelfFlag = source.activeSelfFlag;
			go.layer = source.layer;
			go.tag = source.tag;
			Transform t = go.transform, st = source.transform;
			if (parent != null) parent.children.Add(t);
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.components) if (!(c is Transform)) map[c] = null;
			foreach (Transform child in st) CloneTree(child.gameObject, t, map);
			return go;
		}
	}

	public static class Time
	{
		public static float deltaTime = Engine.FrameTime;
		public static float timeScale = 1f;
		/// <summary>Scaled seconds since the start.</summary>
		public static float time;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>This machine is offline unless the host says otherwise.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static void Quit() { Engine.QuitRequested = true; Debug.Log("[app] quit"); }
	}

	/// <summary>Kept in memory for the process; nothing outside the game writes it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) { object v; return store.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { store.Clear(); }
		/// <summary>
		/// Does nothing here, whereas Unity writes the preferences to storage.
		/// </summary>
		public static void Save() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
		/// <summary>
		/// Logs the line with no warning level, unlike Unity.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public enum FullScreenMovieControlMode { Hidden }
	public enum TouchScreenKeyboardType { Default }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			// Plays nothing and returns true at once, whereas on a device Unity pauses the game
			// while the movie plays.
			Debug.Log("[movie] " + path);
			return true;
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// Only "GUI" and "Default" are known here, so any other layer gives -1; Unity looks the
		/// name up among the project's defined layers.
		/// </summary>
		public static int NameToLayer(string name) { return name == "GUI" ? 8 : (name == "Default" ? 0 : -1); }
	}
}
