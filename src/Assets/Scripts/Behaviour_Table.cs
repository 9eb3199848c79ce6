/*
 * Runs a grid of poker cards on a table: it spawns the grid squares, deals cards into the top row
 * and lets them fall column by column into empty slots below. It also scales the ante and winnings
 * as the hand count drops, and ends the round with a stats screen, achievements and score posting.
 * Init (which calls ResetTable) must run before play, because it sets the playing flag that Update
 * checks and creates the timer that EvaluateGame stops. Cards are tracked in grid_cards, indexed
 * [x, y] with row 0 at the top, and every card move goes through Behaviour_Tween.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using Boo.Lang;

public class Behaviour_Table : MonoBehaviour {
	public int xSize = 6;
	public int ySize = 6;
	public GameObject gridSquare;
	/// <summary>
	/// One spawned square per cell, parented to the table; it only marks positions and never holds
	/// cards.
	/// </summary>
	private GameObject[,] grid;
	/// <summary>
	/// Card occupying each cell, or null; a card is written here as soon as it is thrown, before
	/// its tween finishes.
	/// </summary>
	private GameObject[,] grid_cards;
	public GameObject statsScreen;

	private GAUserTimer tableTimer;

	private int credits = 1000;
	public int ante = 50;
	public int winnings = 50;
	public int handsRemaining = 30;
	public level_hash skillLevel;
	private bool playing;

	public int score_required;

	private int timer = 1;

	/// <summary>
	/// Keys are hands remaining and values are the ante to use once that count is reached; for
	/// example, at 20 hands the ante becomes 250.
	/// </summary>
	public Hash					anteLevels = new Hash{{30, 50}, {25, 100}, {20, 250}, {15, 500}, {10, 750}, {5, 1000}};
	public Hash					winningLevel = new Hash{{30, 50}, {25, 100}, {20, 150}, {15, 200}, {10, 300}, {5, 350}};
	/// <summary>
	/// Count per hand type, zeroed in ResetTable and read by CheckAchievement.
	/// </summary>
	public Hash					handTally = new Hash{	{hands.ROYAL_FLUSH,0},
														{hands.STRAIGHT_FLUSH,0},
														{hands.FIVE_OF_KIND,0},
														{hands.FOUR_OF_KIND,0},
														{hands.FULL_HOUSE,0},
														{hands.FLUSH,0},
														{hands.STRAIGHT,0},
														{hands.THREE_OF_KIND,0},
														{hands.TWO_PAIR,0},
														{hands.PAIR,0},
														{hands.HIGH_CARD,0}
														};

	private TextMesh ante_counter;
	private TextMesh hands_counter;
	private TextMesh credits_counter;
	private TextMesh highscore_counter;

	private SocialFeatures social;


	/// <summary>
	/// In the editor, draws a cube at 0.9 of the table scale for each cell, so the layout from
	/// GetGridPosition is visible without playing.
	/// </summary>
	public void OnDrawGizmos()
	{
		for (int y = 0; y != ySize; y += 1) {
			for (int x = 0; x != xSize; x += 1) {
				Gizmos.DrawCube (GetGridPosition (x, y), Vector3.Scale (new Vector3 (0.9f, 0.9f, 0.9f), transform.lossyScale));
			}
		}
    }

	// Use this for initialization
	public void Start () {

		// These objects are looked up by name, so the scene must contain objects with exactly
		// these names.
		ante_counter = ((TextMesh)GameObject.Find ("AnteText").GetComponent (typeof(TextMesh)));
		hands_counter = ((TextMesh)GameObject.Find ("HandsText").GetComponent (typeof(TextMesh)));
		credits_counter = ((TextMesh)GameObject.Find ("CreditsText").GetComponent (typeof(TextMesh)));	
		highscore_counter = ((TextMesh)GameObject.Find ("HighScoreText").GetComponent (typeof(TextMesh)));
		social = (SocialFeatures)GameObject.Find ("Social Features").GetComponent (typeof(SocialFeatures));
		grid = new GameObject[xSize, ySize];
		grid_cards = new GameObject[xSize, ySize];
		for (int y = 0; y != ySize; y += 1) {
            for (int x = 0; x != xSize; x += 1) {
				grid[x, y] = (GameObject)Instantiate (gridSquare, GetGridPosition(x,y), Quaternion.identity);//spawn a new grid square
				grid[x, y].transform.localScale = transform.lossyScale; //scale with the table
				grid[x, y].transform.parent = transform; //anchor the grid squares to the table object
			}
		}
	}

	public void ResetTable() {

		tableTimer = new GAUserTimer ("Table", skillLevel.ToString());
		tableTimer.Start ();

		// Enumerating a copy of the keys lets each value be overwritten without disturbing the
		// enumeration of the Hash itself.
		foreach (object hand in new ArrayList (handTally.Keys)) {
			handTally [hand] = 0;
		}
		for (int y = 0; y != ySize; y += 1) {
			for (int x = 0; x != xSize; x += 1) {
				if (grid_cards [x, y] != null) { //set all the positions to not owning a card
					GameObject card = grid_cards [x, y];
					RemoveCard (card);
					((Behaviour_Tween)card.GetComponent (typeof(Behaviour_Tween))).MoveTo (PokerKingdoms.instance.deck.transform.position, 0, PokerKingdoms.instance.handScript.showCurve);
					PokerKingdoms.instance.dealerScript.AddCard (card);
				}
			}
		}
		// Shuffles only after every card on the grid has been handed back to the dealer.
		PokerKingdoms.instance.dealerScript.Shuffle ();
	}

	public void Update () {
		ante_counter.text = "$" + ante;
		hands_counter.text = "" + handsRemaining;
		credits_counter.text = "$" + PokerKingdoms.instance.playerScript.credits;
		highscore_counter.text = "$" + PokerKingdoms.instance.playerScript.highscore;

		// Values only change when the count hits a key exactly; between keys the previous ante and
		// winnings stay. For example, 22 hands keeps the values set at 25: ante 100, winnings 50.
		foreach (var handsToAnte in anteLevels.Keys) {
			if (handsRemaining.Equals (handsToAnte)) {
				ante = (int)anteLevels [handsToAnte];
				winnings = (int)winningLevel [handsToAnte];
			}
		}

		// Game logic runs only while a round is active and the hand script reports it is waiting.
		if (playing && PokerKingdoms.instance.handScript.Waiting ()) {
			if (PokerKingdoms.instance.playerScript.credits < 0) {
				Debug.Log ("no bet");
				// EvaluateGame clears playing, so this branch fires once per round.
				EvaluateGame ();
			}
			else if (handsRemaining == 0) {
				Debug.Log ("no handsRemaining");
				EvaluateGame ();
			}
			else if (timer == 0) {
				Debug.Log ("no time");
				EvaluateGame ();
			}
			if (PokerKingdoms.instance.handScript.Waiting ()) { //no cards falling
				for (int x = 0; x != xSize; x += 1) {
					// Only empty cells in row 0 are refilled; lower rows are filled by the falling
					// pass below.
					if (grid_cards [x, 0] == null) { //first row
						GameObject card = PokerKingdoms.instance.dealerScript.DealCard ();
						if (card) {
							if(((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).IsJoker())Debug.Log ("Joker to "+x+","+0);
							AddCard (card, x, 0);
						}
					}
				}

			}
			for (int y = 0; y != ySize; y += 1) { //go row by row, moving cards down to fill them in
				for (int x = 0; x != xSize; x += 1) {
					// Moving a card sets its tween as not at target, so a card moves down at most
					// one row per frame and waits for its 0.25 s fall to finish before the next
					// row.
					if (y > 0 && grid_cards [x, y] == null && grid_cards [x, y - 1] != null && ((Behaviour_Tween)grid_cards [x, y - 1].GetComponent (typeof(Behaviour_Tween))).AtMoveTarget ()) { //if this space is empty and the above space isn't empty, move it down, and the row above is not moving
						grid_cards [x, y] = grid_cards [x, y - 1]; //set this position to the above position's card
						grid_cards [x, y - 1] = null; //remove that on above
						((Behaviour_Tween)grid_cards [x, y].GetComponent (typeof(Behaviour_Tween))).MoveTo (GetGridPosition (x, y), 0.25f, ((Behaviour_Card)grid_cards [x, y].GetComponent (typeof(Behaviour_Card))).fallCurve); //tween it down
					} else if (grid_cards [x, y] != null) { //if this space is populated, draw it above the row below
						grid_cards [x, y].renderer.sortingLayerName = "Cards";
					}
				}
			}
		}
	}

	/// <summary>
	/// Clearing playing first stops Update from ending the round again.
	/// </summary>
	public void EvaluateGame() {
		playing = false;
		CheckAchievement ();
		tableTimer.Stop();
		GoogleAnalytics.instance.Add(tableTimer);
		GoogleAnalytics.instance.Dispatch();

		Behaviour_Stats stats = (Behaviour_Stats)((GameObject)Instantiate (statsScreen, Vector3.zero, Quaternion.identity)).GetComponent (typeof(Behaviour_Stats));
		// The result is set by credits against score_required: below it is a loss, otherwise a
		// win, and only a win posts the score to both the social and the player scripts.
		if (PokerKingdoms.instance.playerScript.credits < score_required) {
			stats.SetMessage ("You ran out of credits");
			stats.SetStatus (false);
		} else {
			stats.SetStatus (true);
			stats.SetMessage ("You scored: " + PokerKingdoms.instance.playerScript.credits);
			PokerKingdoms.instance.socialScript.PostScore (PokerKingdoms.instance.playerScript.credits, skillLevel);
			PokerKingdoms.instance.playerScript.PostScore (PokerKingdoms.instance.playerScript.credits, skillLevel);
		}
	}

	public void CheckAchievement() {
		// The tally values are boxed ints, so object.Equals compares their values; == on object
		// would compare references.
		if (object.Equals (handTally [hands.PAIR], 0) && object.Equals (handTally [hands.TWO_PAIR], 0)) 
			social.UnlockAchievement (achieve_hash.NO_PAIR);
		if (object.Equals (handTally [hands.FLUSH], 0)) 
			social.UnlockAchievement (achieve_hash.NO_FLUSH);
	}

	/// <summary>
	/// Level picks the flip chance passed to the dealer: 3 for hard, 2 for medium, 1 for easy, and
	/// no call for other levels.
	/// </summary>
	public void Init() {
		ResetTable ();
		if (skillLevel == level_hash.FREEPLAY_HARD) {
			PokerKingdoms.instance.dealerScript.FlipChance (3);
		} else if (skillLevel == level_hash.FREEPLAY_MEDIUM) {
			PokerKingdoms.instance.dealerScript.FlipChance (2);
		} else if (skillLevel == level_hash.FREEPLAY_EASY) {
			PokerKingdoms.instance.dealerScript.FlipChance (1);
		}
		PokerKingdoms.instance.playerScript.highscore = PokerKingdoms.instance.playerScript.GetScore (skillLevel);
		playing = true;
	}

	/// <summary>
	/// Clears every cell holding this card, matched by instance ID.
	/// </summary>
	public void RemoveCard(GameObject card) {
		for (int y = 0; y != ySize; y += 1) {
			for (int x = 0; x != xSize; x += 1) {
				if (grid_cards [x, y] != null && grid_cards [x, y].GetInstanceID () == card.GetInstanceID ()) {
					grid_cards [x, y] = null;
				}
			}
		}
	}

	/// <summary>
	/// Scans row 0 first, left to right, and returns {x, y} of the first match, or null when the
	/// card is not on the grid.
	/// </summary>
	public int[] GetCardPosition(GameObject card) {
		for (int y = 0; y != ySize; y += 1) {
			for (int x = 0; x != xSize; x += 1) {
				if (grid_cards [x, y] != null && grid_cards [x, y].GetInstanceID () == card.GetInstanceID ()) {
					return new int[] {x, y};
				}
			}
		}
		return null;
	}
				

	public void AddCard(GameObject card, int x, int y) {
		((Behaviour_Tween)card.GetComponent (typeof(Behaviour_Tween))).MoveTo (GetGridPosition (x,y), 0.5f, ((Behaviour_Card)card.GetComponent (typeof(Behaviour_Card))).throwCurve);
		// A flipped card turns to 180 degrees around Y; any other card returns to zero rotation.
		if(((Behaviour_Card)card.GetComponent (typeof(Behaviour_Card))).flipped)((Behaviour_Tween)card.GetComponent (typeof(Behaviour_Tween))).RotateTo (new Vector3(0,180,0), 0.25f, ((Behaviour_Card)card.GetComponent (typeof(Behaviour_Card))).fallCurve.x);
		else ((Behaviour_Tween)card.GetComponent (typeof(Behaviour_Tween))).RotateTo (Vector3.zero, 0.25f, ((Behaviour_Card)card.GetComponent (typeof(Behaviour_Card))).fallCurve.x);
		grid_cards [x, y] = card;
	}

	/// <summary>
	/// With the table at the origin, scale 1 and a 6 by 6 grid, gridX 0 gives x -2 and gridX 5
	/// gives x 3. gridY 0 gives y 3 and gridY 5 gives y -2, so higher rows sit lower on screen.
	/// </summary>
	public Vector3 GetGridPosition(int gridX, int gridY) {
		float x = (float)((this.transform.position.x - xSize / 2.0d + gridX + 1) * this.transform.localScale.x);
		float y = (float)((this.transform.position.y - ySize / 2.0d + (ySize - gridY)) * this.transform.localScale.y);
		return new Vector3(x, y, 0);
	}
}
