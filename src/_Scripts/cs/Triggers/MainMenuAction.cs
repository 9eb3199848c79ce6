/*
 * Polls its button each frame; on a press it drops the ad, moves the main camera toward the menu
 * target and destroys all objects tagged Stats.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuAction : MonoBehaviour
{
	private Behaviour_Button button;
	private SocialFeatures social;

	public void Start()
	{
		button = (Behaviour_Button)this.GetComponent(typeof(Behaviour_Button));
		social = (SocialFeatures)GameObject.Find("Social Features").GetComponent(typeof(SocialFeatures));
	}

	public void Update()
	{
		if (button.ButtonPressed())
		{
			social.DestroyAd();

			// Both tweens take 1 as their second argument and the camera's select curve, and the
			// scale uses only the target's x scale.
			var targ = GameObject.Find("Camera Target Menu");
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).MoveTo(targ.transform.position, 1, PokerKingdoms.instance.mainCameraScript.selectCurve);
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent(typeof(Behaviour_Tween))).ScaleTo(targ.transform.localScale.x, 1, PokerKingdoms.instance.mainCameraScript.selectCurve.x);

			var objs = GameObject.FindGameObjectsWithTag("Stats");
			foreach (GameObject obj in objs)
				Destroy(obj);
		}
	}
}
