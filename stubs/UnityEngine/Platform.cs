// Stand-in for the Unity engine (not Unity's code): time, input, saved settings, the application,
// the screen, sound, textures, the Android bridge and the UI components. What a player would see
// or hear on a phone is printed as a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float timeScale = 1f;

		public static float deltaTime {
			get { return timeScale / 60f; }
		}
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// One finger, read as the mouse, and the keys; the start sets them.
	/// </summary>
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static bool pressed;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return pressed ? 1 : 0; } }
		public static bool anyKey { get { return pressed || held.Count > 0; } }
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
		public static bool GetMouseButton (int button) { return pressed && button == 0; }

		internal static void Press (Vector3 position) {
			pressed = true;
			mousePosition = position;
		}

		internal static void Release () {
			pressed = false;
		}

		internal static void Key (KeyCode key, bool isDown) {
			if (isDown) {
				held.Add (key);
				down.Add (key);
			} else {
				held.Remove (key);
				up.Add (key);
			}
		}

		// A key goes down or up in one frame only.
		internal static void EndFrame () {
			down.Clear ();
			up.Clear ();
		}
	}

	/// <summary>
	/// Kept in a file under Application.persistentDataPath, written at every change.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = File.Exists (FilePath) ? File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1]) : new Dictionary<string, string> ();
				}
				return prefs;
			}
		}

		public static string GetString (string key) {
			return Prefs.TryGetValue (key, out string value) ? value : "";
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return int.TryParse (GetString (key), out int value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			Prefs[key] = value;
			File.WriteAllLines (FilePath, Prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			File.Delete (FilePath);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		public static int targetFrameRate;

		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath {
			get { return Directory.CreateDirectory (Engine.DataPath).FullName; }
		}

		public static void LoadLevel (string name) {
			Engine.pendingScene = name;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("[open] " + url);
		}

		public static void Quit () {
			Console.WriteLine ("[quit]");
			Engine.quit = true;
		}
	}

	public enum ScreenOrientation { Portrait }

	/// <summary>
	/// A portrait phone screen, 720 by 1280 pixels.
	/// </summary>
	public static class Screen {
		public static ScreenOrientation orientation;
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	/// <summary>
	/// Plays a clip by printing its name.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool enabled = true;

		public void Play () {
			PlayOneShot (clip);
		}

		public void PlayOneShot (AudioClip sound) {
			if (enabled && !AudioListener.pause && sound != null) {
				Console.WriteLine ("[sound] " + sound.name);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate {
	}

	public sealed class WaitForEndOfFrame {
	}

	public enum TextureFormat { RGB24 }

	/// <summary>
	/// No renderer stands behind it, so what it reads from the screen stays blank.
	/// </summary>
	public class Texture2D : Object {
		readonly int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY) {
		}

		public void Apply () {
		}

		public byte[] EncodeToPNG () {
			return BigGustave.PngBuilder.Create (width, height, false).Save ();
		}
	}

	/// <summary>
	/// The Java objects that the share makes: an intent records what is set on it, and the
	/// activity's startActivity prints it.
	/// </summary>
	public class AndroidJavaObject {
		readonly Dictionary<string, object> fields = new Dictionary<string, object> ();
		readonly string value;

		public AndroidJavaObject (string className) {
			value = className;
		}

		// setAction and setType set a field; putExtra sets an extra under its short name.
		public T Call<T> (string method, params object[] args) {
			if (method == "putExtra") {
				fields[args[0].ToString ().Split ('.').Last ().ToLower ()] = args[1];
			} else {
				fields[method.Substring (3).ToLower ()] = args[0];
			}
			return (T)(object)this;
		}

		public void Call (string method, params object[] args) {
			AndroidJavaObject intent = (AndroidJavaObject)args[0];
			Console.WriteLine ("[" + method + "] " + string.Join (" | ", new[] { "action", "type", "text", "subject", "stream" }
				.Select (k => k + ": " + (intent.fields.TryGetValue (k, out object v) ? v : ""))));
		}

		public override string ToString () {
			return value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		// An Intent constant such as ACTION_SEND reads "android.intent.action.SEND"; any other
		// field is taken to be the current activity.
		public T GetStatic<T> (string field) {
			int cut = field.IndexOf ('_');
			if (typeof (T) == typeof (string)) {
				return (T)(object)("android.intent." + field.Substring (0, cut).ToLower () + "." + field.Substring (cut + 1));
			}
			return (T)(object)new AndroidJavaObject ("android.app.Activity");
		}

		// Uri.parse: the object stands for the text it was given.
		public T CallStatic<T> (string method, params object[] args) {
			return (T)(object)new AndroidJavaObject (args[0].ToString ());
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
	}
}

namespace UnityEngine.SceneManagement {
}

namespace AOT {
}
