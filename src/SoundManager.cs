/*
 * Plays music and one-shot effects through this GameObject's AudioSources, gated by the SoundOn
 * PlayerPrefs string, which Start sets to true when nothing is stored yet.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private AudioSource[] audioSources;

	private static SoundManager instance;
	public static SoundManager Instance {
		get {
			if(instance == null)
			{ 
				instance = FindObjectOfType<SoundManager>();
			}

			return instance;
		}

	}

	void Start () {

		//Set Sound Settings First Time
		if(PlayerPrefs.GetString("SoundOn").Equals(string.Empty)) { 
			PlayerPrefs.SetString("SoundOn", "true");
		}

		//Index 0 = Music Clip
		//Index 1 = Single Sound Effect Clip
		audioSources = gameObject.GetComponents<AudioSource>();
	}
	
	public void StartBGMusic (){
		if(PlayerPrefs.GetString("SoundOn").Equals("true")) { 
			audioSources[0].Play();
		}
	}

	/// <summary>
	/// Any stored value other than true mutes effects; effects go through the second AudioSource.
	/// </summary>
	public void PlaySingleShot(AudioClip sound) { 
		if(PlayerPrefs.GetString("SoundOn").Equals("true")) { 
			audioSources[1].clip = null;
			audioSources[1].PlayOneShot(sound);
		}

	}

}
