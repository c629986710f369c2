// Stand-in for the rest of the Unity engine that the game's scripts use: vectors, time, input, application,
// saved settings, resources and the data-holding components. Sounds played write one console line each.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2 (0, 0);

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y); }
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator / (Vector2 a, float d)
		{
			return new Vector2 (a.x / d, a.y / d);
		}

		/// <summary>
		/// Exact comparison, unlike Unity, where vectors less than about 1e-5 apart count as equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator != (Vector2 a, Vector2 b)
		{
			return !(a == b);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 one = new Vector3 (1, 1, 1);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// The system's temporary folder here; Unity gives a folder kept for the app.
		/// </summary>
		public static readonly string persistentDataPath = Path.GetTempPath ();

		public static void Quit ()
		{
			// Only sets the flag the input loop reads; Unity ends the player.
			Engine.quit = true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly System.Collections.Generic.Dictionary<string, int> values = new System.Collections.Generic.Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	// Reads the prefabs that the host registered in Engine.prefabs under their paths.
	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance)
		{
			if (!Engine.prefabs.TryGetValue (path, out GameObject go))
				return null;
			return systemTypeInstance == typeof (GameObject) ? go : go.GetComponent (systemTypeInstance);
		}

		public static T[] LoadAll<T> (string path)
		{
			return Engine.prefabs.Where (p => p.Key.StartsWith (path + "/")).Select (p => p.Value.GetComponent<T> ()).Where (c => c != null).ToArray ();
		}

		/// <summary>
		/// Does nothing here, while Unity frees assets no longer referenced and returns an
		/// operation to wait on.
		/// </summary>
		public static void UnloadUnusedAssets ()
		{
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public enum RigidbodyConstraints { None, FreezeRotation }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public enum LightShadows { None, Hard }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return FindObjectsOfType<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera")); }
		}
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class Sprite : Object
	{
	}

	public class Animator : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Console.WriteLine ("sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	// The device's Java side: there is none here, so these do nothing.
	public class AndroidJavaObject : IDisposable
	{
		public T CallStatic<T> (string methodName, params object[] args)
		{
			return default (T);
		}

		public void CallStatic (string methodName, params object[] args)
		{
		}

		public T GetStatic<T> (string fieldName)
		{
			return default (T);
		}

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}
	}
}
