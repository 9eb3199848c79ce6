/*
 * Keeps one shared instance that caches the scene's main objects, found by name, with their
 * scripts, plus the sound and music flags read from PlayerPrefs. The instance getter builds it on
 * first use, so the named objects must exist by then. Toggling a flag flips the cached value and
 * writes it back at once, so the choice carries over to later runs.
 */
using UnityEngine;

[System.Serializable]
public class PokerKingdoms : ScriptableObject
{
	//Access instance
	[System.NonSerialized]
	private static PokerKingdoms _instance;

	//Objects of interest based on common path
	public GameObject dealer;
	public Behaviour_Dealer dealerScript;

	public GameObject player;
	public Behaviour_Player playerScript;

	public GameObject hand;
	public Behaviour_Hand handScript;

	public GameObject deck;
	public Behaviour_Deck deckScript;

	public GameObject table;
	public Behaviour_Table tableScript;

	public GameObject social;
	public SocialFeatures socialScript;

	public GameObject mainCamera;
	public Behaviour_Camera mainCameraScript;

	public bool playMusic = true, playSound = true;

	/// <summary>
	/// Sets _instance before the lookups, so the getter returns this object; GameObject.Find
	/// returns null for a missing name, and the GetComponent call on it then throws.
	/// </summary>
	private PokerKingdoms()
	{
		//Init singleton instance
		_instance = this;

		//Get some cached playerprefs
		playMusic = PlayerPrefsX.GetBool("playMusic", true);
		playSound = PlayerPrefsX.GetBool("playSound", true);

		//Get references to common objects
		dealer = GameObject.Find("Dealer");
		dealerScript = (Behaviour_Dealer)dealer.GetComponent(typeof(Behaviour_Dealer));

		player = GameObject.Find("Player");
		playerScript = (Behaviour_Player)player.GetComponent(typeof(Behaviour_Player));

		hand = GameObject.Find("Hand");
		handScript = (Behaviour_Hand)hand.GetComponent(typeof(Behaviour_Hand));

		deck = GameObject.Find("Deck");
		deckScript = (Behaviour_Deck)deck.GetComponent(typeof(Behaviour_Deck));

		table = GameObject.Find("Table");
		tableScript = (Behaviour_Table)table.GetComponent(typeof(Behaviour_Table));

		social = GameObject.Find("Social Features");
		socialScript = (SocialFeatures)social.GetComponent(typeof(SocialFeatures));

		mainCamera = GameObject.Find("Main Camera");
		mainCameraScript = (Behaviour_Camera)mainCamera.GetComponent(typeof(Behaviour_Camera));
	}

	//Access singleton object
	public static PokerKingdoms instance
	{
		get
		{
			//Init instance if doesn't exist
			if (!_instance) new PokerKingdoms();
			return _instance;
		}
	}

	public void ToggleSound()
	{
		playSound = !playSound;
		PlayerPrefsX.SetBool("playSound", playSound);
	}

	public bool PlaySound()
	{
		return playSound;
	}

	public void ToggleMusic()
	{
		playMusic = !playMusic;
		PlayerPrefsX.SetBool("playMusic", playMusic);
	}

	public bool PlayMusic()
	{
		return playMusic;
	}
}

//Possible poker hands
[System.Serializable]
public enum hands
{
	/// <summary>
	/// Ordered strongest first, so ROYAL_FLUSH is 0 and HIGH_CARD is 10.
	/// </summary>
	ROYAL_FLUSH,
	STRAIGHT_FLUSH,
	FIVE_OF_KIND,
	FOUR_OF_KIND,
	FULL_HOUSE,
	FLUSH,
	STRAIGHT,
	THREE_OF_KIND,
	TWO_PAIR,
	PAIR,
	HIGH_CARD
}
