/*
 * Spins a spawned bone fragment for its first half second, then leaves its angle fixed.
 * Bird.SpawnBone sets maxRotation right after Instantiate, before the first Update. Each frame
 * adds -maxRotation × 3 degrees per second to z, so maxRotation 200 turns the bone clockwise at
 * 600 degrees per second.
 */
using UnityEngine;
using System.Collections;

public class Bone : MonoBehaviour {

	public float maxRotation =  -200;
	bool doRotate = true;
	// Use this for initialization
	void Start () {
		StartCoroutine (StopRotation ());
	}
	
	// Update is called once per frame
	void Update () {
		if (doRotate) {
			transform.rotation = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + -maxRotation * 3f * Time.deltaTime);
		}
	}

	IEnumerator StopRotation(){
		yield return new WaitForSeconds (0.5f);
		doRotate = false;
	}
}
