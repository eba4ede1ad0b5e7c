// Stand-in for the Unity engine (not Unity's code): 2D bodies and box colliders. The loop in
// Engine.cs moves the bodies and reports their overlaps; nothing pushes bodies apart.
using System;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collider2D : Component {
		public bool isTrigger;

		internal Vector2 Half {
			get { return ((BoxCollider2D)this).size * 0.5f; }
		}

		internal bool Overlaps (Collider2D other) {
			Vector2 d = transform.position - other.transform.position, reach = Half + other.Half;
			return Math.Abs (d.x) < reach.x && Math.Abs (d.y) < reach.y;
		}

		public bool OverlapPoint (Vector2 point) {
			Vector2 d = point - (Vector2)transform.position;
			return Math.Abs (d.x) <= Half.x && Math.Abs (d.y) <= Half.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public class Collision2D {
		public readonly GameObject gameObject;

		internal Collision2D (GameObject other) {
			gameObject = other;
		}

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public struct RaycastHit2D {
	}
}
