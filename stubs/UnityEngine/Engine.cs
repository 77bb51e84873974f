// Stand-in for the Unity engine (not Unity's code): the player loop. The host calls Frame() once a
// frame; Load() builds a scene; ApplicationPause() sends OnApplicationPause.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<Component> components = new List<Component>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static bool loading;
		internal static string levelToLoad;

		/// <summary>
		/// Set by the host: builds the named scene when Application.LoadLevel asks for it.
		/// </summary>
		public static Action<string> sceneBuilder;

		public static int frameCount { get; private set; }

		/// <summary>
		/// Runs build with Awake held back, then wakes the active objects, as a scene load does.
		/// </summary>
		public static void Load(Action build)
		{
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToList())
				wake(go);
		}

		/// <summary>
		/// Destroys the scene and starts the clock, input and saved values afresh.
		/// </summary>
		public static void Reset()
		{
			clearScene();
			levelToLoad = null;
			frameCount = 0;
			Time.time = 0;
			Input.reset();
			PlayerPrefs.DeleteAll();
			Random.reset();
			Social.boards.Clear();
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			// This loop never calls FixedUpdate, OnEnable or OnDisable, which Unity's player loop
			// does; time advances by the fixed Time.deltaTime each frame.
			List<MonoBehaviour> live = components.OfType<MonoBehaviour>().Where(isRunning).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started).ToList())
			{
				b.started = true;
				call(b, "Start");
			}
			runPhase(live, "Update");
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.owner)
					call(i.owner, i.method);
			}
			stepCoroutines(false);
			runPhase(live, "LateUpdate");
			runPhase(live, "OnGUI");
			Gizmos.lines.Clear();
			runPhase(live, "OnDrawGizmos");
			stepCoroutines(true);
			flushDestroyed();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				clearScene();
				sceneBuilder(level);
			}
			Input.endFrame();
		}

		public static void ApplicationPause(bool paused)
		{
			runPhase(components.OfType<MonoBehaviour>().Where(isRunning).ToList(), "OnApplicationPause", paused);
		}

		private static void runPhase(List<MonoBehaviour> live, string method, params object[] args)
		{
			foreach (MonoBehaviour b in live)
				if (isRunning(b))
					call(b, method, args);
		}

		private static bool isRunning(MonoBehaviour b)
		{
			return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
		}

		/// <summary>
		/// Awake for every behaviour of go and its children that is active and not awake yet.
		/// </summary>
		internal static void wake(GameObject go)
		{
			if (loading || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.awoken)
				{
					b.awoken = true;
					call(b, "Awake");
				}
			}
			foreach (Transform child in go.transform)
				wake(child.gameObject);
		}

		private static MethodInfo findMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
				if (m != null)
					return m;
			}
			return null;
		}

		/// <summary>
		/// Calls the named method if b has one; an IEnumerator result runs as a coroutine, and an
		/// exception is logged and the frame goes on, as in Unity. False when b has no such method.
		/// </summary>
		private static bool call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = findMethod(b.GetType(), name, args.Length) ?? (args.Length == 1 ? findMethod(b.GetType(), name, 0) : null);
			if (m == null)
				return false;
			try
			{
				object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) || args[i] == null ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
				IEnumerator routine = m.Invoke(b, values) as IEnumerator;
				if (routine != null)
					startCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void sendMessage(GameObject go, string name, object[] args, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				received |= call(b, name, args);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (advance(c))
				coroutines.Add(c);
			return c;
		}

		private static bool advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			c.wait = c.routine.Current;
			c.frame = frameCount;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null)
				c.resumeTime = Time.time + w.seconds;
			return true;
		}

		/// <summary>
		/// Resumes the coroutines whose wait is over: WaitForEndOfFrame in the end-of-frame pass,
		/// the rest in the pass after Update, a frame after they yielded at the soonest.
		/// </summary>
		private static void stepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				bool ready;
				if (c.wait is WaitForEndOfFrame)
					ready = endOfFrame;
				else if (endOfFrame || c.frame >= frameCount)
					ready = false;
				else if (c.wait is WaitForSeconds)
					ready = Time.time >= c.resumeTime;
				else if (c.wait is WWW)
					ready = ((WWW)c.wait).waitUntilDone();
				else
					ready = true;
				// Here a coroutine is dropped only when its owner is destroyed, whereas Unity also
				// stops a behaviour's coroutines when its GameObject is deactivated.
				if (!c.owner)
					coroutines.Remove(c);
				else if (ready && !advance(c))
					coroutines.Remove(c);
			}
		}

		internal static void destroy(Object obj)
		{
			if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		private static void flushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed)
					continue;
				GameObject go = o as GameObject;
				if (go != null)
					destroyTree(go);
				else
					destroyComponent((Component)o);
			}
		}

		private static void destroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToList())
				destroyComponent(c);
			foreach (Transform child in go.transform)
				destroyTree(child.gameObject);
			go.destroyed = true;
			go.transform.setParent(null);
			objects.Remove(go);
		}

		private static void destroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
				call(b, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			components.Remove(c);
			coroutines.RemoveAll(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		private static void clearScene()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				destroyTree(go);
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
		}

		/// <summary>
		/// Clones the whole hierarchy and its components' fields; references that point inside the
		/// original are pointed at the clone. The clone is awake at once when it is active.
		/// </summary>
		internal static Object instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = cloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					copyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.transform.position = position ?? source.transform.position;
			clone.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			wake(clone);
			return map[original];
		}

		private static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				attach(go, copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
				cloneTree(child.gameObject, map).transform.setParent(go.transform);
			return go;
		}

		private static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private and non-serialized ones included, where
			// Unity's Instantiate copies only serialized fields and leaves the rest at their
			// initial values.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, remap(f.GetValue(from), map));
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		private static object remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null))
				return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array == null)
				return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
