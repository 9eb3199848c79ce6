/*
 * Keeps the player's best score per leaderboard in PlayerPrefs, using SocialFeatures.leaderboards
 * to map each leaderboard object to its storage key.
 */
using UnityEngine;

public class Behaviour_Player : MonoBehaviour {

	public int credits = 1000;
	public int highscore;
	public string skillLevel;

	public void Start () {
		
	}
	
	public void Update () {
		
	}

	public void PostScore(int score, object leaderboard) {
		if (SocialFeatures.leaderboards.ContainsKey (leaderboard)) {
			// An unsaved key reads as 0, so only a score above 0 or above the stored best is
			// written.
			if (score > PlayerPrefs.GetInt((string)SocialFeatures.leaderboards [leaderboard])) {
				PlayerPrefs.SetInt ((string)SocialFeatures.leaderboards [leaderboard], score);
				PlayerPrefs.Save ();
			}
		}
	}

	public int GetScore(object leaderboard) {
		if (SocialFeatures.leaderboards.ContainsKey (leaderboard)) {
			return PlayerPrefs.GetInt ((string)SocialFeatures.leaderboards [leaderboard]);
		}
		else {
			return 0;
		}
	}
}
