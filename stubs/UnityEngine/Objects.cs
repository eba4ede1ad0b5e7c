// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with only
// the members that the game's scripts, the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return base.Equals (other);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		internal Object Copy () {
			return (Object)MemberwiseClone ();
		}

		// Other objects, such as a texture, hold nothing native here and go at once.
		public static void Destroy (Object obj, float t = 0f) {
			if (obj is GameObject target) {
				Engine.Destroy (target, t);
			} else {
				// For anything but a GameObject, the delay is ignored and the object is only
				// flagged at once; a flagged component stays on its object and the engine still
				// sends it messages, while Unity removes it after the frame and sends it nothing
				// more.
				obj.destroyed = true;
			}
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate ((GameObject)original, position, rotation);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType (typeof (T));
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.Components<Component> ().FirstOrDefault (type.IsInstanceOfType);
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Components<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Deactivating stops the coroutines below; activating sends Awake to what never had it.
		public void SetActive (bool value) {
			activeSelf = value;
			if (value) {
				Engine.AwakePending ();
			} else {
				Engine.StopCoroutines ();
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>
	/// A child keeps its offset from its parent; rotation and scale are not passed down.
	/// </summary>
	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = keep;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5f;

		public static Camera main {
			// This returns the first active Camera of any tag; Unity returns the first enabled
			// camera tagged MainCamera.
			get { return Object.FindObjectOfType<Camera> (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 point) {
			float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
			return transform.position + new Vector3 ((point.x / Screen.width - 0.5f) * width, (point.y / Screen.height - 0.5f) * height, 0f);
		}
	}
}
