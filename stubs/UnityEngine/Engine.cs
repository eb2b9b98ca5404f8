// Stand-in for the Unity player's runtime: the frame loop (Start, the physics step, Update, coroutines, invokes,
// LateUpdate, OnGUI, end of frame), Instantiate and Destroy, scene loading, and the static services the game calls
// (Time, Application, Input, GUI, Screen, Resources, Debug, SystemInfo, LayerMask).
// EngineHost is the host's part and not Unity's: the scene table, the Resources registry and frame stepping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool loading;
		internal static int frame;
		internal static string pendingLevel;
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float at, repeat; }

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>The method of that name on the script (public or not, inherited too) taking at most maxParams.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int maxParams)
		{
			string key = type.FullName + "." + name + "/" + maxParams;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxParams && (found == null || m.GetParameters().Length > found.GetParameters().Length))
						found = m;
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name; an exception is logged, as the player does, and the game goes on.</summary>
		internal static bool Call(Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) arg = Convert.ChangeType(arg, pt);
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			object result = Invoke(c, m, args);
			if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			return true;
		}

		static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + c.GetType().Name + "." + m.Name + ")\n" + inner.StackTrace);
				return null;
			}
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null)
			{
				object result = Invoke(b, m, null);
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Message(b, "Awake");
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy || go.destroyed) return;
				Awake(c);
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) AwakeAll(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabled && b.awoken && go.activeInHierarchy && !go.destroyed) yield return b;
				}
			}
		}

		// ---- frames ----

		internal static void Step(Action input)
		{
			frame++;
			// Every frame lasts exactly FrameLength (1/60 s) times timeScale, where Unity measures
			// each frame's real length.
			Time.deltaTime = Time.FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Live())
				if (!b.started) { b.started = true; Message(b, "Start"); }
			// Physics runs once a frame over that frame's deltaTime and no FixedUpdate is sent,
			// where Unity steps physics in fixed 0.02 s steps, none or several a frame, each with
			// FixedUpdate.
			Physics.Step();
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "Update");
			if (input != null) input();
			RunInvokes();
			RunCoroutines(false);
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "LateUpdate");
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "OnGUI");
			RunCoroutines(true);
			EndOfFrame();
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.repeat < 0) invokes.Remove(i); else i.at += i.repeat > 0 ? i.repeat : Time.FrameLength;
				if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method, null, false);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")\n" + e.StackTrace);
				more = false;
			}
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			c.waitingFor = c.routine.Current;
			c.frame = frame;
			WaitForSeconds w = c.waitingFor as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				object w = c.waitingFor;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = c.frame < frame;
				if (ready) Advance(c);
			}
		}

		internal static void StopCoroutines(GameObject go)
		{
			coroutines.RemoveAll(c => !c.owner || c.owner.gameObject == go || c.owner.transform.root == go.transform.root && !c.owner.gameObject.activeInHierarchy);
		}

		// ---- Instantiate and Destroy ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (Object o in map.Values.ToArray())
				if (o is Component && !(o is Transform)) Remap((Component)o, map);
			if (clone.activeInHierarchy && !loading) AwakeAll(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				// Copies every instance field, private and unserialized ones too, where Unity's
				// Instantiate carries over only serialized fields; a field holding an array or
				// list of non-Object values is shared with the original, not copied.
				CopyFields(c, copy);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = go.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			if (!src.activeSelf) go.SetActive(false);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t != typeof(MonoBehaviour)) yield return f;
			yield return typeof(Behaviour).GetField("enabled");
		}

		static void CopyFields(Component from, Component to)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				if (f.DeclaringType.IsInstanceOfType(from)) f.SetValue(to, f.GetValue(from));
		}

		/// <summary>Points references to parts of the original at the matching parts of the clone.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (!f.DeclaringType.IsInstanceOfType(c)) continue;
				object v = f.GetValue(c);
				Object o = v as Object;
				if (!ReferenceEquals(o, null) && map.ContainsKey(o)) f.SetValue(c, map[o]);
				else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
				{
					Array a = (Array)((Array)v).Clone();
					for (int i = 0; i < a.Length; i++)
					{
						Object e = a.GetValue(i) as Object;
						if (!ReferenceEquals(e, null) && map.ContainsKey(e)) a.SetValue(map[e], i);
					}
					f.SetValue(c, a);
				}
				else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
				{
					IList list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in (IList)v) list.Add(e is Object && map.ContainsKey((Object)e) ? map[(Object)e] : e);
					f.SetValue(c, list);
				}
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadNow(level); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform) return;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) Message(b, "OnDestroy");
				coroutines.RemoveAll(r => r.owner == c);
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				// Only OnDestroy is sent; Unity also sends OnDisable to enabled scripts before
				// destroying them.
				if (b != null && b.awoken) Message(b, "OnDestroy");
			}
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			coroutines.RemoveAll(r => !r.owner);
			invokes.RemoveAll(i => !i.owner);
		}

		// ---- scenes ----

		internal static void LoadNow(string level)
		{
			int index = scenes.FindIndex(s => s.Key == level);
			if (index < 0) { Debug.LogError("Scene '" + level + "' couldn't be loaded: it is not built."); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = level;
			Time.levelLoadTime = Time.time;
			Console.WriteLine("[Scene] " + level);
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.InScene && go.activeInHierarchy) AwakeAll(go);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour b in Live()) Call(b, message, arg, arg != null);
		}
	}

	/// <summary>For the host only, not Unity's: the scene table, the Resources registry and stepping frames.</summary>
	public static class EngineHost
	{
		/// <summary>Every error the game logged since the last Reset, for the host and tests to read.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Registers a scene builder; its index is the order of registration.</summary>
		public static void AddScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		/// <summary>Registers what Resources.Load returns for that path.</summary>
		public static void AddResource(string path, Object obj) { Engine.resources[path] = obj; }

		/// <summary>A prefab: an object kept out of the scene (no lifecycle) until it is instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>The object of that name in the scene, an active one first, for the host to show.</summary>
		public static GameObject FindAny(string name)
		{
			return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(go => go.name == name && go.InScene);
		}

		/// <summary>Loads a scene now, as the player does for the first one.</summary>
		public static void LoadScene(string name) { Engine.LoadNow(name); }
		public static void Step() { Engine.Step(null); }
		/// <summary>Steps a frame in which the player's input (a tap, a drag) is handled after the scripts' Update.</summary>
		public static void Step(Action input) { Engine.Step(input); }
		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.FrameLength);
			for (int i = 0; i < frames && !Application.quitting; i++) Engine.Step(null);
		}
		/// <summary>Holds a key down for the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pressedNext.Add(key); }
		/// <summary>Presses the OnGUI button with that caption in the next frame.</summary>
		public static void PressButton(string caption) { GUI.pressedNext.Add(caption); }
		public static bool Quitting { get { return Application.quitting; } }

		/// <summary>Ends the run as the player does on quitting: OnApplicationQuit, then the prefs are written.</summary>
		public static void Shutdown()
		{
			Engine.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Drops every object, scene, resource and timer: a fresh player, for tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) if (!go.destroyed && go.transform.parent == null) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.scenes.Clear();
			Engine.resources.Clear();
			Engine.pendingLevel = null;
			Time.time = Time.levelLoadTime = 0f;
			Time.timeScale = 1f;
			Application.quitting = false;
			Errors.Clear();
		}
	}

	public static class Time
	{
		internal const float FrameLength = 1f / 60f;
		internal static float levelLoadTime;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Application
	{
		internal static bool quitting;
		/// <summary>
		/// Never read: frames are always FrameLength long, where the player paces frames to this
		/// rate.
		/// </summary>
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.scenes.Count) Engine.pendingLevel = Engine.scenes[index].Key;
			else Debug.LogError("Scene " + index + " couldn't be loaded.");
		}
		/// <summary>
		/// Only sets the flag EngineHost.Quitting reports; OnApplicationQuit waits for
		/// EngineHost.Shutdown, whereas the player sends it and exits.
		/// </summary>
		public static void Quit() { quitting = true; }
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	/// <summary>
	/// Only four keys, numbered 0 to 3, where Unity's KeyCode has many with other values (Escape is
	/// 27), so casts from int differ.
	/// </summary>
	public enum KeyCode { None, Escape, Space, Return }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressedNext = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static void BeginFrame() { pressed.Clear(); pressed.UnionWith(pressedNext); pressedNext.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	public static class GUI
	{
		internal static readonly HashSet<string> pressedNext = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>
		/// A caption pressed for this frame makes every Button with that caption return true,
		/// whatever its rect, and nothing is drawn; Unity draws the button and reports a click
		/// inside it.
		/// </summary>
		internal static void BeginFrame() { pressed.Clear(); pressed.UnionWith(pressedNext); pressedNext.Clear(); }
		/// <summary>True in the frame the host pressed the button with that caption.</summary>
		public static bool Button(Rect position, string text) { return pressed.Contains(text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1280 by 720, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A prefixed, lower-cased machine name, so machines named alike share it, unlike Unity's
		/// per-device identifier.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName.ToLowerInvariant(); } }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			// Finds only objects registered with EngineHost.AddResource; Unity loads assets from
			// the project's Resources folders.
			return Engine.resources.TryGetValue(path, out o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message)
		{
			// Also appends the text to EngineHost.Errors, which Unity's LogError does not do.
			EngineHost.Errors.Add(message + "");
			Console.WriteLine("Error: " + message);
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Fixed names: Unity's built-in layers and game layers 8 to 11, where Unity reads user
		/// layers from the project's settings.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Grenade", "MonsterBullet", "Player", "Enemy" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}
}
