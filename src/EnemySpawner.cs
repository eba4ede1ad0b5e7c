/*
 * Keeps creating random bird prefabs at one of the first three spawn points and registers each in
 * GameManager.allBirds so game over can free them. Start spawns two birds and begins a loop in
 * which each coroutine spawns one bird, waits 0.15 to 0.35 seconds and starts its successor. While
 * the game is not running, spawns are skipped rather than queued, and the timed wait stalls when
 * Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour {

	public Transform[] spawnPoints;
	public GameObject[] birds;
	public int currentLevel;
	public Vector2 spawnTime =  new Vector2 (0.15f, 0.35f);

	private float timeToIncreaseSpeed = 10f;
	// Use this for initialization
	void Start () {
		SpawnBird ();
		SpawnBird ();
		StartCoroutine (StartSpawningBirds ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Raises currentLevel by one every 10 seconds of scaled time and resets the countdown each
	/// time.
	/// </summary>
	void HandleSpeedWithTime(){
		timeToIncreaseSpeed -=  Time.deltaTime;

		if (timeToIncreaseSpeed <= 0) {
			currentLevel++;
			timeToIncreaseSpeed =  10f;
		}
	}

	void SpawnBird(){
		
		if (!GameManager.Instance.isGameStart || GameManager.Instance.isGameover || GameManager.Instance.isGamePause) {
			return;
		}

		// Integer Random.Range gives 0, 1 or 2, so spawnPoints needs at least three entries, and
		// any further ones are never used.
		int num = UnityEngine.Random.Range (0, 3);
		Vector3 birdPos = spawnPoints [num].position;

		GameObject birdObj = Instantiate (birds [UnityEngine.Random.Range (0, birds.Length)], birdPos, Quaternion.identity)as GameObject;
		GameManager.Instance.allBirds.Add(birdObj);
	}

	IEnumerator StartSpawningBirds(){
		SpawnBird ();

		yield return new WaitForSeconds (UnityEngine.Random.Range (spawnTime.x, spawnTime.y));
		StartCoroutine (StartSpawningBirds ());
	}

}
