// Stand-in for Unity's UI, events, event system and scene manager. A Text that is given a text writes it as one
// console line, which is how a person sees the game run here.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		event Action listeners;

		public void AddListener (Action call)
		{
			listeners += call;
		}

		public void Invoke ()
		{
			listeners?.Invoke ();
		}
	}
}

namespace UnityEngine.UI
{
	// Writes its text as a console line when it is given one while shown, or shown with a text not yet written.
	public class Text : Behaviour
	{
		string value = "", shown;

		public string text {
			get { return value; }
			set {
				this.value = value;
				shown = null;
				OnEnable ();
			}
		}

		void OnEnable ()
		{
			if (running && shown != value && value.Length > 0) {
				shown = value;
				Console.WriteLine (name + ": " + value.Replace ("\n", " "));
			}
		}
	}

	/// <summary>
	/// Setting isOn fires no onValueChanged here, unlike Unity's Toggle; it only writes a line.
	/// </summary>
	public class Toggle : Behaviour
	{
		bool value;
		public bool interactable = true;

		public bool isOn {
			get { return value; }
			set {
				this.value = value;
				Console.WriteLine (name + ": " + (value ? "on" : "off"));
			}
		}
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// The scene is swapped at the end of the frame: every object not kept is destroyed, then the host's
	// Engine.onSceneLoaded builds the new one.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}
