/*
 * Kills birds that enter or stay in this trigger, and plays a sound when a pipe piece touches it.
 * Kills go through Bird.Dead without the bullet flag, so they succeed only for blade birds while
 * PipeController reports a click. OnTriggerStay2D retries every physics step, so a bird already
 * inside dies as soon as the click comes.
 */
using UnityEngine;

public class CentreCollider : MonoBehaviour {

	public AudioClip pipeSound;
	private float lastTime;
	float timeStamp = 1f;
	// Use this for initialization
	void Start () {
		lastTime = 0;	
	}

	void OnTriggerEnter2D(Collider2D other){

		if (other.tag.Equals ("Bird")) {
			other.GetComponent<Bird> ().Dead ();
		}

		if(other.tag.Equals("UpperPipe") || other.tag.Equals("LowerPipe")) {
			SoundManager.Instance.PlaySingleShot (pipeSound);
		}

	}

	void OnTriggerStay2D(Collider2D other){
		if (other.tag.Equals ("Bird") && other.gameObject != null) {
			other.GetComponent<Bird> ().Dead ();
		}
	}

}
