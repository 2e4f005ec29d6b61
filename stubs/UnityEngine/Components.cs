// Stand-in for the Unity engine: the camera, audio, animator, canvases and UI components, Debug,
// Application and PlayerPrefs. Nothing is drawn or heard; each keeps the state the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>The first enabled camera on an active object of the scene.</summary>
		public static Camera main => Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled);
	}

	/// <summary>A blank placeholder with a name.</summary>
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
		}
	}

	/// <summary>Runs no animation.</summary>
	public class Animator : Behaviour {
		public void SetTrigger (string name) {
		}
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public bool blocksRaycasts { get; set; } = true;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static void OpenURL (string url) {
			Console.WriteLine ("(opens " + url + ")");
		}
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out object value) && value is T t ? t : defaultValue;

		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0) => Get (key, defaultValue);
		public static string GetString (string key, string defaultValue = "") => Get (key, defaultValue);
		public static void SetInt (string key, int value) => values [key] = value;
		public static void SetFloat (string key, float value) => values [key] = value;
		public static void SetString (string key, string value) => values [key] = value;
		public static void DeleteAll () => values.Clear ();
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; }
	}

	public class Image : Behaviour {
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
	}

	public class Button : Behaviour {
		public bool interactable { get; set; } = true;
	}
}
