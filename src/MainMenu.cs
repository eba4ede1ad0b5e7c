/*
 * Runs the main menu. On start it fixes portrait orientation and 60 fps, gives the SoundOn
 * preference its first value, syncs the sound icons and may show an ad based on the stored
 * game-over count. Buttons toggle sound through the same PlayerPrefs key that Bird and GameManager
 * read, open links, or load the MainGame scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject soundOn;
	public GameObject soundOff;

	void OnDestroy(){
	}
	/*NOTE - >  ToggleSound Value  = 1 ; is used when user clicks sound button in pause 
	 * 		// and when use clicks in main menu , it is filled as 0
	 * */
	public void ToggleSound(int buttonClicked){
		if (PlayerPrefs.GetString ("SoundOn").Equals ("true")) {
			soundOn.SetActive(true);
			soundOff.SetActive(false);

			if (buttonClicked == 1) {
				soundOn.SetActive(false);
				soundOff.SetActive(true);

				PlayerPrefs.SetString ("SoundOn", "false");

			}
		} else {
			soundOn.SetActive(false);
			soundOff.SetActive(true);
			if (buttonClicked == 1) {
				soundOn.SetActive(true);
				soundOff.SetActive(false);
				PlayerPrefs.SetString ("SoundOn", "true");
			}
		}
	}

	public void PlayGame(){
		Debug.Log ("MainMenu PlayGame!");
		// timeScale carries across scene loads, so it is reset here in case GameManager.PauseGame
		// left it at 0.
		Time.timeScale = 1f;
		Application.LoadLevel("MainGame");
	}


	public void RateUs(){
		Debug.Log ("MainMenu RateUs");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.tellalor.flappybirddogscrush");
	}

	public void OpenUrl(string url){
		Debug.Log ("MainMenu OpenURL" + url);
		Application.OpenURL (url);
	}


	#region Fb Google Plus Functions

	public void Share() {

	}


	#endregion
	// Use this for initialization
	void Start () {
		Debug.Log ("MainMenu Start");
		print ("start") ;
		Time.timeScale = 1f;
		Screen.orientation = ScreenOrientation.Portrait;

		Application.targetFrameRate = 60;
		// An empty string means the key was never set, so sound defaults to on at first launch.
		if(PlayerPrefs.GetString("SoundOn").Equals(string.Empty)){
			PlayerPrefs.SetString ("SoundOn", "true");
		}

		ToggleSound (0);
		// Counts 1, 5, 9 and so on match, so the ad shows after the first, fifth and ninth game
		// over.
		if (PlayerPrefs.GetInt ("GameoverCount") % 4 == 1) {
			AdsManager.Instance.ShowAmobStaticAds ();
			print ("game over " + PlayerPrefs.GetInt ("GameoverCount"));
		}

	}

	// Update is called once per frame
	void Update () {
	// GetKey is true on every frame Escape is held, so the menu quits on the first press, unlike
	// GameManager's two-press check.
	if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
	}



}
