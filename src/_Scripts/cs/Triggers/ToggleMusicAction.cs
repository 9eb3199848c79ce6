/*
 * Flips the shared music flag, which is saved to PlayerPrefs, each time its button reports a
 * press.
 */
using UnityEngine;

[System.Serializable]
public class ToggleMusicAction : MonoBehaviour
{
	private Behaviour_Button button;

	public void Start()
	{
		button = (Behaviour_Button)this.GetComponent(typeof(Behaviour_Button));
	}

	public void Update()
	{
		if (button.ButtonPressed())
			PokerKingdoms.instance.ToggleMusic();
	}
}
