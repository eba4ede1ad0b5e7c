using UnityEngine;

/// <summary>
/// While the game runs, a press held anywhere but on the gun closes the two pipes onto the centre;
/// releasing it takes them back to where they started.
/// </summary>
public class PipeController : MonoBehaviour {

	public Transform upperPipe;
	public Transform lowerPipe;
	// How far each pipe moves to meet the other at the centre, and how fast.
	public float closeDistance = 5f;
	public float speed = 40f;
	public bool isClicked;

	private Vector3 upperStartPos;
	private Vector3 lowerStartPos;

	private static PipeController instance;
	public static PipeController Instance {
		get {
			if(instance == null)
			{ 
				instance = FindObjectOfType<PipeController>();
			}

			return instance;
		}

	}

	void Start () {
		upperStartPos = upperPipe.position;
		lowerStartPos = lowerPipe.position;
	}

	void Update () {
		isClicked = Input.GetMouseButton (0) && !GetTouchAtGun () && GameManager.Instance.isGameStart
			&& !GameManager.Instance.isGameover && !GameManager.Instance.isGamePause;

		Vector3 closeBy = new Vector3 (0f, isClicked ? closeDistance : 0f, 0f);
		upperPipe.position = Vector3.MoveTowards (upperPipe.position, upperStartPos - closeBy, speed * Time.deltaTime);
		lowerPipe.position = Vector3.MoveTowards (lowerPipe.position, lowerStartPos + closeBy, speed * Time.deltaTime);
	}

	/// <summary>
	/// True while a press is held on the active gun, the only one that the scene lets be found.
	/// </summary>
	public bool GetTouchAtGun () {
		return Input.GetMouseButton (0) && FindObjectOfType<Gun> ().GetComponent<Collider2D> ()
			.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
	}
}
