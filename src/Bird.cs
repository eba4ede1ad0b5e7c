/*
 * Drives one enemy bird. Each physics step it drifts right at a randomized speed, and when it
 * falls faster than a random threshold it is kicked upward and tilted, then slowly turns nose-down
 * again. Apart from the drift, this motion pauses while GameManager reports the game not started,
 * over or paused. Collisions and CentreCollider decide its fate: a bullet or the blade kills it
 * through Dead, which scores, plays the clip, leaves GameManager.allBirds and spawns blood, wings
 * and bones, while hitting bounds just destroys it. At game over GameManager calls FreeMe on each
 * listed bird.
 */
using UnityEngine;
using System.Collections;

public class Bird : MonoBehaviour {

	/// <summary>
	/// Horizontal speed, applied leftward, given to the bird when it collides with the player.
	/// </summary>
	public float backVelocity = 12f;
	/// <summary>
	/// Lower end of the drift speed range; Start replaces it with a value from velocityX to
	/// velocityX + 7.
	/// </summary>
	public float velocityX = 9f;
	/// <summary>
	/// Base of the fall-speed threshold that triggers the upward kick in FixedUpdate; Start lowers
	/// it for fast birds.
	/// </summary>
	public float velocityY = 6f;
	public float upVelocityTime = 0.4f;
	private bool isUpVelocity;
	public bool isCentreCollider;
	/// <summary>
	/// Only birds with this set can be killed by CentreCollider, and then only while PipeController
	/// reports a click.
	/// </summary>
	public bool isBladeCollider;
	public AudioClip deathClip;

	public GameObject[] bones;
	public GameObject[] boneSpawnPos;
	public GameObject blood;
	public GameObject wings;

	private  Rigidbody2D myRB;

	#region Monobehaviour Functions

	/// <summary>
	/// Raised once per Update, so it is still 0 when Awake runs.
	/// </summary>
	int counter = 0;
	void Awake(){
		

		// Because counter is 0 here, counter % 120 is 0, and only the stored SoundOn string
		// decides whether the source plays or is disabled.
		if (PlayerPrefs.GetString ("SoundOn").Equals ("true") && counter % 120 == 0) {
			GetComponent<AudioSource>().Play ();
		} else {
			GetComponent<AudioSource>().enabled = false;
		}
		myRB = GetComponent<Rigidbody2D> ();
	}

	void Start () {
		// Inspector values are replaced by every active object carrying this tag at start;
		// SpawnBone and SpawnBlood index this array, so at least one such object must exist.
		boneSpawnPos = GameObject.FindGameObjectsWithTag ("BoneSpawPos");

		// Float Random.Range includes both ends, so with the default 9 the speed lands between 9
		// and 16.
		velocityX = UnityEngine.Random.Range (velocityX, velocityX + 7f);
		// Faster birds get a lower bounce threshold: velocityX 14 gives velocityY 6 + (11 - 14) =
		// 3, so they fall less before the next kick.
		if (velocityX > 11f) {
			velocityY +=  11f - velocityX;
		}
	}

	void Update () {
		counter++;
		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}
	}

	void FixedUpdate () {
		// The transform moves before the state check, so birds keep sliding right even while the
		// game is not running.
		transform.position = new Vector2 (transform.position.x +  velocityX * Time.deltaTime, transform.position.y);
		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}

		// A new threshold is drawn each step: with velocityY 6, the kick fires once downward speed
		// passes a value between 6 and 9.
		if (myRB.velocity.y < -UnityEngine.Random.Range(velocityY, velocityY + 3f)) {
			Vector2 temp = GetComponent<Rigidbody2D>().velocity;
			// Integer Random.Range excludes the top, so the upward speed is 10 to 17 and the tilt
			// below is 30 to 69 degrees.
			temp.y = UnityEngine.Random.Range (10, 18);
			temp.x = 0;

			myRB.velocity = temp;

			transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, UnityEngine.Random.Range (30, 70)));
		}

		Vector3 rotateBy = transform.rotation.eulerAngles;
		// Each step turns the bird clockwise by 60 to 70 degrees per second, which undoes the
		// kick's tilt as it falls.
		rotateBy.z -= UnityEngine.Random.Range (60, 71) * Time.deltaTime;
		transform.rotation = Quaternion.Euler (rotateBy);

	}

	#endregion

	void AddUpVelocity(){

		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}

		Vector2 tempVelocity = GetComponent<Rigidbody2D>().velocity;
		tempVelocity.y += velocityY;

		GetComponent<Rigidbody2D> ().velocity = tempVelocity;
	}

	IEnumerator MoveFlappyBird () {
		yield return new WaitForSeconds (upVelocityTime);
		StartCoroutine (MoveFlappyBird ());
	}

	void AddBackVelocity(){

		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}
		// The whole velocity is replaced, so vertical motion is cancelled along with the push
		// back.
		GetComponent<Rigidbody2D>().velocity = new Vector2 (-backVelocity, 0);
		ResetRotation ();
	}

	public void RotateBird(){
		Vector3 rotateBy = transform.rotation.eulerAngles;
		rotateBy.z += -25 * Time.deltaTime;
		transform.rotation = Quaternion.Euler (rotateBy);
	}

	public void ResetRotation(){
		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}

		transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 0));
	}

	/// <summary>
	/// Launches the bird up and right at 15, 15, tilted 45 degrees, and makes its collider a
	/// trigger so it passes through solid colliders while GameManager waits to destroy it.
	/// </summary>
	public void FreeMe(){
		Vector2 tempVelocity = GetComponent<Rigidbody2D>().velocity;
		tempVelocity.y = 15f;
		tempVelocity.x = 15f;
		myRB.velocity = tempVelocity;
	
		transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 45));
		upVelocityTime = 0f;
		gameObject.GetComponent<Collider2D> ().isTrigger = true;
	}

	#region Collisions Function

	void OnCollisionEnter2D(Collision2D other){
		if (other.transform.tag.Equals ("Player")) {
			AddBackVelocity ();
		}
		if (other.transform.tag.Equals ("Bullet")) {
			Dead (true);
		}
		// This path skips Dead, so no score is given and the allBirds entry stays behind and later
		// reads as null, which FreeAllBirds skips.
		if (other.transform.tag.Equals ("Bounds")) {
			Destroy (gameObject);
		}
	}

	#endregion

	public void Dead(bool bullet =false){
		// A bullet kill always counts; otherwise the bird needs isBladeCollider and a click
		// reported by PipeController, so CentreCollider's calls on other birds do nothing.
		if (bullet || (isBladeCollider && PipeController.Instance.isClicked)) {
			

			ScoreManager.Instance.AddScore ();
			SoundManager.Instance.PlaySingleShot (deathClip);
			// Taking the bird out of allBirds here keeps the list to live birds for FreeAllBirds.
			GameManager.Instance.allBirds.Remove(gameObject);
			// Destroy takes effect only at the end of the frame, so this bird's position is still
			// valid for the spawns that run first.
			SpawnBloodAtMyLocation ();
			SpawnWings ();
			SpawnBone ();
			SpawnBlood ();
			Destroy (gameObject);
		}
	}

	#region Spawn Blood and Bones

	public void SpawnBone(){
		// An integer range topped by the array length picks a valid index in each array; an empty
		// array would make this fail.
		GameObject go = Instantiate (bones [UnityEngine.Random.Range (0, bones.Length)], boneSpawnPos [UnityEngine.Random.Range (0, boneSpawnPos.Length)].transform.position,
			                Quaternion.identity) as GameObject;
		// Fragments fly right at 8 to 50 units per second, spin with a maxRotation from 170 to
		// 720, and are removed after 11 to 20 seconds.
		go.GetComponent<Rigidbody2D> ().velocity = new Vector2 (UnityEngine.Random.Range (8, 51), 0);

		float rotationVal = UnityEngine.Random.Range (170f, 721f);
		go.GetComponent<Bone> ().maxRotation = rotationVal;
		Destroy (go, UnityEngine.Random.Range (11, 21));
	}

	public void SpawnBloodAtMyLocation(){
		GameObject go = Instantiate (blood, gameObject.transform.position, Quaternion.identity) as GameObject;
		// Blood effects last half a second.
		Destroy (go, 0.5f);
	}

	public void SpawnBlood(){
		GameObject go = Instantiate (blood, boneSpawnPos [UnityEngine.Random.Range (0, boneSpawnPos.Length)].transform.position,
			                Quaternion.identity) as GameObject;
		go.GetComponent<Rigidbody2D> ().velocity = new Vector2 (UnityEngine.Random.Range (15, 31), 0);
		Destroy (go, 0.5f);
	}

	public void SpawnWings(){
		GameObject go = Instantiate (wings,gameObject.transform.position,
			Quaternion.identity) as GameObject;
		Destroy (go, 0.5f);
	}
	#endregion
}
