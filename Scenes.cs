// The start's scene builders: each makes a scene's objects from the game's classes and sets their
// fields, as Unity would load MainSplash, MainMenu and MainGame. Art and sounds are blank
// placeholders with a name. The world is 11.25 by 20 units, centred on the camera: 64 screen pixels
// a unit, so the screen's pixel (360, 640) is the world's (0, 0).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after the old scene's objects are destroyed and before any
/// Awake is sent, so every field set here is in place when the scripts first run.
/// </summary>
public static class Scenes {

	// The current scene's buttons, by name, with what each one's OnClick calls.
	public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action> ();
	static GameObject canvas;

	public static void Register () {
		Engine.Register ("MainSplash", BuildSplash);
		Engine.Register ("MainMenu", BuildMenu);
		Engine.Register ("MainGame", BuildGame);
	}

	/// <summary>
	/// Prints the scene's name and the active objects of its UI, with their texts.
	/// </summary>
	public static void Show () {
		Console.WriteLine ("scene " + Engine.Scene);
		Show (canvas.transform, "  ");
	}

	/// <summary>
	/// Recurses only into active children, so everything under an inactive panel stays hidden, and
	/// each level adds two spaces of indent; the canvas itself is not printed.
	/// </summary>
	static void Show (Transform parent, string indent) {
		foreach (Transform child in parent.children) {
			if (child.gameObject.activeSelf) {
				Text text = child.GetComponent<Text> ();
				Console.WriteLine (indent + child.gameObject.name + (text != null ? ": " + text.text : ""));
				Show (child, indent + "  ");
			}
		}
	}

	/// <summary>
	/// Every builder calls this first: emptying the table keeps a button name from the last scene
	/// from calling into its destroyed objects, and each scene gets its own Canvas and AdsManager.
	/// </summary>
	static void Begin () {
		buttons.Clear ();
		canvas = new GameObject ("Canvas");
		Add<AdsManager> ("AdsManager");
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// The parent is set before SetActive, so an object made inactive here hides all below it from
	/// Show and from the engine's messages until something activates it.
	/// </summary>
	static GameObject Ui (string name, GameObject parent, bool active = true) {
		GameObject ui = new GameObject (name);
		ui.transform.parent = parent.transform;
		ui.SetActive (active);
		return ui;
	}

	static Text Label (string name, GameObject parent) {
		return Ui (name, parent).AddComponent<Text> ();
	}

	/// <summary>
	/// Puts a tagged object at (x, y) with a box collider of the given size; with trigger set,
	/// overlaps give trigger messages rather than collisions.
	/// </summary>
	static GameObject Box (string name, string tag, float x, float y, float width, float height, bool trigger = false) {
		GameObject box = new GameObject (name);
		box.tag = tag;
		box.transform.position = new Vector3 (x, y, 0f);
		BoxCollider2D collider = box.AddComponent<BoxCollider2D> ();
		collider.size = new Vector2 (width, height);
		collider.isTrigger = trigger;
		return box;
	}

	static void BuildSplash () {
		Begin ();
		Add<MainSplash> ("MainSplash");
	}

	static void BuildMenu () {
		Begin ();
		MainMenu menu = Add<MainMenu> ("MainMenu");
		menu.soundOn = Ui ("SoundOn", canvas);
		menu.soundOff = Ui ("SoundOff", canvas);
		buttons["Play"] = menu.PlayGame;
		buttons["Sound"] = () => menu.ToggleSound (1);
		buttons["Rate"] = menu.RateUs;
		buttons["More"] = () => menu.OpenUrl ("https://play.google.com/store/apps");
	}

	static void BuildGame () {
		Begin ();
		// Camera.main finds this camera, the only one built; a half-height of 10 makes the view 20
		// units tall, from y = -10 to 10.
		Add<Camera> ("Main Camera").orthographicSize = 10f;
		GameManager game = Add<GameManager> ("GameManager");
		game.allBirds = new List<GameObject> ();
		game.startPanel = Ui ("StartPanel", canvas);
		game.controlPanel = Ui ("ControlPanel", canvas, false);
		game.maingamePanel = Ui ("MainGamePanel", canvas, false);
		game.maingameData = Ui ("InGameData", canvas, false);
		game.pausePanel = Ui ("PausePanel", canvas, false);
		game.soundOn = Ui ("SoundOn", game.pausePanel);
		game.soundOff = Ui ("SoundOff", game.pausePanel, false);
		game.gameoverPanel = Ui ("GameOverPanel", canvas, false);
		game.currentScoreText = Label ("ScoreText", game.gameoverPanel);
		game.bestScoretext = Label ("BestScoreText", game.gameoverPanel);
		game.medals = new GameObject[5];
		string[] medals = { "BronzeMedal", "SilverMedal", "GoldMedal", "TitaniumMedal", "HonorMedal" };
		for (int i = 0; i < medals.Length; i++) {
			game.medals[i] = Ui (medals[i], game.gameoverPanel);
		}

		ScoreManager score = Add<ScoreManager> ("ScoreManager");
		score.scoreText = Label ("ScoreText", game.maingameData);
		score.comboText = Label ("ComboText", game.maingameData);
		score.comboText.gameObject.AddComponent<HideMe> ();
		score.highScoreText = Ui ("HighScoreBadge", game.gameoverPanel).AddComponent<Image> ();
		Text bullets = Label ("BulletsText", game.maingameData);

		SoundManager sound = Add<SoundManager> ("SoundManager");
		sound.gameObject.AddComponent<AudioSource> ().clip = new AudioClip ("Music");
		sound.gameObject.AddComponent<AudioSource> ();

		// The guns stand in a holder low on the left: screen pixels 120 to 216 across, 80 to 176 up.
		Transform guns = new GameObject ("Guns").transform;
		guns.position = new Vector3 (-3f, -8f, 0f);
		// Prefab keeps the template out of the engine's object list, so it gets no messages or
		// physics; only copies made by Instantiate run.
		GameObject bullet = Engine.Prefab ("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		bullet.AddComponent<BoxCollider2D> ().size = new Vector2 (0.2f, 0.5f);
		AudioClip shot = new AudioClip ("Shot");
		game.allGuns = new GameObject[6];
		for (int i = 0; i < game.allGuns.Length; i++) {
			game.allGuns[i] = Box ("Gun" + (i + 1), "Untagged", -3f, -8f, 1.5f, 1.5f);
			game.allGuns[i].transform.parent = guns;
			Gun gun = game.allGuns[i].AddComponent<Gun> ();
			gun.bullet = bullet;
			gun.bullets = bullets;
			gun.fireSound = shot;
			gun.bulletPos = new GameObject ("BulletPos").transform;
			gun.bulletPos.position = new Vector3 (-3f, -7f, 0f);
			// BulletPos is placed before it is parented, and the parent setter keeps its world
			// position, so it stays at (-3, -7), one unit above its gun.
			gun.bulletPos.parent = game.allGuns[i].transform;
		}

		// The pipes stand at x = 2 (screen pixel 488), open above and below the birds' way, and
		// close onto the centre; each blade covers its pipe.
		GameObject centre = Box ("Centre", "Untagged", 2f, 0f, 1.5f, 1f, true);
		centre.AddComponent<CentreCollider> ().pipeSound = new AudioClip ("Pipe");
		PipeController pipes = Add<PipeController> ("PipeController");
		// Each pipe sits 10 units from the centre and is 10 tall; PipeController's default
		// closeDistance of 5 moves them to y = 5 and y = -5, so their boxes meet at y = 0, where
		// Centre is.
		pipes.upperPipe = Pipe ("UpperPipe", 10f, centre.transform);
		pipes.lowerPipe = Pipe ("LowerPipe", -10f, centre.transform);
		// At x = 6.5 the strip lies just past the view's right edge at 5.625 (half of 11.25) and
		// runs the full 20-unit height.
		Box ("EscapeArea", "Untagged", 6.5f, 0f, 1f, 20f, true).AddComponent<EscapeArea> ();
		// The bounds sit beyond the view: top and bottom at y = ±11.5, past its ±10, and left at x
		// = -8, past -5.625; none is built on the right, where EscapeArea is.
		Box ("TopBounds", "Bounds", 0f, 11.5f, 30f, 1f);
		Box ("BottomBounds", "Bounds", 0f, -11.5f, 30f, 1f);
		Box ("LeftBounds", "Bounds", -8f, 0f, 1f, 30f);
		for (int i = 0; i < 2; i++) {
			GameObject boneSpawnPos = new GameObject ("BoneSpawnPos" + (i + 1));
			boneSpawnPos.tag = "BoneSpawPos";
			// Two bone spawn marks, at (2, 1) and (2, -1), on the pipes' line either side of the
			// centre.
			boneSpawnPos.transform.position = new Vector3 (2f, 1f - 2f * i, 0f);
		}

		GameObject bone = Engine.Prefab ("Bone");
		bone.AddComponent<Rigidbody2D> ();
		bone.AddComponent<Bone> ();
		GameObject bird = Engine.Prefab ("Bird");
		bird.tag = "Bird";
		Bird birdScript = bird.AddComponent<Bird> ();
		birdScript.deathClip = new AudioClip ("Death");
		birdScript.bones = new[] { bone };
		birdScript.blood = Engine.Prefab ("Blood");
		birdScript.blood.AddComponent<Rigidbody2D> ();
		birdScript.wings = Engine.Prefab ("Wings");
		// With a gravity scale of 3, a copied bird gains 29.43 units per second of downward speed
		// each second in the engine's step.
		bird.AddComponent<Rigidbody2D> ().gravityScale = 3f;
		bird.AddComponent<BoxCollider2D> ();
		bird.AddComponent<AudioSource> ().clip = new AudioClip ("Bird");

		EnemySpawner spawner = Add<EnemySpawner> ("EnemySpawner");
		spawner.birds = new[] { bird };
		spawner.spawnPoints = new Transform[3];
		for (int i = 0; i < spawner.spawnPoints.Length; i++) {
			spawner.spawnPoints[i] = new GameObject ("SpawnPoint" + (i + 1)).transform;
			// Spawn points at x = -6, between LeftBounds at -8 and the view's edge at -5.625, at y
			// = 3, 0 and -3.
			spawner.spawnPoints[i].position = new Vector3 (-6f, 3f - 3f * i, 0f);
		}
		Add<StartAppBackPlugin> ("StartAppBackPlugin");

		// Go and Pause each run two calls in the order written; Pause passes 0 to ToggleSound,
		// while Sound passes 1.
		buttons["Play"] = game.PlayBtn;
		buttons["Start"] = game.StartGame;
		buttons["Controls"] = game.ControlStart;
		buttons["Go"] = () => {
			game.StartPlaying ();
			sound.StartBGMusic ();
		};
		buttons["Pause"] = () => {
			game.PauseGame ();
			game.ToggleSound (0);
		};
		buttons["Resume"] = game.ResumeGame;
		buttons["Retry"] = game.Retry;
		buttons["Sound"] = () => game.ToggleSound (1);
		buttons["Share"] = game.Share;
		buttons["Rate"] = game.RateUs;
	}

	static Transform Pipe (string tag, float y, Transform centre) {
		GameObject pipe = Box (tag, tag, 2f, y, 1.5f, 10f);
		pipe.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		// The blade is tagged Player and made a child, so it follows the pipe as it moves; it has
		// no body of its own, so the engine counts its overlaps only with objects that have one,
		// such as birds.
		GameObject blade = Box (tag + "Blade", "Player", 2f, y, 1.5f, 10f);
		blade.transform.parent = pipe.transform;
		blade.AddComponent<PlayerController> ().centreCollider = centre;
		return pipe.transform;
	}
}
