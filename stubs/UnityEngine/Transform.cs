// Stand-in for the Unity engine: Transform and RectTransform. Every object carries a RectTransform;
// rotations are turns about z only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		[NonSerialized] Transform parentTransform;
		float angle;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set => SetParent (value);
		}

		public void SetParent (Transform newParent, bool worldPositionStays = true) {
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			// Only the world position is kept, whereas Unity also keeps the world rotation and
			// scale.
			if (worldPositionStays) {
				position = world;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint (localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint (value);
		}

		public Quaternion rotation {
			get => new Quaternion (angle + (parent == null ? 0 : parent.rotation.angle));
			set => angle = value.angle - (parent == null ? 0 : parent.rotation.angle);
		}

		/// <summary>Moves along the object's own rotated axes, in world units.</summary>
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		Vector3 TransformPoint (Vector3 point) {
			Vector3 inParent = localPosition + new Quaternion (angle) * Vector3.Scale (point, localScale);
			return parent == null ? inParent : parent.TransformPoint (inParent);
		}

		Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 inParent = parent == null ? point : parent.InverseTransformPoint (point);
			Vector3 turned = new Quaternion (-angle) * (inParent - localPosition);
			return new Vector3 (turned.x / localScale.x, turned.y / localScale.y, turned.z / localScale.z);
		}

		internal IEnumerable<GameObject> Tree () {
			return children.SelectMany (c => c.Tree ()).Prepend (gameObject);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }

		/// <summary>The local x and y.</summary>
		public Vector2 anchoredPosition {
			// Here this is just the local x and y, while Unity measures it from the anchors and
			// pivot.
			get => localPosition;
			set => localPosition = new Vector3 (value.x, value.y, localPosition.z);
		}
	}
}
