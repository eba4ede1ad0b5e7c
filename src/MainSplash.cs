using UnityEngine;

/// <summary>
/// A splash scene that goes straight to the main menu.
/// </summary>
public class MainSplash : MonoBehaviour {


	void OnDestroy(){
	}


	public void ShowMainMenu(){
		Debug.Log ("Show MainMenu!");
		Time.timeScale = 1f;
		Application.LoadLevel("MainMenu");
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("MainSplash Start");
		Screen.orientation = ScreenOrientation.Portrait;
		Application.targetFrameRate = 60;

		// Awake has already asked for the menu scene to load, so this runs only in the frame
		// before that load completes.
		AdsManager.Instance.ShowAdmobBanner ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake(){
		ShowMainMenu ();
	}

}
