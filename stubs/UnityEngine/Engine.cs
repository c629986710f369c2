// The Unity stand-in's own class (not a Unity name): it holds the scene's objects, the prefabs that the host
// registers, and runs the frames: Start, Update, invokes and coroutines on scaled time, destroys, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances a fixed 0.05 s, so deltaTime is always 0.05 times timeScale; in
		/// Unity it varies with the real frame rate.
		/// </summary>
		public const float frameTime = 0.05f;
		public static Action<string> onSceneLoaded;
		public static bool quit;
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static string activeScene = "", sceneToLoad;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public float wait;
		}

		// Runs frames for that many seconds (one frame at least).
		public static void Step (float seconds)
		{
			for (int i = 0; i < Math.Max (1, (int)Math.Round (seconds / frameTime)); i++)
				Frame ();
		}

		// The key counts as pressed in the next frame.
		public static void Press (KeyCode key)
		{
			keys.Add (key);
		}

		// Takes a GameObject built inactive out of the scene, as an asset that Instantiate copies.
		public static GameObject Prefab (GameObject go)
		{
			foreach (GameObject part in Tree (go))
				objects.Remove (part);
			go.asset = true;
			go.active = true;
			return go;
		}

		static void Frame ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			List<Behaviour> live = objects.ToList ().SelectMany (go => go.components.OfType<Behaviour> ()).ToList ();
			foreach (Behaviour b in live.Where (b => b.running && !b.started).ToList ()) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (Behaviour b in live.Where (b => b.running && b.started))
				Call (b, "Update");
			keys.Clear ();
			foreach (Routine r in routines.ToList ()) {
				if (!routines.Contains (r) || (r.wait -= Time.deltaTime) > 0.0001f)
					continue;
				if (r.routine != null) {
					Advance (r);
				} else {
					routines.Remove (r);
					Call (r.owner, r.name);
				}
			}
			foreach (Object o in doomed.Keys.ToList ())
				if ((doomed[o] -= Time.deltaTime) <= 0.0001f) {
					doomed.Remove (o);
					Kill (o);
				}
			if (sceneToLoad != null) {
				activeScene = sceneToLoad;
				sceneToLoad = null;
				foreach (GameObject go in objects.Where (go => go.transform.parent == null && !go.kept).ToList ())
					Kill (go);
				onSceneLoaded?.Invoke (activeScene);
			}
		}

		internal static void Start (Routine r)
		{
			routines.Add (r);
			Advance (r);
		}

		static void Advance (Routine r)
		{
			if (!r.routine.MoveNext ())
				routines.Remove (r);
			else
				r.wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
		}

		static void Kill (Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToList ())
					Kill (child.gameObject);
				go.transform.parentTransform?.children.Remove (go.transform);
				foreach (Component c in go.components.ToList ())
					Kill (c);
				objects.Remove (go);
			} else if (o is Component c) {
				c.destroyed = true;
				routines.RemoveAll (r => r.owner == c);
				if (c is Behaviour b) {
					b.Refresh ();
					if (b.awoken)
						Call (b, "OnDestroy");
				}
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		internal static IEnumerable<GameObject> Tree (GameObject go)
		{
			return new[] { go }.Concat (go.transform.children.ToList ().SelectMany (t => Tree (t.gameObject)));
		}

		internal static void Refresh (GameObject go)
		{
			foreach (GameObject part in Tree (go).ToList ())
				foreach (Behaviour b in part.components.OfType<Behaviour> ().ToList ())
					b.Refresh ();
		}

		// Calls a method by name, private ones and those of base classes too; null when there is none.
		internal static object Call (object target, string name, params object[] args)
		{
			var key = (target.GetType (), name, args.Length);
			if (!methods.TryGetValue (key, out MethodInfo method)) {
				for (Type t = key.Item1; t != null && method == null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args.Length);
				methods[key] = method;
			}
			try {
				return method?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				return null;
			}
		}

		// Instantiate: copies the tree with its components; fields that point inside it point at the copies.
		internal static Object Clone (Object original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original as GameObject ?? ((Component)original).gameObject, map);
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object o && map.ContainsKey (o))
							f.SetValue (c, map[o]);
						else if (f.GetValue (c) is Object[] array) {
							Array copied = (Array)array.Clone ();
							for (int i = 0; i < array.Length; i++)
								if (array[i] != null && map.ContainsKey (array[i]))
									copied.SetValue (map[array[i]], i);
							f.SetValue (c, copied);
						}
					}
			Refresh (copy);
			return map[original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = (GameObject)source.Copy ();
			map[source] = go;
			go.asset = false;
			go.components = new List<Component> ();
			objects.Add (go);
			foreach (Component c in source.components) {
				Component copy = (Component)c.Copy ();
				copy.gameObject = go;
				if (copy is Behaviour b)
					b.awoken = b.running = b.started = b.live = false;
				// The copy gets an empty onClick, so no listener carries over; Unity keeps the
				// persistent listeners that a button was given in the editor.
				if (copy is UI.Button button)
					button.onClick = new Events.UnityEvent ();
				go.components.Add (copy);
				map[c] = copy;
			}
			go.transform = (Transform)map[source.transform];
			go.transform.children = new List<Transform> ();
			go.transform.parentTransform = null;
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = Copy (child.gameObject, map);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add (childCopy.transform);
			}
			return go;
		}
	}
}
