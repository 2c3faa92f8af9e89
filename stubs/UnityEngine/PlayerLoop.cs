// Stand-in for the Unity 4 engine: the frame loop on a simulated clock. It loads scenes through
// the builder the player hands it, sends the messages (Awake, OnEnable, Start, Update,
// OnTriggerEnter2D) by name, runs coroutines and invokes, moves 2D bodies, finds trigger overlaps
// and destroys objects at the end of the frame. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float frameTime = 1f / 30f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> output = new List<string>();
		// Host names and addresses the code names, mapped to this machine ("127.0.0.1:8085").
		public static readonly Dictionary<string, string> hosts = new Dictionary<string, string>();
		// The scenes by name, each a builder of its objects; the player fills it.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName = string.Empty;
		public static bool quit;
		public static bool echo = true;
		public static event Action onFrame;

		internal static bool loading;
		internal static double time, levelLoadTime;
		internal static int frameCount;
		static string pendingLevel;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<long> overlaps = new HashSet<long>();
		static List<Action> later = new List<Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public double resumeTime;
			public Routine waitFor;
			public bool done;
			public string name;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		public static void Print(string kind, string text)
		{
			string line = "[" + kind + "] " + text;
			output.Add(line);
			if (echo) Console.WriteLine(line);
		}

		public static void Later(Action action) { later.Add(action); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear();
			routines.Clear();
			invocations.Clear();
			destroys.Clear();
			overlaps.Clear();
			later.Clear();
			output.Clear();
			Input.Reset();
			time = levelLoadTime = 0;
			frameCount = 0;
			pendingLevel = null;
			quit = false;
			sceneName = string.Empty;
		}

		// Removes a built object (and its children) from the scene: it becomes a prefab asset.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void LoadLevel(string name) { pendingLevel = name; }

		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Print("error", "Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keepOnLoad) Kill(go);
			int first = objects.Count;
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			sceneName = name;
			levelLoadTime = time;
			Print("scene", name);
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.activeInHierarchy) Awaken(go);
		}

		public static void Run(float seconds)
		{
			double end = time + seconds - frameTime / 2;
			while (time < end && !quit) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			time += frameTime;
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action action in now) action();

			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || !mb.awoken || !mb.enabled || mb.dying || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				SendMessage(mb, "Start", null);
			}

			// Bodies move once per frame by the whole frame time, whereas Unity steps physics on
			// its own fixed timestep, which can run zero or several times in a frame.
			Physics2D.Step(frameTime);

			// Only Start and Update reach behaviours each frame here; Unity also sends
			// FixedUpdate, LateUpdate and the rendering and GUI messages.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed && !mb.dying && mb.gameObject.activeInHierarchy) SendMessage(mb, "Update", null);

			foreach (Invocation inv in invocations.ToArray())
			{
				if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
				if (inv.at > time + 1e-6) continue;
				if (inv.repeat < 0) invocations.Remove(inv); else inv.at += inv.repeat;
				SendMessage(inv.owner, inv.method, null);
			}

			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (frameCount < r.resumeFrame || time < r.resumeTime - 1e-6 || (r.waitFor != null && !r.waitFor.done)) continue;
				Step(r);
				if (r.done) routines.Remove(r);
			}

			if (onFrame != null) onFrame();

			List<KeyValuePair<Object, double>> due = destroys.FindAll(d => d.Value <= time + 1e-6);
			destroys.RemoveAll(d => d.Value <= time + 1e-6);
			foreach (KeyValuePair<Object, double> d in due) Kill(d.Key);

			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// Awake then OnEnable on each behaviour of an active object and its children, once.
		internal static void Awaken(GameObject go)
		{
			if (go.isPrefab || loading) return;
			foreach (Component c in go.components.ToArray())
			{
				AudioSource source = c as AudioSource;
				if (source != null && !source.awoken && source.playOnAwake) source.Play();
				if (source != null) source.awoken = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.awoken || !go.activeInHierarchy) continue;
				mb.awoken = true;
				SendMessage(mb, "Awake", null);
				if (mb.enabled && !mb.destroyed) SendMessage(mb, "OnEnable", null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Awaken(child.gameObject);
		}

		// Messages go to the most derived declaration of that name, private ones too.
		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static bool SendMessage(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			object result;
			// An exception from a message is rethrown and ends the frame here, while Unity logs it
			// and goes on with the other scripts.
			try { result = m.Invoke(target, arg == null ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			if (result is IEnumerator) StartCoroutine(target, (IEnumerator)result);
			return true;
		}

		/// <summary>
		/// Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D and
		/// OnTriggerExit2D.
		/// </summary>
		internal static void SendTrigger(GameObject go, Collider2D other)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) SendMessage((MonoBehaviour)c, "OnTriggerEnter2D", other);
		}

		internal static bool Overlapping(long pair, bool now)
		{
			bool was = overlaps.Contains(pair);
			if (now) overlaps.Add(pair); else overlaps.Remove(pair);
			return now && !was;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			if (r.done) routines.Remove(r);
			return new Coroutine { routine = r };
		}

		// Started by name, so that StopCoroutine with that name stops it, as in Unity.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name)
		{
			Coroutine c = StartCoroutine(owner, (IEnumerator)Find(owner.GetType(), name, 0).Invoke(owner, null));
			c.routine.name = name;
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name) r.done = true;
		}

		static void Step(Routine r)
		{
			r.waitFor = null;
			r.resumeTime = 0;
			r.resumeFrame = frameCount + 1;
			if (!r.body.MoveNext()) { r.done = true; return; }
			object yielded = r.body.Current;
			// Any other yielded value, WaitForEndOfFrame included, resumes the routine next frame
			// here, while Unity resumes WaitForEndOfFrame at the end of the same frame.
			if (yielded is WaitForSeconds) r.resumeTime = time + ((WaitForSeconds)yielded).seconds;
			else if (yielded is Coroutine) r.waitFor = ((Coroutine)yielded).routine;
			else if (yielded is IEnumerator) r.waitFor = StartCoroutine(r.owner, (IEnumerator)yielded).routine;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj == null) return;
			if (delay <= 0 && obj is Component) obj.dying = true;
			destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		/// <summary>
		/// Destroying here sends no OnDisable or OnDestroy, which Unity calls on the destroyed
		/// object's behaviours.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				objects.RemoveAll(o => ReferenceEquals(o, go));
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				if ((object)go.transform.parent != null) go.transform.parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject.components.RemoveAll(c => ReferenceEquals(c, obj));
			}
		}

		// Instantiate: clones the object with its children and components; references to the
		// original's own parts point at the clone's.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneObjects(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) Awaken(copy);
			return (Object)map[original];
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			if (parent != null) copy.transform.parent = parent;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CloneObjects(child.gameObject, copy.transform, map);
			return copy;
		}

		// Engine components keep all their state; scripts keep their serialized (public) fields.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool engine = from.GetType().Assembly == typeof(PlayerLoop).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool inEngine = t.Assembly == typeof(PlayerLoop).Assembly;
					// Public fields marked NonSerialized or readonly are copied here too, though
					// Unity's Instantiate does not carry them over.
					if (!(inEngine ? engine || t == typeof(Behaviour) : f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (f.FieldType == typeof(List<Transform>)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is Material) return ((Material)value).Copy();
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
