// Stand-in for the Unity engine (not Unity's code): the host's loop. It builds a scene with the
// builder that the start registered under its name, and runs frames of 1/60 s that send the
// scripts their messages by name, move the bodies and run the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		// Where Application.persistentDataPath points; the tests point it elsewhere.
		public static string DataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "pipe-birds");
		public static string Scene { get; private set; }
		public static bool quit;
		internal static string pendingScene;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		static bool building;
		static int frames, steps;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame, step;
		}

		public static void Register (string scene, Action build) {
			builders[scene] = build;
		}

		/// <summary>
		/// Destroys the running scene and builds the named one; Awake follows once it is whole.
		/// </summary>
		public static void Load (string scene) {
			foreach (GameObject o in objects.ToArray ()) {
				DestroyNow (o);
			}
			routines.Clear ();
			destroys.Clear ();
			contacts.Clear ();
			Scene = scene;
			building = true;
			builders[scene] ();
			building = false;
			AwakePending ();
		}

		/// <summary>
		/// A template object, kept out of the scene, for Instantiate to copy.
		/// </summary>
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject (name);
			objects.Remove (prefab);
			return prefab;
		}

		public static void Frame () {
			frames++;
			Time.time += Time.deltaTime;
			StartPending ();
			// One physics step runs each frame whenever timeScale is above zero, whatever its
			// size; Unity runs more or fewer fixed steps as scaled time passes.
			if (Time.timeScale > 0f) {
				Send ("FixedUpdate");
				foreach (Rigidbody2D body in Components<Rigidbody2D> ()) {
					body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
					body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				}
				Contacts ();
				steps++;
			}
			StartPending ();
			Send ("Update");
			foreach (Routine routine in routines.ToArray ()) {
				if (routines.Contains (routine) && Due (routine)) {
					Advance (routine);
				}
			}
			Input.EndFrame ();
			foreach (var due in destroys.Where (d => d.time <= Time.time).ToList ()) {
				destroys.Remove (due);
				DestroyNow (due.target);
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load (scene);
			}
		}

		internal static List<T> Components<T> () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		static void Send (string message) {
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour> ()) {
				if (behaviour.started) {
					Send (behaviour, message);
				}
			}
		}

		static void Send (GameObject target, string message, object argument) {
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour> ()) {
				Send (behaviour, message, argument);
			}
		}

		// Private methods too, as Unity finds them; none goes to an inactive object.
		static void Send (MonoBehaviour behaviour, string message, object argument = null) {
			if (!behaviour.gameObject.activeInHierarchy) {
				return;
			}
			(Type, string) key = (behaviour.GetType (), message);
			if (!methods.TryGetValue (key, out MethodInfo method)) {
				methods[key] = method = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			method?.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { argument }, null);
		}

		internal static void AwakePending () {
			if (building) {
				return;
			}
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour> ()) {
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					Send (behaviour, "Awake");
				}
			}
		}

		static void StartPending () {
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour> ()) {
				if (behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			}
		}

		// Where two boxes overlap and one of them has a body: trigger messages when either is a
		// trigger, else a collision message on the first step.
		static void Contacts () {
			List<Collider2D> colliders = Components<Collider2D> ();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// Only a body on the collider's own object counts here; Unity also ties a
					// collider to a Rigidbody2D on a parent.
					if ((a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null) || !a.Overlaps (b)) {
						continue;
					}
					touching.Add ((a, b));
					bool first = !contacts.Contains ((a, b));
					if (a.isTrigger || b.isTrigger) {
						string message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						Send (a.gameObject, message, b);
						Send (b.gameObject, message, a);
					} else if (first) {
						Send (a.gameObject, "OnCollisionEnter2D", new Collision2D (b.gameObject));
						Send (b.gameObject, "OnCollisionEnter2D", new Collision2D (a.gameObject));
					}
				}
			}
			contacts = touching;
		}

		internal static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Children are not copied, and each component is copied field by field, so a field
			// pointing at the template or its parts still points there; Unity copies the whole
			// hierarchy and redirects such references.
			foreach (Component component in original.components.Where (c => !(c is Transform))) {
				Component clone = (Component)component.Copy ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			AwakePending ();
			return copy;
		}

		internal static void Destroy (GameObject target, float delay) {
			destroys.Add ((target, Time.time + delay));
		}

		static void DestroyNow (GameObject target) {
			if (target.destroyed) {
				return;
			}
			foreach (Transform child in target.transform.children.ToArray ()) {
				DestroyNow (child.gameObject);
			}
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour> ().Where (b => b.awoken)) {
				Send (behaviour, "OnDestroy");
			}
			target.destroyed = true;
			target.components.ForEach (c => c.destroyed = true);
			objects.Remove (target);
			StopCoroutines ();
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Advance (routine);
		}

		internal static void StopCoroutines () {
			routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Advance (Routine routine) {
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			routine.wait = routine.body.Current;
			routine.until = Time.time + ((routine.wait as WaitForSeconds)?.seconds ?? 0f);
			routine.frame = frames;
			routine.step = steps;
		}

		static bool Due (Routine routine) {
			if (routine.wait is WaitForSeconds) {
				return Time.time >= routine.until;
			}
			if (routine.wait is WaitForFixedUpdate) {
				return steps > routine.step;
			}
			return routine.wait is WaitForEndOfFrame || frames > routine.frame;
		}
	}
}
