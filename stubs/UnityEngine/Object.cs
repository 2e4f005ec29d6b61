// Stand-in for the Unity engine: objects, components and behaviours, with only the members that
// the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		/// <summary>A deep copy of the object with its children; references into the copied tree
		/// point at the copies.</summary>
		public static T Instantiate<T> (T original) where T : Object {
			var copies = new Dictionary<Object, Object> ();
			// Only a GameObject can be passed here. Unity also accepts a component and copies its
			// object, but for a component this cast throws.
			var source = (GameObject)(Object)original;
			GameObject copy = CopyTree (source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (var pair in copies.Where (p => p.Key is Component)) {
				for (Type type = pair.Key.GetType (); type != typeof (Component); type = type.BaseType) {
					// Every field not marked NonSerialized is copied, private ones included,
					// whereas Unity copies only public fields and those marked SerializeField.
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.IsDefined (typeof (NonSerializedAttribute), false)) {
							continue;
						}
						object value = field.GetValue (pair.Key);
						field.SetValue (pair.Value, value is Object o && copies.TryGetValue (o, out Object mapped) ? mapped : value);
					}
				}
			}
			return (T)(Object)copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			var copy = new GameObject (source.name);
			copy.SetActive (source.activeSelf);
			copies [source] = copy;
			copies [source.transform] = copy.transform;
			copy.transform.SetParent (parent, false);
			foreach (Component component in source.components.Skip (1)) {
				copies [component] = copy.Add ((Component)Activator.CreateInstance (component.GetType (), true));
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>Takes the object and its children out of the scene, calling OnDestroy on their
		/// behaviours that have started.</summary>
		public static void Destroy (GameObject obj) {
			if (obj.destroyed) {
				return;
			}
			// Destruction happens at once here, while Unity's Destroy waits until the end of the
			// current frame.
			obj.transform.SetParent (null, false);
			foreach (GameObject o in obj.transform.Tree ()) {
				o.destroyed = true;
				PlayerLoop.objects.Remove (o);
				foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour> ().Where (b => b.started)) {
					PlayerLoop.Call (behaviour, "OnDestroy");
				}
			}
		}

		/// <summary>The components of type T on the active objects of the scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component {
			return PlayerLoop.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			Add (new RectTransform ());
			PlayerLoop.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Add (new T ());
		}

		internal Component Add (Component component) {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>The active object of the loaded scene with this name, or null.</summary>
		public static GameObject Find (string name) {
			// Only an exact name matches, whereas Unity's Find also accepts a path with slashes.
			return PlayerLoop.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool started;

		public void Invoke (string methodName, float time) {
			PlayerLoop.Schedule (this, methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			PlayerLoop.Schedule (this, methodName, time, repeatRate);
		}
	}
}
