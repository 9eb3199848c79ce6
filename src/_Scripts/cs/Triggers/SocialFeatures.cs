/*
 * Connects the game to Google Play Games through Unity's Social API. Start activates the platform
 * and signs in, and a successful sign-in posts the player's score for each level to its
 * leaderboard. Two static tables map enum values to service ids, and calls with a key not in a
 * table do nothing. The class also creates and destroys an ad object. On Android the back key
 * removes the ad, tweens the camera back to the menu and destroys objects tagged Stats.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using GooglePlayGames;

[System.Serializable]
public class SocialFeatures : MonoBehaviour
{
	//Hash of achievements keyed by id from achieve_hash
	[System.NonSerialized]
	public static Hash achievements = new Hash {
		{achieve_hash.ROYAL_FLUSH, "ACHIEVEMENT_ID_01"},
		{achieve_hash.STRAIGHT_FLUSH, "ACHIEVEMENT_ID_02"},
		{achieve_hash.FIVE_OF_KIND, "ACHIEVEMENT_ID_03"},
		{achieve_hash.FOUR_OF_KIND, "ACHIEVEMENT_ID_14"},
		{achieve_hash.FULL_HOUSE, "ACHIEVEMENT_ID_04"},
		{achieve_hash.FLUSH, "ACHIEVEMENT_ID_05"},
		{achieve_hash.STRAIGHT, "ACHIEVEMENT_ID_06"},
		{achieve_hash.THREE_OF_KIND, "ACHIEVEMENT_ID_07"},
		{achieve_hash.TWO_PAIR, "ACHIEVEMENT_ID_08"},
		{achieve_hash.PAIR, "ACHIEVEMENT_ID_09"},
		{achieve_hash.NO_PAIR, "ACHIEVEMENT_ID_10"},
		{achieve_hash.DEAD_MAN, "ACHIEVEMENT_ID_11"},
		{achieve_hash.NO_FLUSH, "ACHIEVEMENT_ID_12"},
		{achieve_hash.BLIND_LUCK, "ACHIEVEMENT_ID_13"}
	};

	//Hash of leaderboards keyed by id from level_hash
	[System.NonSerialized]
	public static Hash leaderboards = new Hash {
		{level_hash.FREEPLAY_EASY, "LEADERBOARD_ID_EASY"},
		{level_hash.FREEPLAY_MEDIUM, "LEADERBOARD_ID_MEDIUM"},
		{level_hash.FREEPLAY_HARD, "LEADERBOARD_ID_HARD"}
	};

	private bool playMusic = true, playSound = true;

	public GameObject adPrefab;
	/// <summary>
	/// Holds only the latest ad, so a second CreateAd replaces the reference and DestroyAd then
	/// removes just the newest one.
	/// </summary>
	private GameObject ad;

	public void DestroyAd()
	{
		Destroy(ad);
	}

	public void CreateAd()
	{
		ad = (GameObject)Instantiate(adPrefab, this.transform.position, Quaternion.identity);
	}

	public void Start()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		// The callback runs when sign-in finishes, and on success it reads scores from the Player
		// object, so that object must exist by then.
		PlayGamesPlatform.Instance.Authenticate(ProcessAuthenticateResponse, true);
	}

	public void Update()
	{
		//Back key
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			// GetKey is true on every frame the key is held, so this block repeats while Back
			// stays down.
			DestroyAd();

			var targ = GameObject.Find("Camera Target Menu");
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).MoveTo(targ.transform.position, 1, PokerKingdoms.instance.mainCameraScript.selectCurve);
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).ScaleTo(targ.transform.localScale.x, 1, PokerKingdoms.instance.mainCameraScript.selectCurve.x);

			var objs = GameObject.FindGameObjectsWithTag("Stats");
			foreach (GameObject obj in objs)
				Destroy(obj);
		}
	}

	public void Authenticate()
	{
		Social.localUser.Authenticate(ProcessAuthenticateResponse);
	}

	public bool Authenticated()
	{
		return Social.localUser.authenticated;
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	//enum achieve_hash
	public void UnlockAchievement(object achievement)
	{
		Debug.Log(achievement);
		// Only achieve_hash values are keys here, and reporting 100 percent progress unlocks the
		// achievement.
		if (achievements.ContainsKey(achievement))
		{
			Debug.Log(achievements[achievement]);
			Social.ReportProgress(achievements[achievement] as string, 100.0f, ProcessReportProgress);
		}
	}

	//enum achieve_hash
	public void RevealAchievement(object achievement)
	{
		// Reporting zero progress reveals a hidden achievement without unlocking it.
		if (achievements.ContainsKey(achievement))
			Social.ReportProgress(achievements[achievement] as string, 00.0f, ProcessReportProgress);
	}

	//enum level_hash
	public void PostScore(int score, object leaderboard)
	{
		if (leaderboards.ContainsKey(leaderboard))
			Social.ReportScore(score, leaderboards[leaderboard] as string, ProcessReportScore);
	}

	//Logging for after authenticating
	public void ProcessAuthenticateResponse(bool success)
	{
		if (success)
			Debug.Log("Authenticated");
		else
			Debug.Log("Authentication Failed");
		if (success)
			UpdateScores();
	}

	public void UpdateScores()
	{
		var player = (Behaviour_Player)GameObject.Find("Player").GetComponent(typeof(Behaviour_Player));
		// For each level_hash key, posts the value player.GetScore returns for that key, so every
		// leaderboard is updated after each successful sign-in.
		foreach (DictionaryEntry leaderboard in leaderboards)
			PostScore(
				player.GetScore(leaderboard.Key),
				leaderboard.Key
			);
	}

	//Logging for after reporting achievement progress
	public void ProcessReportProgress(bool success)
	{
		if (success)
			Debug.Log("Progress Reported");
		else
			Debug.Log("Progress Report Failed");
	}

	//Logging for after reporting score
	public void ProcessReportScore(bool success)
	{
		if (success)
			Debug.Log("Score Reported");
		else
			Debug.Log("Score Report Failed");
	}
}
