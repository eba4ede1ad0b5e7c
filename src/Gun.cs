/*
 * Fires upward bullets from a magazine and shows the count in a UI text. Each Update fires when
 * PipeController reports a touch on the gun and the shared cooldown has expired. FireBullet either
 * spends a bullet, with sound, a short recoil and a bullet destroyed after 3 seconds, or, when the
 * magazine is empty, starts a reload that refills it after reloadingTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
	public GameObject bullet;
	public int maxBullets = 10;
	public float reloadingTime = 5f;
	public float bulletSpeed = 25f;

	private int currentBullets;
	private bool isReloading;
	
	public Transform bulletPos;

	public Text bullets;

	public AudioClip fireSound;

	private bool playFireAnim;
	private Vector3 myInitialPos;
	private float timeStamp = 0.25f;
	RaycastHit2D hit;
	/// <summary>
	/// Static, so the 0.25-second cooldown is shared by every Gun instance, and a shot from one
	/// delays all the others.
	/// </summary>
	private static float lastTime = 0;
	// Use this for initialization
	void Start () {
		currentBullets = maxBullets;
		bullets.text = "Bullets : " + currentBullets;
		myInitialPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (PipeController.Instance.GetTouchAtGun() && Time.time > lastTime) {
			FireBullet ();
			// lastTime advances even when FireBullet returns during a reload or starts one, so a
			// tap on an empty gun also uses up the cooldown.
			lastTime = Time.time + timeStamp;
		}

		if (playFireAnim) {
			// During the 0.05-second recoil the gun slides down at 15 units per second, then snaps
			// back to its starting local position.
			transform.localPosition -= new Vector3 (0, 15 * Time.deltaTime, 0);
		} else if (transform.localPosition != myInitialPos) {
			transform.localPosition = myInitialPos;
		}

	}

	public void FireBullet(){
		if (isReloading) {
			return;
		}

		if (currentBullets > 0) {
			SoundManager.Instance.PlaySingleShot (fireSound);
			currentBullets--;
			StartCoroutine (PlayFireAnim ());
			GameObject bulletInstance = Instantiate (bullet, bulletPos.position,Quaternion.identity) as GameObject;
			bulletInstance.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, bulletSpeed);
			bullets.text = "Bullets : " + currentBullets;
			Destroy (bulletInstance, 3f);
		} else {
			// With maxBullets 10, the eleventh tap finds 0 bullets and only starts the reload;
			// isReloading then blocks every tap until ReloadBullets refills.
			isReloading = true;
			bullets.text = "Reloading...";
			StartCoroutine (ReloadBullets ());
		}
	}

	IEnumerator ReloadBullets(){
		yield return new WaitForSeconds (reloadingTime);
		currentBullets = maxBullets;
		bullets.text = "Bullets : " + currentBullets;
		isReloading = false;
	}

	IEnumerator PlayFireAnim(){
		playFireAnim = true;
		yield return new WaitForSeconds (0.05f);
		playFireAnim = false;
	}
}
