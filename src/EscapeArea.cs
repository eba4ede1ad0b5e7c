using UnityEngine;

public class EscapeArea : MonoBehaviour {

	/// <summary>
	/// A bird that reaches this area ends the game.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals ("Bird")) {
			GameManager.Instance.GameOver ();
		}
	}
}
