/*
 * Runs the game scene as a small state machine. Button handlers set the isGameStart, isGamePause
 * and isGameover flags that Bird, EnemySpawner and others poll, set gameState, and call CheckState
 * to show the matching panel. Pausing freezes Time.timeScale and audio. GameOver frees every
 * listed bird, removes them two seconds later, and shows scores, a medal and sometimes ads.
 * PlayerPrefs holds the sound setting, game-over count and ad flag shared with MainMenu and Bird,
 * and sharing captures the screen to a PNG for an Android send intent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// MANAGES OVERALL SCENE 
/// </summary>
public class GameManager : MonoBehaviour {
	public enum GameState {CONTROLSCENE, STARTSCENE, MAINGAMESCENE, PAUSESCENE, GAMEOVERSCENE};
	public enum Achievement {NONE,BRONZE, SILVER, GOLD, TITANIUM, HONOR};

	public GameState gameState = GameState.STARTSCENE;

	public GameObject startPanel;
	public GameObject maingamePanel;
	public GameObject pausePanel;
	public GameObject gameoverPanel;
	public GameObject controlPanel;
	public GameObject maingameData;
	public GameObject soundOn;
	public GameObject soundOff;
	public Achievement achievementType;
	public GameObject[] medals;
	// manages whether game has started or not 
	public bool isGameStart;
	// manages if game is pause or not
	public bool isGamePause;
	//managaes whther player is dead or not
	public bool isGameover;
	public GameObject[] allGuns;

	/// <summary>
	/// Filled by EnemySpawner and emptied by Bird.Dead; entries can be destroyed objects, so
	/// readers must null-check.
	/// </summary>
	public System.Collections.Generic.List<GameObject> allBirds;
	#region Maingame Functions
	private static GameManager instance;

	/// <summary>
	/// Looked up with FindObjectOfType on first access and cached; it is null if no GameManager is
	/// in the scene.
	/// </summary>
	public static GameManager Instance { 

		get {
			if (instance == null){ 
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return instance; 
		} 
	}


	public Text currentScoreText;
	public Text bestScoretext;

	#endregion

	#region Mobile Functions
	string MediaShareTitle;
	string MediaShareBody;

	#endregion
	void Awake(){
	}

	void OnDestroy(){
	}
	// Use this for initialization
	void Start () {
		logDebug ("Start");
		Time.timeScale = 1f;
		AudioListener.pause = false;

		ChooseGun ();
		for (int i = 0; i < medals.Length; i++) {
			medals [i].SetActive (false);
		}
		AdsManager.Instance.ShowAdmobBanner ();
		AdsManager.Instance.ShowAmobStaticAds ();
	}

	public bool quitBool;
	// Update is called once per frame
	void Update () {
	
		// Escape quits only on a second press. The GetKeyDown check runs before quitBool is armed
		// below, so the first press only sets the flag, and a multi-touch or any other key clears
		// it.
		if(Input.touchCount > 1){
			quitBool = false;
		}

		if (Input.GetKeyDown (KeyCode.Escape) && quitBool) {
			Application.Quit ();
		}

		if(Input.anyKey) {
			if(Input.GetKey(KeyCode.Escape)) {
				quitBool = true;
			}
			else {
				quitBool = false;
			}
		}
	}

	public void StartGame(){
		logDebug ("StartGame");
		isGameStart = true;
		gameState = GameState.CONTROLSCENE;
		CheckState ();
	}
	public void StartPlaying(){
		logDebug ("StartPlaying");
		isGameStart = true;
		gameState = GameState.MAINGAMESCENE;
		CheckState ();
	}

	public void PlayBtn(){
		logDebug ("PlayBtn");
		gameState = GameState.STARTSCENE;
		CheckState ();
		PlayerPrefs.SetInt ("AdsShown", 0);
	}

	public void ControlStart(){
		logDebug ("ControlStart");
		gameState = GameState.CONTROLSCENE;
		CheckState ();
		PlayerPrefs.SetInt ("AdsShown", 0);
	}

	public void ControlRate(){

	}

	public void PauseGame(){
		logDebug ("PauseGame");
		isGamePause = true;
		gameState = GameState.PAUSESCENE;
		CheckState ();

		AudioListener.pause = true;
		// With timeScale at 0, FixedUpdate stops and WaitForSeconds coroutines such as spawning
		// stall until ResumeGame restores 1.
		Time.timeScale = 0f;

		AdsManager.Instance.ShowAdmobBanner ();
		AdsManager.Instance.ShowAmobStaticAds ();
	}

	public void ResumeGame(){
		logDebug ("ResumeGame");
		Time.timeScale = 1f;
		AudioListener.pause = false;
		isGamePause = false;
		gameState = GameState.MAINGAMESCENE;
		CheckState ();
		PlayerPrefs.SetInt ("AdsShown", 0);
	}


	public void GameOver(){
		logDebug ("GameOver");
		// isGameover is set first so EscapeArea ignores the freed birds that fly through it.
		isGameover = true;
		StartCoroutine (FreeAllBirds ());
		ShowGameoverUI ();
	}

	public void RateUs(){
		logDebug ("MainMenu RateUs");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.tellalor.flappybirddogscrush");
	}

	public void OpenUrl(string url){
		logDebug ("MainMenu OpenURL" + url);
		Application.OpenURL (url);
	}

	/*NOTE - >  ToggleSound Value  = 1 ; is used when user clicks sound button in pause 
	 * 		// and when use clicks in main menu , it is filled as 0
	 * */
	public void ToggleSound(int buttonClicked){
		// Parameter 0 only syncs the two icons to the stored setting; 1 also flips the setting and
		// the icons.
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

	#region Co-routine Functions

	private void logDebug(string str){
		Debug.Log (str);
	}

	IEnumerator FreeAllBirds(){
		logDebug ("FreeAllBirds");
		// FreeMe runs on every surviving bird before the snapshot is taken, so each listed bird
		// flies off first and is destroyed afterwards.
		for (int i = 0; i < allBirds.Count; i++) {
			if (allBirds [i] != null) {
				allBirds [i].GetComponent<Bird> ().FreeMe ();
			}
		}
		// Only this round's birds are destroyed, so a retry within the 2 seconds keeps the new ones.
		System.Collections.Generic.List<GameObject> freedBirds = new System.Collections.Generic.List<GameObject> (allBirds);
		yield return new WaitForSeconds (2f);
		for (int i = 0; i < freedBirds.Count; i++) {
			if (freedBirds [i] != null) {
				Destroy (freedBirds [i]);
			}
		}
		// Removes only the snapshot's entries and leaves any birds added after the copy.
		allBirds.RemoveAll (freedBirds.Contains);
	}
	#endregion

	void ShowGameoverUI(){
		isGameStart = false;
		isGameover = true;
		gameState = GameState.GAMEOVERSCENE;
		CheckState ();
		CheckAchievementState ();
		ScoreManager.Instance.CalculateScore (currentScoreText);
		bestScoretext.text = ScoreManager.Instance.GetHighScore().ToString();
		maingameData.SetActive (false);
		AudioListener.pause = true;
		logDebug ("gameover count.... " + PlayerPrefs.GetInt ("GameoverCount") + " AdsShown.... "
			+ PlayerPrefs.GetInt("AdsShown",0));

		// The count is read before the increment below, so ads show when it is 0, 2, 4 and so on:
		// on the first, third and fifth game over.
		if (PlayerPrefs.GetInt ("GameoverCount") % 2 == 0 ) {
			AdsManager.Instance.ShowAdmobBanner ();
			AdsManager.Instance.ShowAmobStaticAds ();
		}
		PlayerPrefs.SetInt ("GameoverCount", PlayerPrefs.GetInt ("GameoverCount") + 1);
		// AdsShown is set to 1 here and back to 0 by PlayBtn, ControlStart and ResumeGame.
		PlayerPrefs.SetInt ("AdsShown", 1);
	}

	void DecreaseTimeScale(){
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Restores the audio paused by ShowGameoverUI and sets timeScale back to 1 in case a pause
	/// left it at 0.
	/// </summary>
	public void Retry(){
		Time.timeScale = 1f;
		AudioListener.pause = false;
		isGameStart = true;
		isGameover = false;
		gameState = GameState.MAINGAMESCENE;
		CheckState ();
	}
	

	#region Changing Scenes Functions

	/// <summary>
	/// Each state turns on its own panel and turns off the others. PAUSESCENE leaves maingameData
	/// as it was, so play data shown before the pause stays visible under the pause panel.
	/// </summary>
	void CheckState(){
		switch (gameState) {
		case GameState.CONTROLSCENE:
			startPanel.SetActive (false);
			maingamePanel.SetActive (false);
			pausePanel.SetActive (false);
			gameoverPanel.SetActive (false);
			maingameData.SetActive (false);
			controlPanel.SetActive (true);
			break;
		case GameState.STARTSCENE:
			maingamePanel.SetActive (false);
			pausePanel.SetActive (false);
			gameoverPanel.SetActive (false);
			maingameData.SetActive (false);
			controlPanel.SetActive (false);
			startPanel.SetActive (true);
			break;
		case GameState.MAINGAMESCENE:
			maingamePanel.SetActive (true);
			maingameData.SetActive (true);
			startPanel.SetActive (false);
			pausePanel.SetActive (false);
			gameoverPanel.SetActive (false);
			controlPanel.SetActive (false);
			break;
		case GameState.PAUSESCENE:
			startPanel.SetActive (false);
			maingamePanel.SetActive (false);
			pausePanel.SetActive (true);
			gameoverPanel.SetActive (false);
			controlPanel.SetActive (false);
			break;
		case GameState.GAMEOVERSCENE:
			startPanel.SetActive (false);
			maingamePanel.SetActive (false);
			pausePanel.SetActive (false);
			maingameData.SetActive (false);
			controlPanel.SetActive (false);
			gameoverPanel.SetActive (true);
			break;
			
		}
	}
	#endregion

	void CheckAchievementState(){

		if (medals.Length == 0) {
			return;
		}

		// Medal indices follow the enum order, from BRONZE at 0 to HONOR at 4, so a non-NONE type
		// needs medals up to its index.
		switch (achievementType) {
		case Achievement.NONE:
			break;
		case Achievement.BRONZE:
			medals [0].SetActive (true);
			break;
		case Achievement.SILVER:
			medals [1].SetActive (true);
			break;
		case Achievement.GOLD:
			medals [2].SetActive (true);
			break;
		case Achievement.TITANIUM:
			medals [3].SetActive (true);
			break;
		case Achievement.HONOR:
			medals [4].SetActive (true);
			break;
		}
	}
	void ChooseGun(){
		for (int i = 0; i < allGuns.Length; i++) {
			allGuns [i].SetActive (false);
		}
		// Every gun is hidden and only the sixth is shown, so allGuns must hold at least six
		// entries.
		allGuns [5].SetActive (true);
	}
	#region Shares Functions
	public void Share() {
		this.MediaShareWithText("Hi! I've got " + PlayerPrefs.GetInt("HighScore") +" scores in Flappy Birds Crush.","My High Score");
	}
	public void ShareReplay() {

	}

	/// <summary>
	/// Stores the share text and starts sharing on Android.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	public void MediaShareWithText(string message, string title) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {

		} else if (Application.platform == RuntimePlatform.Android) {
			// Title and body are kept in fields because the capture coroutine reads them only
			// after the frame ends.
			MediaShareBody = message;
			MediaShareTitle = title;

			ShareHighScore ();
				
		}
	}

	public void ShareHighScore(){

		StartCoroutine(ShareDataWithImage_Play());
	}

	public IEnumerator ShareDataWithImage_Play() {
		
		// ReadPixels must run after the frame has rendered, so the capture waits for the end of
		// the frame.
		yield return new WaitForEndOfFrame();

		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		// The texture matches the current screen size and uses 24-bit RGB, so no alpha channel is
		// saved.
		Texture2D screenTexture = new Texture2D(width, height, TextureFormat.RGB24, true);

		// Read screen contents into the texture
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		string subject = MediaShareTitle;
		string msgbody = MediaShareBody;
		// Encode texture into PNG
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The texture is destroyed once its PNG bytes exist, which frees its memory.
		Destroy(screenTexture);
		// Each capture gets a date-time file name in the persistent data folder, so shares made in
		// different seconds do not overwrite each other.
		string destination = Path.Combine(Application.persistentDataPath,
			System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidJavaClass intentClass = 	new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject =	new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			// The intent points at the saved PNG through a file URI built from the absolute path.
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),msgbody);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject);
			// This second setType replaces "text/plain", so the intent is sent as the PNG image it holds.
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The send intent is started from Unity's current Android activity.
			AndroidJavaObject currentActivity =unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity",intentObject);
		}

	}
	#endregion
}
