// Stand-in for the Unity engine: the player loop that the host drives a frame at a time, game time,
// invokes by method name and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Invocation> invokes = new List<Invocation> ();
		static List<Action> nextFrame = new List<Action> ();
		internal static int? sceneToLoad;
		internal static int frame;

		/// <summary>Set by the host: builds scene i into the empty scene.</summary>
		public static Action<int> BuildScene;

		class Invocation {
			public MonoBehaviour target;
			public string method;
			public int due, every;
		}

		/// <summary>One frame of Time.deltaTime: a pending scene load, what was put off to this frame,
		/// Start for each active behaviour not yet started (those made meanwhile too), Update for each
		/// started one still active, then the invokes that are due.</summary>
		public static void RunFrame () {
			if (sceneToLoad is int scene) {
				sceneToLoad = null;
				foreach (GameObject o in objects.Where (o => o.transform.parent == null).ToList ()) {
					Object.Destroy (o);
				}
				invokes.Clear ();
				BuildScene (scene);
			}
			List<Action> actions = nextFrame;
			nextFrame = new List<Action> ();
			actions.ForEach (a => a ());
			for (MonoBehaviour behaviour; (behaviour = Active ().FirstOrDefault (b => !b.started && IsActive (b))) != null;) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Active ().Where (b => b.started)) {
				if (IsActive (behaviour)) {
					Call (behaviour, "Update");
				}
			}
			foreach (Invocation invoke in invokes.Where (i => i.due <= frame).ToList ()) {
				invokes.Remove (invoke);
				if (!invoke.target.gameObject.destroyed) {
					Call (invoke.target, invoke.method);
					if (invoke.every > 0) {
						invoke.due += invoke.every;
						invokes.Add (invoke);
					}
				}
			}
			frame++;
		}

		static List<MonoBehaviour> Active () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool IsActive (MonoBehaviour behaviour) {
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Call (MonoBehaviour behaviour, string method) {
			behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (behaviour, null);
		}

		static int Frames (float seconds) {
			return (int)Math.Round (seconds / Time.deltaTime);
		}

		internal static void Schedule (MonoBehaviour target, string method, float time, float repeatRate) {
			invokes.Add (new Invocation { target = target, method = method, due = frame + Frames (time), every = Frames (repeatRate) });
		}

		internal static void OnNextFrame (Action action) {
			nextFrame.Add (action);
		}
	}

	public static class Time {
		public static float deltaTime => 1f / 60;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>At the next frame the scene's objects are destroyed and the host builds scene
		/// sceneBuildIndex.</summary>
		public static void LoadScene (int sceneBuildIndex) {
			PlayerLoop.sceneToLoad = sceneBuildIndex;
		}
	}
}
