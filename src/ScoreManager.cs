/*
 * Keeps the running score and combo, shows the score, saves a new high score to PlayerPrefs and
 * sets GameManager's achievement tier from the score. AddScore is the entry point: each call adds
 * one point, plus two more when it comes within timeStamp seconds of the previous call, then
 * refreshes the text, checks the high score and checks achievements in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public Text scoreText;
	public Image highScoreText;
	public Text comboText;
	private int score, combo;

	private static ScoreManager instance;
	public static ScoreManager Instance {
		get {
			if(instance == null)
			{ 
				instance = FindObjectOfType<ScoreManager>();
			}

			return instance;
		}

	}

	private static float lastTime = 0;
	private float timeStamp = 0.35f;

	void Start () {

		highScoreText.gameObject.SetActive(false);
		UpdateText();
	}

	public void AddScore(){

		// lastTime holds the previous call time plus timeStamp, so calls at 1.00s and 1.20s give
		// 1.20 < 1.35, adding 3 points and setting combo to 2.
		if(Time.time < lastTime) { 

			score += 2;

			//Display Combo
			if(combo == 0) { 
				combo = 2;
			} else { 
				combo += 1;
			}
			comboText.text = combo + "x COMBO";
			comboText.gameObject.SetActive(true);
			comboText.GetComponent<HideMe>().HideMySelf(0.75f);

		} else { 
			combo = 0;
		}
		
		score++;
		
		UpdateText();

		CheckHighScoreMet();

		CheckAchievements(score);

		lastTime = Time.time + timeStamp;
		
	}

	void UpdateText(){ 
		scoreText.text = score.ToString();
	}

	void CheckHighScoreMet() {

		if(score > PlayerPrefs.GetInt("HighScore")) { 
			highScoreText.gameObject.SetActive(true);
			PlayerPrefs.SetInt("HighScore", score);
		}
	}

	public int GetCurrentScore() { 
		return score;
	} 

	public int GetHighScore() { 
		return PlayerPrefs.GetInt("HighScore");
	}


	int i = 0;
	public void CalculateScore(Text scoreText) {
		StartCoroutine(StartCalulating(scoreText));
	}

	IEnumerator StartCalulating(Text scoreText) { 

		// Counts up by one per physics step, showing every value from the field i through score
		// inclusive.
		while(i <= score) {
			scoreText.text = i.ToString();
			i++;
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Ranges are half-open, so 999 gives BRONZE and 1000 gives SILVER; a score below 500 leaves
	/// achievementType unchanged.
	/// </summary>
	void CheckAchievements(int score) { 

		if(score >= 500 && score < 1000) { 
			Debug.Log("Bronze Medal Acheived");
			GameManager.Instance.achievementType = GameManager.Achievement.BRONZE;
		}else if(score >= 1000 && score < 2000) { 
			Debug.Log("Silver Medal Acheived");
			GameManager.Instance.achievementType = GameManager.Achievement.SILVER;
		}else if(score >= 2000 && score < 3000) { 
			Debug.Log("Gold Acheived");
			GameManager.Instance.achievementType = GameManager.Achievement.GOLD;
		}else if(score >= 3000 && score < 5000) { 
			Debug.Log("Titanium Acheived");
			GameManager.Instance.achievementType = GameManager.Achievement.TITANIUM;
		}else if(score >= 5000) { 
			Debug.Log("Honor Acheived");
			GameManager.Instance.achievementType = GameManager.Achievement.HONOR;
		} 

	}

}
