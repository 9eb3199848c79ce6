/*
 * Shows its sprite only while the social object reports no sign-in, and asks it to authenticate on
 * a button press.
 */
using UnityEngine;

[System.Serializable]
public class SignInAction : MonoBehaviour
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
		// Checked every frame, so the sprite hides as soon as sign-in succeeds.
		if (social.Authenticated())
			((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).enabled = false;
		else
			((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).enabled = true;

		if (button.ButtonPressed())
		{
			social.Authenticate();
		}
	}
}
