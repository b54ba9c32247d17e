// Stand-in for Unity's player loop, with a small host API of its own (Host): scene builders, prefabs, frames, input and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool makingPrefab, building;
		static string pendingLevel;
		static float fixedAccum;

		// Seconds of game time a frame lasts.
		public static float FrameTime = 0.02f;
		// Script exceptions, logged as Unity logs them; the loop goes on.
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		// Builds objects outside the scene: they get no messages until Instantiate copies them.
		public static GameObject Prefab(Func<GameObject> build)
		{
			makingPrefab = true;
			try { return build(); } finally { makingPrefab = false; }
		}

		public static void Start(string scene) { Load(scene); }

		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => o.inScene).ToArray(); } }

		// As in Unity, a scene's Start runs before the mouse events of its first frame.
		public static void Click(GameObject go)
		{
			StartPending();
			go.SendMessage("OnMouseDown");
			go.SendMessage("OnMouseUp");
		}

		public static void Hold(string name, float value = 1) { Input.held[name] = value; Input.down.Add(name); }
		public static void Release(string name) { Input.held.Remove(name); }
		public static void Press(string name) { Input.down.Add(name); }
		public static void Type(string text) { Input.inputString += text; }

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
		}

		// Clears every object, coroutine, clock and input, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			pendingDestroy.Clear(); coroutines.Clear(); Errors.Clear();
			Physics.Reset();
			pendingLevel = null; fixedAccum = 0;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.held.Clear(); Input.down.Clear(); Input.inputString = "";
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit", null);
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;
			StartPending();
			fixedAccum += dt;
			while (Time.timeScale > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.time = Time.fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				RunRoutines(typeof(WaitForFixedUpdate));
			}
			Time.time = Time.fixedTime + fixedAccum;
			Time.deltaTime = dt;
			Broadcast("Update");
			RunRoutines(null);
			Broadcast("LateUpdate");
			RunRoutines(typeof(WaitForEndOfFrame));
			FlushDestroy();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
			Input.down.Clear();
			Input.inputString = "";
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && mb.awoken && !mb.started) { mb.started = true; Call(mb, "Start", null); }
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.selfActive && go.inScene)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !c.destroyed) yield return mb;
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && mb.started && mb.gameObject.selfActive) Call(mb, method, null);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && x.DeclaringType != typeof(MonoBehaviour))
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[(type, name)] = m;
			}
			return m;
		}

		// Calls a script's method by name, with the value when it takes one; an IEnumerator it returns runs as a coroutine.
		internal static void Call(MonoBehaviour mb, string method, object value)
		{
			MethodInfo m = Find(mb.GetType(), method);
			if (m == null) return;
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Log(e.InnerException); return; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			else if (result is IEnumerable sequence) StartCoroutine(mb, sequence.GetEnumerator());
		}

		static void Log(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		// Awake, then Main, for the scripts of the objects that are active and not yet woken.
		static void Wake(IEnumerable<GameObject> gos)
		{
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			foreach (GameObject go in gos.ToList())
				if (go.selfActive && !go.woken)
				{
					go.woken = true;
					foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) WakeAwake(mb, woken);
				}
			foreach (MonoBehaviour mb in woken) Call(mb, "Main", null);
		}
		internal static void Wake(GameObject root) { Wake(Tree(root)); }
		internal static void Wake(Component c)
		{
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			if (c is MonoBehaviour mb) WakeAwake(mb, woken);
			foreach (MonoBehaviour w in woken) Call(w, "Main", null);
		}
		static void WakeAwake(MonoBehaviour mb, List<MonoBehaviour> woken)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
			woken.Add(mb);
		}
		static IEnumerable<GameObject> Tree(GameObject root) { return root.GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject); }

		// An object activated for the first time wakes then; one deactivated stops its coroutines.
		internal static void ActiveChanged(GameObject go)
		{
			if (building || !go.inScene) return;
			if (!go.selfActive) { coroutines.RemoveAll(r => r.owner.gameObject == go); return; }
			Wake(new[] { go });
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
		internal static void LoadLevel(int index) { if (index >= 0 && index < scenes.Count) pendingLevel = scenes[index].Key; }
		internal static int LevelIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && !go.transform.root.gameObject.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Action build = scenes.FirstOrDefault(s => s.Key == name).Value;
			if (build == null) Console.WriteLine("Host: no scene named " + name + "; the scene is empty");
			int first = objects.Count;
			building = true;
			try { build?.Invoke(); } finally { building = false; }
			Wake(objects.Skip(first).Where(o => o.inScene && o.transform.parent == null).SelectMany(Tree));
		}

		static void FlushDestroy()
		{
			foreach (Object o in pendingDestroy.ToArray())
			{
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					coroutines.RemoveAll(r => r.owner == c);
				}
			}
			pendingDestroy.Clear();
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.SetParentLocal(null);
			objects.Remove(go);
			coroutines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner, body = e, handle = new Coroutine() };
			Advance(r);
			if (!r.handle.done) coroutines.Add(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more) { r.handle.done = true; return; }
			object wait = r.body.Current;
			if (wait is IEnumerator nested) wait = StartCoroutine(r.owner, nested);
			r.wait = wait;
			r.frame = Time.frameCount;
			if (wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
		}

		static void RunRoutines(Type phase)
		{
			foreach (Routine r in coroutines.ToArray())
			{
				if (r.handle.done || !coroutines.Contains(r)) continue;
				object w = r.wait;
				bool ready = phase == typeof(WaitForFixedUpdate) ? w is WaitForFixedUpdate
					: phase == typeof(WaitForEndOfFrame) ? w is WaitForEndOfFrame
					: w is WaitForSeconds ? Time.time >= r.resumeAt - 1e-5f
					: w is Coroutine c ? c.done
					: w is WWW www ? www.isDone
					: !(w is WaitForFixedUpdate || w is WaitForEndOfFrame) && r.frame < Time.frameCount;
				if (!ready) continue;
				Advance(r);
				if (r.handle.done) coroutines.Remove(r);
			}
		}

		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public float resumeAt;
			public Coroutine handle;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		/// <summary>
		/// This advances by Host.FrameTime on each Step, not by wall-clock time as in Unity, so it
		/// matches Time.time until timeScale changes.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		internal static void Reset()
		{
			deltaTime = fixedTime = time = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0;
		}
	}

	// Buttons, axes and keys share one set of names, all fed by the host.
	public static class Input
	{
		internal static readonly Dictionary<string, float> held = new Dictionary<string, float>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		public static string inputString { get; internal set; } = "";

		public static bool GetButton(string name) { return held.ContainsKey(name) || down.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		/// <summary>
		/// A name the host never fed reads as 0 here, and GetButton reads it as false; Unity
		/// instead throws an ArgumentException for a button or axis not set up in its input
		/// manager.
		/// </summary>
		public static float GetAxis(string name) { return held.TryGetValue(name, out float v) ? v : 0; }
		/// <summary>
		/// There is no smoothing here, so GetAxisRaw and GetAxis give the same held value, while in
		/// Unity GetAxis eases toward the raw value for keyboard-driven axes.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}
}
