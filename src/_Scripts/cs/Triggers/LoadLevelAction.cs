/*
 * Starts a game when this object's button is pressed. It shows an ad, resets credits to 1000,
 * tweens the camera to the game view, sets up the table for the chosen skill level and logs the
 * level to analytics.
 */
using UnityEngine;

[System.Serializable]
public class LoadLevelAction : MonoBehaviour
{
	/// <summary>
	/// Given to the table, and its enum name, such as "FREEPLAY_EASY", is sent as the analytics
	/// level name.
	/// </summary>
	public level_hash skillLevel;
	private Behaviour_Button button;
	private SocialFeatures social;

	public void Start()
	{
		button = (Behaviour_Button)this.GetComponent(typeof(Behaviour_Button));
		// The lookup uses the exact object name, so renaming "Social Features" leaves social null.
		social = (SocialFeatures)GameObject.Find("Social Features").GetComponent(typeof(SocialFeatures));
	}

	public void Update()
	{
		if (button.ButtonPressed())
		{
			social.CreateAd();

			var player = (Behaviour_Player)GameObject.Find("Player").GetComponent(typeof(Behaviour_Player));
			var table = (Behaviour_Table)GameObject.Find("Table").GetComponent(typeof(Behaviour_Table));

			player.credits = 1000;

			var targ = GameObject.Find("Camera Target Game");
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).MoveTo(targ.transform.position, 1, PokerKingdoms.instance.mainCameraScript.selectCurve);
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).ScaleTo(targ.transform.localScale.x, 1, PokerKingdoms.instance.mainCameraScript.selectCurve.x);

			// Skill level and hand count are assigned before Init is called.
			table.skillLevel = skillLevel;
			table.handsRemaining = 30;
			table.Init();

			var ev = new GALevel(skillLevel.ToString());
			GoogleAnalytics.instance.Add(ev);
			GoogleAnalytics.instance.Dispatch();
		}
	}
}
