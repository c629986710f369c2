// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour).
// No rendering or physics: it keeps the lifecycle rules that the game's scripts rely on. Written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		static bool IsNull (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object obj, float t = 0)
		{
			if (obj)
				Engine.doomed[obj] = t;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Engine.Clone (original);
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Clone (original);
		}

		public static T[] FindObjectsOfType<T> ()
		{
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		public static void DontDestroyOnLoad (Object target)
		{
			// Unparents a child object and keeps it; Unity applies DontDestroyOnLoad only to root
			// objects and warns when it is given a child.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.SetParent (null);
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, asset, kept;

		public GameObject (string name = "GameObject", params Type[] components)
		{
			this.name = name;
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
			foreach (Type type in components.Where (t => t != typeof (RectTransform)))
				AddComponent (type);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active != value) {
				active = value;
				Engine.Refresh (this);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Tree (this).Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			(component as Behaviour)?.Refresh ();
			return component;
		}

		// Calls the method on every script of this object, private ones too, as Unity's messages do.
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no component has does nothing here; Unity's default SendMessage logs
			// an error when there is no receiver.
			if (activeInHierarchy)
				foreach (Component component in components.ToArray ())
					Engine.Call (component, methodName, value == null ? new object[0] : new[] { value });
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public bool CompareTag (string tag)
		{
			return gameObject.tag == tag;
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	// Positions are plain world vectors; the parent only hangs the transform in the tree.
	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// forward is a plain field that nothing updates, unlike Unity, where it follows the
		/// rotation.
		/// </summary>
		public Vector3 position, localScale = Vector3.one, forward = new Vector3 (0, 0, 1);
		internal List<Transform> children = new List<Transform> ();
		internal Transform parentTransform;

		/// <summary>
		/// localPosition is the world position here; in Unity it is relative to the parent.
		/// </summary>
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void SetParent (Transform newParent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			Engine.Refresh (gameObject);
		}

		/// <summary>
		/// Adds straight to the world position; by default, Unity's Translate moves along the
		/// object's own axes.
		/// </summary>
		public void Translate (Vector3 translation)
		{
			position += translation;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, running, started, live;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				Refresh ();
			}
		}

		// Awake once when first active; OnEnable/OnDisable as active-and-enabled changes; routines stop on deactivation.
		internal void Refresh ()
		{
			bool wasLive = live;
			live = !destroyed && gameObject.activeInHierarchy;
			if (live && !awoken) {
				awoken = true;
				Engine.Call (this, "Awake");
			}
			if (wasLive && !live)
				Engine.routines.RemoveAll (r => r.owner == this);
			bool on = live && enabled;
			if (on != running) {
				running = on;
				Engine.Call (this, on ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.routines.Add (new Engine.Routine { owner = this, name = methodName, wait = time });
		}

		public void CancelInvoke ()
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.routine == null);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.routine == null && r.name == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Start (new Engine.Routine { owner = this, routine = routine });
		}

		public void StartCoroutine (string methodName, object value)
		{
			Engine.Start (new Engine.Routine { owner = this, name = methodName, routine = (IEnumerator)Engine.Call (this, methodName, value) });
		}

		public void StopCoroutine (string methodName)
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.routine != null && r.name == methodName);
		}
	}
}
