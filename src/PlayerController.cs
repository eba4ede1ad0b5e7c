/*
 * When a Bird-tagged object collides, sets its Bird's isBladeCollider flag and snaps it onto
 * centreCollider's position.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public Transform centreCollider;

	void OnCollisionEnter2D (Collision2D collision) { 

		if(collision.transform.tag.Equals("Bird")){

			collision.gameObject.GetComponent<Bird>().isBladeCollider = true;
			collision.transform.position = centreCollider.transform.position;
		}
	}
	
}
