using UnityEngine;

public class EscapeArea : MonoBehaviour {

	/// <summary>
	/// A bird that reaches this area ends the game; the birds freed at game over do not end it again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals ("Bird") && !GameManager.Instance.isGameover) {
			GameManager.Instance.GameOver ();
		}
	}
}
