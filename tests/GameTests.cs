using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, types its commands and reads what the player would
/// see: the printed lines and the scene's objects.
/// </summary>
public class GameTests {

	/// <summary>
	/// Screen pixels for a held press: Pipes is the centre of the 720 by 1280 screen and closes the
	/// pipes, and Gun is the point that GetTouchAtGun accepts.
	/// </summary>
	const string Pipes = "press 360 640", Gun = "press 168 128";
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// DataPath must be set before DeleteAll, because the prefs file path is built from it;
	/// DeleteAll also empties the cached dictionary that a previous test may have loaded.
	/// </summary>
	public GameTests () {
		Engine.DataPath = Path.Combine (Path.GetTempPath (), "pipe-birds-tests");
		PlayerPrefs.DeleteAll ();
		// Seeding makes the random draws the same on every run, so counts such as the birds
		// spawned in one second stay within the asserted range.
		UnityEngine.Random.InitState (1);
		Console.SetOut (output);
		Boot ();
	}

	static GameManager Game {
		get { return GameManager.Instance; }
	}

	static ScoreManager Score {
		get { return ScoreManager.Instance; }
	}

	/// <summary>
	/// The first test reads the log of this boot and expects the MainMenu scene once it returns; a
	/// retest re-runs it to reload the menu with newly stored prefs.
	/// </summary>
	void Boot () {
		Program.Boot ();
		Run ("release", "wait 0.1");
	}

	/// <summary>
	/// Records the buffer length first and returns only what comes after it; with 120 characters
	/// already written and 30 more added by the action, it returns those 30.
	/// </summary>
	string Log (Action action) {
		int start = output.GetStringBuilder ().Length;
		action ();
		return output.ToString ().Substring (start);
	}

	/// <summary>
	/// Lines go to Program.Run in order, and their combined output is returned.
	/// </summary>
	string Run (params string[] lines) {
		return Log (() => Array.ForEach (lines, Program.Run));
	}

	/// <summary>
	/// Ends with the main game panel showing and a round under way.
	/// </summary>
	string Play () {
		return Run ("wait 1", "click Play", "click Start", "click Go");
	}

	/// <summary>
	/// Clones the first bird prefab of the scene's EnemySpawner at the given point.
	/// </summary>
	GameObject SpawnBird (float x, float y) {
		GameObject prefab = UnityEngine.Object.FindObjectOfType<EnemySpawner> ().birds[0];
		return (GameObject)UnityEngine.Object.Instantiate (prefab, new Vector3 (x, y, 0f), Quaternion.identity);
	}

	// Kills out of the combo window score 1, quick ones after them 3.
	void ScoreTo (int target) {
		// Each pass first waits 0.4 s so the next kill falls outside the combo window and scores
		// 1, then adds 1 + quick kills. quick is set only when the gap is exactly 1 plus a
		// multiple of 3. From 0 to 7: the gap is 7, so quick is 2 and the score goes 1 + 3 + 3.
		// From 0 to 5: the gap of 5 gives one kill, then the gap of 4 gives two kills (1 + 3).
		while (Score.GetCurrentScore () < target) {
			Run ("wait 0.4");
			int gap = target - Score.GetCurrentScore ();
			int quick = (gap - 1) % 3 == 0 ? (gap - 1) / 3 : 0;
			for (int i = 0; i <= quick; i++) {
				Score.AddScore ();
			}
		}
	}

	[Fact]
	public void SplashShowsTheBannerAndGoesOnToTheMenu () {
		string log = output.ToString ();
		// The banner line must fall between the splash scene's start and the menu's start.
		int splash = log.IndexOf ("MainSplash Start"), menu = log.IndexOf ("MainMenu Start");
		Assert.Contains ("[AdMob] banner shown", log.Substring (splash, menu - splash));
		Assert.Equal ("MainMenu", Engine.Scene);
	}

	[Fact]
	public void SoundButtonFlipsTheSettingAndTheIconsBothWays () {
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu> ();
		// The setting is stored as the string "true" or "false" and shared by the menu and game
		// buttons.
		Assert.Equal ("true", PlayerPrefs.GetString ("SoundOn"));
		Assert.True (menu.soundOn.activeSelf && !menu.soundOff.activeSelf);
		Run ("click Sound");
		Assert.Equal ("false", PlayerPrefs.GetString ("SoundOn"));
		Assert.True (!menu.soundOn.activeSelf && menu.soundOff.activeSelf);
		Run ("click Play", "click Pause");
		Assert.True (!Game.soundOn.activeSelf && Game.soundOff.activeSelf);
		Run ("click Sound");
		Assert.Equal ("true", PlayerPrefs.GetString ("SoundOn"));
		Assert.True (Game.soundOn.activeSelf && !Game.soundOff.activeSelf);
	}

	[Fact]
	public void MenuOpensTheStorePageTheLinkAndTheGame () {
		Assert.Contains ("[open] https://play.google.com/store/apps/details?id=", Run ("click Rate"));
		// The More link must end right after "apps", with nothing after it.
		Assert.Contains ("[open] https://play.google.com/store/apps" + Environment.NewLine, Run ("click More"));
		Run ("click Play");
		Assert.Equal ("MainGame", Engine.Scene);
	}

	[Fact]
	public void MenuShowsAnInterstitialOnlyAtGameOverCountsOneFiveNine () {
		// Boot is run again so the menu reads the stored count: 5 shows an interstitial, 3 does
		// not.
		PlayerPrefs.SetInt ("GameoverCount", 5);
		Assert.Contains ("[AdMob] interstitial shown", Log (Boot));
		PlayerPrefs.SetInt ("GameoverCount", 3);
		Assert.DoesNotContain ("[AdMob] interstitial shown", Log (Boot));
	}

	[Fact]
	public void GameScreensFollowTheButtonsAndPauseStopsTime () {
		Run ("wait 1", "click Play", "click Controls");
		Assert.True (Game.controlPanel.activeSelf && !Game.startPanel.activeSelf);
		Run ("click Play");
		Assert.True (Game.startPanel.activeSelf && !Game.controlPanel.activeSelf);
		Run ("click Start", "click Go");
		Assert.True (Game.maingamePanel.activeSelf && Game.maingameData.activeSelf && !Game.controlPanel.activeSelf);
		Assert.Contains ("[AdMob] interstitial shown", Run ("click Pause"));
		// While paused, a 1 s wait must leave Time.time unchanged.
		float time = Time.time;
		Run ("wait 1");
		Assert.True (Game.pausePanel.activeSelf && AudioListener.pause && Time.time == time);
		Run ("click Resume", "wait 0.5");
		Assert.True (Game.maingamePanel.activeSelf && !AudioListener.pause && Time.time > time);
		// With no press, three seconds are enough for a bird to reach the escape area and end the
		// round.
		Run ("wait 3");
		Assert.True (Game.gameoverPanel.activeSelf);
		Run ("click Retry");
		Assert.True (Game.maingamePanel.activeSelf && !Game.gameoverPanel.activeSelf && !Game.isGameover);
		// A retry within 2 seconds of a game over keeps the new round's birds; the old ones go.
		UnityEngine.Object.Destroy (UnityEngine.Object.FindObjectOfType<EscapeArea> ().gameObject);
		Run ("wait 0.5");
		// A game over is forced; the birds alive now are saved to tell them apart from the ones
		// the retry 0.5 s later spawns.
		Game.GameOver ();
		GameObject[] old = Game.allBirds.ToArray ();
		Run ("click Retry", "wait 0.5");
		GameObject[] birds = Game.allBirds.Except (old).ToArray ();
		Run ("wait 2");
		Assert.True (old.Length > 0 && old.All (b => b == null));
		Assert.Contains (birds, b => b != null && Game.allBirds.Contains (b));
	}

	[Fact]
	public void EscapeQuitsTheMenuAtOnceAndTheGameOnTheSecondPress () {
		// In the menu one press quits; in the game the first press is only counted.
		Run ("key Escape");
		Assert.True (Engine.quit);
		Boot ();
		Play ();
		Run ("key Escape");
		Assert.False (Engine.quit);
		Run ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void BirdsSpawnEveryFewTenthsOfASecondDriftRightAndAreKickedUp () {
		string log = Play () + Run (Pipes, "wait 1");
		// Each spawn prints a Bird sound and each kill prints a Death sound, so their difference
		// must match the live birds.
		int spawned = log.Split ("[sound] Bird").Length - 1, killed = log.Split ("[sound] Death").Length - 1;
		Assert.InRange (spawned, 3, 7);
		Assert.Equal (spawned - killed, Game.allBirds.Count);
		Transform bird = SpawnBird (-6f, 0f).transform;
		Rigidbody2D body = bird.GetComponent<Rigidbody2D> ();
		float lowest = 0f;
		// Steps one frame at a time (up to 24) until the bird's vertical speed turns upward,
		// tracking the lowest speed. It must have fallen first, then been kicked above 9 and moved
		// right of -5.
		for (int i = 0; i < 24 && body.velocity.y <= 0f; i++) {
			Run ("wait 0");
			lowest = Math.Min (lowest, body.velocity.y);
		}
		Assert.True (lowest < 0f && body.velocity.y > 9f && bird.position.x > -5f);
	}

	[Fact]
	public void ABladePushesABirdBackOntoTheCentreAndTheBoundsRemoveIt () {
		Play ();
		// A bird at (1, 6) meets a blade within one frame: it is sent left at -12 and put back at
		// y 0, compared to one decimal place.
		GameObject bird = SpawnBird (1f, 6f);
		Run ("wait 0");
		Assert.True (bird.GetComponent<Bird> ().isBladeCollider && bird != null);
		Assert.Equal (-12f, bird.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.Equal (0f, bird.transform.position.y, 1);
		// At y 11 the bird is outside the bounds and is removed after one frame.
		GameObject high = SpawnBird (0f, 11f);
		Run ("wait 0");
		Assert.True (high == null);
	}

	[Fact]
	public void HoldingAPressClosesThePipesAndCrushesBirds () {
		Play ();
		PipeController pipes = PipeController.Instance;
		float open = pipes.upperPipe.position.y;
		// Two seconds of holding the centre close the upper pipe by closeDistance and crush birds,
		// which scores without ending the game.
		string log = Run (Pipes, "wait 2");
		Assert.True (pipes.isClicked && Score.GetCurrentScore () > 0 && !Game.isGameover);
		Assert.Equal (open - pipes.closeDistance, pipes.upperPipe.position.y, 3);
		Assert.Contains ("[sound] Pipe", log);
		// Half a second after release the pipe is back at its open height.
		Run ("release", "wait 0.5");
		Assert.False (pipes.isClicked);
		Assert.Equal (open, pipes.upperPipe.position.y, 3);
	}

	[Fact]
	public void PressingTheGunFiresFourBulletsASecondThatKill () {
		Play ();
		Run (Gun);
		// A press on the gun is not taken as a pipe press.
		Assert.True (PipeController.Instance.GetTouchAtGun () && !PipeController.Instance.isClicked);
		Run ("wait 1");
		Gun gun = UnityEngine.Object.FindObjectOfType<Gun> ();
		Assert.Same (Game.allGuns[5], gun.gameObject);
		// One second of firing leaves 6 of 10 bullets, so 4 shots a second.
		Assert.Equal ("Bullets : 6", gun.bullets.text);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag ("Bullet");
		Assert.True (bullets.Max (b => b.transform.position.y) > 10f);
		int score = Score.GetCurrentScore ();
		// A bird placed on the lowest bullet must die within one frame and add to the score.
		Vector3 at = bullets.OrderBy (b => b.transform.position.y).First ().transform.position;
		GameObject bird = SpawnBird (at.x, at.y);
		Run ("wait 0");
		Assert.True (bird == null && Score.GetCurrentScore () > score);
	}

	[Fact]
	public void TenShotsThenAnEmptyPressReloadsForFiveSeconds () {
		Play ();
		// Holding for 2.5 s at 4 shots a second uses all 10 bullets.
		Run (Gun, "wait 2.5");
		Text bullets = UnityEngine.Object.FindObjectOfType<Gun> ().bullets;
		Assert.Equal ("Bullets : 0", bullets.text);
		// The extra 0.3 s press on an empty gun starts the reload; 4.8 s later it still reads
		// Reloading, and after 5.3 s it is full.
		Run ("wait 0.3", "release", "wait 4.5");
		Assert.Equal ("Reloading...", bullets.text);
		Run ("wait 0.5");
		Assert.Equal ("Bullets : 10", bullets.text);
	}

	[Fact]
	public void AQuickKillIsACombo () {
		Play ();
		// No bird ends this game.
		UnityEngine.Object.Destroy (UnityEngine.Object.FindObjectOfType<EscapeArea> ().gameObject);
		// 1 point, then two kills within the window at 3 each, make 7 and "3x COMBO".
		Score.AddScore ();
		Run ("wait 0.3");
		Score.AddScore ();
		Score.AddScore ();
		Assert.Equal (7, Score.GetCurrentScore ());
		Assert.Equal ("3x COMBO", Score.comboText.text);
		// 0.4 s later the window is over, so the next kill scores 1; the text stays on until 0.8 s
		// after that.
		Run ("wait 0.4");
		Assert.True (Score.comboText.gameObject.activeSelf);
		Score.AddScore ();
		Assert.Equal (8, Score.GetCurrentScore ());
		Run ("wait 0.8");
		Assert.False (Score.comboText.gameObject.activeSelf);
	}

	[Fact]
	public void TheBestIsStoredOnlyWhenBeaten () {
		PlayerPrefs.SetInt ("HighScore", 2);
		Run ("wait 1", "click Play");
		// Equalling the stored best of 2 neither shows the new-best text nor rewrites it; 3 does
		// both.
		ScoreTo (2);
		Assert.False (Score.highScoreText.gameObject.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("HighScore"));
		ScoreTo (3);
		Assert.True (Score.highScoreText.gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("HighScore"));
	}

	[Fact]
	public void MedalsStartAtTheirBandsLowerBounds () {
		Run ("wait 1", "click Play");
		// Each band starts at its lower bound: 500 bronze, 1000 silver, 2000 gold, 3000 titanium
		// and 5000 honor; 4999 is still titanium.
		int[] scores = { 499, 500, 1000, 2000, 3000, 4999, 5000 };
		GameManager.Achievement[] medals = { GameManager.Achievement.NONE, GameManager.Achievement.BRONZE, GameManager.Achievement.SILVER,
			GameManager.Achievement.GOLD, GameManager.Achievement.TITANIUM, GameManager.Achievement.TITANIUM, GameManager.Achievement.HONOR };
		for (int i = 0; i < scores.Length; i++) {
			ScoreTo (scores[i]);
			Assert.Equal (medals[i], Game.achievementType);
		}
		Game.GameOver ();
		// At game over only the fifth medal, the one for honor, is shown.
		Assert.Equal (new[] { false, false, false, false, true }, Game.medals.Select (m => m.activeSelf));
	}

	[Fact]
	public void ADyingBirdLeavesBloodWingsAndASpinningBone () {
		Play ();
		Run ("wait 0.3");
		// A death leaves two blood clones, wings and a bone. The bone spins for the first 0.2 s
		// and has stopped by 0.6 s, the blood and wings are gone by 0.8 s, and the bone lasts past
		// 10.8 s but not to 20.8 s.
		Game.allBirds[0].GetComponent<Bird> ().Dead (true);
		Func<string[]> names = () => UnityEngine.Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name).ToArray ();
		Transform bone = UnityEngine.Object.FindObjectOfType<Bone> ().transform;
		Assert.Equal (2, names ().Count (n => n == "Blood(Clone)"));
		Assert.Contains ("Wings(Clone)", names ());
		float angle = bone.eulerAngles.z;
		Run ("wait 0.2");
		Assert.NotEqual (angle, bone.eulerAngles.z);
		Run ("wait 0.4");
		angle = bone.eulerAngles.z;
		Run ("wait 0.2");
		Assert.Equal (angle, bone.eulerAngles.z);
		Assert.DoesNotContain ("Blood(Clone)", names ());
		Assert.DoesNotContain ("Wings(Clone)", names ());
		Run ("wait 10");
		Assert.Contains ("Bone(Clone)", names ());
		Run ("wait 10");
		Assert.DoesNotContain ("Bone(Clone)", names ());
	}

	[Fact]
	public void AnEscapedBirdEndsTheGameOnce () {
		Play ();
		// After a second of crushing and a release, birds get through within 1.5 s, yet "GameOver"
		// is printed once.
		Run (Pipes, "wait 1", "release");
		int score = Score.GetCurrentScore ();
		string log = Run ("wait 1.5");
		Assert.True (Game.gameoverPanel.activeSelf && Game.isGameover);
		Assert.Single (log.Split (Environment.NewLine), l => l == "GameOver");
		Assert.Contains ("[AdMob] interstitial shown", log);
		Assert.Equal (1, PlayerPrefs.GetInt ("GameoverCount"));
		Run ("wait 2");
		// Two seconds on, the panel shows the score, and the best equals it because the prefs were
		// emptied.
		Assert.Equal (score.ToString (), Game.currentScoreText.text);
		Assert.Equal (score.ToString (), Game.bestScoretext.text);
		Assert.Empty (Game.allBirds);
	}

	[Fact]
	public void GameOverInterstitialsShowOnTheFirstThirdAndFifth () {
		Play ();
		// Each unpressed round ends within 3 s; only the second game over (i == 1) shows no
		// interstitial.
		for (int i = 0; i < 3; i++) {
			string log = Run ("wait 3", "click Retry");
			Assert.Equal (i != 1, log.Contains ("[AdMob] interstitial shown"));
		}
		Assert.Equal (3, PlayerPrefs.GetInt ("GameoverCount"));
	}

	[Fact]
	public void ShareSendsTheBestScoreWithAScreenshot () {
		PlayerPrefs.SetInt ("HighScore", 42);
		string line = Run ("wait 1", "click Play", "click Share").Split (Environment.NewLine).Single (l => l.StartsWith ("[startActivity]"));
		Assert.Contains ("action: android.intent.action.SEND |", line);
		Assert.Contains ("text: Hi! I've got 42 scores in ", line);
		Assert.Contains ("subject: My High Score |", line);
		byte[] png = File.ReadAllBytes (line.Substring (line.IndexOf ("stream: file://") + 15));
		Assert.Equal ("PNG", System.Text.Encoding.ASCII.GetString (png, 1, 3));
		Assert.Equal (720, BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (16)));
		Assert.Equal (1280, BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (20)));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOnAndPauseSilencesThem () {
		Assert.Contains ("[sound] Music", Play ());
		string on = Run (Pipes, "wait 1");
		Assert.Contains ("[sound] Bird", on);
		Assert.Contains ("[sound] Death", on);
		Assert.Contains ("[sound] Pipe", on);
		Run ("click Pause");
		// While paused, AudioListener.pause silences the music restart.
		Assert.DoesNotContain ("[sound]", Log (SoundManager.Instance.StartBGMusic));
		// Turning sound off keeps the game silent after resuming.
		Run ("click Sound", "click Resume");
		Assert.DoesNotContain ("[sound]", Run ("wait 1"));
	}

	[Fact]
	public void AdsManagerStartsTheAdsAndLogsThePushToken () {
		string log = output.ToString ();
		Assert.Contains ("[AdMob] banner shown at the Top", log);
		Assert.Contains ("Interstitial HandleInterstitialLoaded event received.", log);
		Assert.True (Chartboost.hasInterstitial (CBLocation.HomeScreen));
		Assert.Contains ("StartAppWrapper Ad received", log);
		Assert.Contains ("[StartApp] banner shown at the TOP", log);
		// The token is 32 lowercase hex digits.
		Assert.Matches ("Received Registration Token: [0-9a-f]{32}", log);
		Assert.Contains ("[AdMob] banner hidden", Log (AdsManager.Instance.HideAdmobBanner));
		// Of two AdsManagers in a scene, the second is destroyed and starts nothing.
		Engine.Register ("TwoAdsManagers", () => {
			new GameObject ("AdsManager").AddComponent<AdsManager> ();
			new GameObject ("AdsManager").AddComponent<AdsManager> ();
		});
		// Two frames are run so both managers get to start; only one banner request and one token
		// line may appear.
		log = Log (() => Engine.Load ("TwoAdsManagers")) + Run ("wait 0", "wait 0");
		Assert.Single (log.Split (Environment.NewLine), l => l == "AdsManager RequestAdmobBanner");
		Assert.Single (log.Split (Environment.NewLine), l => l.StartsWith ("Received Registration Token"));
		Assert.Single (UnityEngine.Object.FindObjectsOfType<AdsManager> ());
	}

	[Fact]
	public void StaticAdsFallBackFromAdMobToChartboostToStartApp () {
		AdsManager ads = AdsManager.Instance;
		Assert.Contains ("[AdMob] interstitial shown", Log (ads.ShowAmobStaticAds));
		Assert.True (ads.admobInterstitial.IsLoaded ());
		// An interstitial that is not loaded pushes the show on to Chartboost.
		ads.admobInterstitial = new InterstitialAd ("not loaded");
		Assert.Contains ("[Chartboost] interstitial shown", Log (ads.ShowAmobStaticAds));
		// The next call falls through to StartApp; afterwards Chartboost again reports an
		// interstitial for the home screen.
		Assert.Contains ("[StartApp] ad shown", Log (ads.ShowAmobStaticAds));
		Assert.True (Chartboost.hasInterstitial (CBLocation.HomeScreen));
	}

	[Fact]
	public void BackButtonInTheGameShowsAStartAppAdInsteadOfQuitting () {
		Play ();
		// In the game the back key shows a StartApp ad and does not quit.
		Assert.Contains ("[StartApp] ad shown for the back press", Run ("key Escape"));
		Assert.False (Engine.quit);
	}
}
