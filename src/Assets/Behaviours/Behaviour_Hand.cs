/*
 * Lets the player drag across adjacent table cards to choose five, ranks them as a poker hand with
 * jokers as wildcards, and pays out credits. A private state machine links the steps:
 * StartSelection opens SELECTING, AddCard grows the chain and redraws the selection line, and
 * EndSelection either calls MakeHand or releases the cards. MakeHand charges the ante, sorts and
 * classifies the hand, records tallies and achievements, and tweens the cards into slots. Update
 * then runs MAKING, SCORING and SHOWING each frame: ScoreHand flips face-down cards for extra
 * multiplier before paying out, and ReplaceCards hands the cards back one per frame before
 * returning to WAITING.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

[Serializable]
public class Behaviour_Hand : MonoBehaviour
{
	/// <summary>
	/// The cycle is WAITING, SELECTING, MAKING, SCORING, SHOWING and back to WAITING. A selection
	/// that ends with fewer or more than five cards goes straight from SELECTING back to WAITING.
	/// </summary>
	[Serializable]
	enum state_enum { WAITING, SELECTING, MAKING, SHOWING, SCORING }
	/// <summary>
	/// Cards are kept in the order the player picked them until MakeHand sorts them. A new list is
	/// made each time a selection starts and after each reset.
	/// </summary>
	List<GameObject> hand;
	GameObject selection;
	GameObject slot;
	
	int flippedCount = 0;
	int jokerCount = 0;
	
	SpriteRenderer spriteRenderer;
	UnityEngine.Object[] sprites;
			
	bool selecting = false;
	bool showing = false;
	
	List<Vector3> positions;
	List<Vector3> curvedPoints;
	
	hands currentHand;
	
	/// <summary>
	/// Built by GetHandChar from the sorted hand, so the regex achievements see the cards in
	/// OrderHand's order.
	/// </summary>
	string handChar;
	
	bool isPair = false;
	/// <summary>
	/// Set when any IsThreeOfKind call in a CalculateHand pass succeeds. A later call still returns
	/// true after an earlier success has set jokerCount to zero.
	/// </summary>
	bool isThreeOfKind = false;
	
	// Scoring
	int score = 0;
	/// <summary>
	/// Set to 1 when the hand reaches its target and raised once for each card flipped face up
	/// during scoring.
	/// </summary>
	int multiplier = 0;
	public GameObject multiplierPrefab;
	public AudioClip multiplierSound;
	
	public Vector3 startPosition;
	public Vector3 targetPosition;
	
	public Movement_Curve showCurve;
	
	state_enum state = state_enum.WAITING;
	
	/// <summary>
	/// Each value is an index into the sprites array loaded from the "hands" resources. SetSprite
	/// uses it to show the hand's label.
	/// </summary>
	Hashtable handSprites = new Hashtable() {
		{hands.ROYAL_FLUSH, 8},
		{hands.STRAIGHT_FLUSH, 7},
		{hands.FIVE_OF_KIND, 2},
		{hands.FOUR_OF_KIND, 2},
		{hands.FULL_HOUSE, 9},
		{hands.FLUSH, 6},
		{hands.STRAIGHT, 5},
		{hands.THREE_OF_KIND, 1},
		{hands.TWO_PAIR, 4},
		{hands.PAIR, 3},
		{hands.HIGH_CARD, 10}
		};
		
	/// <summary>
	/// The payout factor per hand. GetMultiplier unboxes it and ScoreHand multiplies it into the
	/// final score.
	/// </summary>
	Hashtable handMultipliers = new Hashtable() {
		{hands.ROYAL_FLUSH, 150},
		{hands.STRAIGHT_FLUSH, 100},
		{hands.FIVE_OF_KIND, 75},
		{hands.FOUR_OF_KIND, 50},
		{hands.FULL_HOUSE, 25},
		{hands.FLUSH, 20},
		{hands.STRAIGHT, 15},
		{hands.THREE_OF_KIND, 10},
		{hands.TWO_PAIR, 5},
		{hands.PAIR, 2},
		{hands.HIGH_CARD, 1}
		};
		
	/// <summary>
	/// The HIGH_CARD entry is never read, because CheckAchievement skips HIGH_CARD before it looks
	/// up this table.
	/// </summary>
	Hashtable handAchievements = new Hashtable() {
		{hands.ROYAL_FLUSH, achieve_hash.ROYAL_FLUSH},
		{hands.STRAIGHT_FLUSH, achieve_hash.STRAIGHT_FLUSH},
		{hands.FIVE_OF_KIND, achieve_hash.FIVE_OF_KIND},
		{hands.FOUR_OF_KIND, achieve_hash.FOUR_OF_KIND},
		{hands.FULL_HOUSE, achieve_hash.FULL_HOUSE},
		{hands.FLUSH, achieve_hash.FLUSH},
		{hands.STRAIGHT, achieve_hash.STRAIGHT},
		{hands.THREE_OF_KIND, achieve_hash.THREE_OF_KIND},
		{hands.TWO_PAIR, achieve_hash.TWO_PAIR},
		{hands.PAIR, achieve_hash.PAIR},
		{hands.HIGH_CARD, "####NOCODE####"}
		};
		
	/// <summary>
	/// Each key is a Regex tested against handChar. A match unlocks the paired achievement.
	/// </summary>
	Hashtable handRegexAchievements = new Hashtable() {
		{deadManRegex, achieve_hash.DEAD_MAN}
		};
	
	/// <summary>
	/// Matches only when the four codes appear in this order in handChar, so it depends on the sort
	/// order used to build the string.
	/// </summary>
	static Regex deadManRegex = new Regex(@"(S8).*(C8).*(SA).*(CA)");
	/// <summary>
	/// Matches when handChar has five 'f' characters anywhere in it.
	/// </summary>
	static Regex faceDown = new Regex(@"(f.*){5}");
	
	public void Start()
	{
		selection = GameObject.Find("Selection");
		
		// Copies the table's scale, and MakeHand relies on this because it scales slot offsets by
		// transform.localScale.x.
		transform.localScale = PokerKingdoms.instance.table.transform.localScale;
		
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		sprites = Resources.LoadAll("hands");
		
		hand = new List<GameObject>();
		
		state = state_enum.WAITING;
	}
	
	public void Update()
	{
		// The hand enters SCORING only after its own tween reaches targetPosition. Until then,
		// each card can still be rotating.
		if(((Behaviour_Tween)GetComponent(typeof(Behaviour_Tween))).AtMoveTarget() && state == state_enum.MAKING)
		{
			multiplier = 1;
			state = state_enum.SCORING;
		}
		
		if(state == state_enum.SHOWING)
			ReplaceCards();
		if(state == state_enum.SCORING)
			ScoreHand();
	}
	
	public bool Waiting()
	{
		return (state == state_enum.WAITING);
	}
	
	/// <summary>
	/// A bubble sort. It records the last swap position, so each pass stops where the sorted tail
	/// begins, and it ends when a pass makes no swap.
	/// </summary>
	public void OrderHand()
	{
		for(int n = hand.Count; n > 0; )
		{
			int newN = 0;
			for(int i = 1; i < n; i++)
			{
				if(Compare(hand[i-1], hand[i]))
				{
					GameObject temp = hand[i-1];
					hand[i-1] = hand[i];
					hand[i] = temp;
					
					newN = i;
				}
			}
			n = newN;
		}
	}
	
	/// <summary>
	/// Returns true when left ranks above right, by score first and then by suit on ties. The sort
	/// swaps on true, so the hand ends up in ascending order.
	/// </summary>
	public bool Compare(GameObject left, GameObject right)
	{
		Behaviour_Card leftCard = (Behaviour_Card)left.GetComponent(typeof(Behaviour_Card));
		Behaviour_Card rightCard = (Behaviour_Card)right.GetComponent(typeof(Behaviour_Card));
		
		if(leftCard.GetScore() == rightCard.GetScore())
			return (leftCard.GetSuit() > rightCard.GetSuit());
		return (leftCard.GetScore() > rightCard.GetScore());
	}
	
	/// <summary>
	/// Runs every frame while SCORING. The loop stops at the first card it flips or the first card
	/// still rotating, so flipped cards turn up one at a time across frames. The payout happens
	/// only on a pass where every card is settled and none needed flipping.
	/// </summary>
	public void ScoreHand()
	{
		int i = 0;
		bool showing = false;
		score = 0;
		while(!showing && i < hand.Count)
		{
			// This local flag hides the field of the same name and is reset for each card.
			showing = false;
			if(hand[i].GetComponent<Behaviour_Tween>().AtRotateTarget())
			{
				if(hand[i].GetComponent<Behaviour_Card>().flipped)
				{
					((Behaviour_Tween)hand[i].GetComponent(typeof(Behaviour_Tween))).RotateTo(Vector3.zero, 0.5f, showCurve.x);
					((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).flipped = false;
					
					if(PokerKingdoms.instance.PlaySound())
						AudioSource.PlayClipAtPoint(multiplierSound, hand[i].transform.position);
					multiplier++;
					
					GameObject newMultiplier = (GameObject)Instantiate(multiplierPrefab, hand[i].transform.position, Quaternion.identity);
					newMultiplier.GetComponent<Behaviour_Multiplier>().SetValue(multiplier);
					// The counter shown on the spawned object reads 6 on the fifth flip, but the
					// value used from then on is 10.
					if(multiplier == 6)
					    multiplier = 10;
					
					showing = true;
				}
			} else
				showing = true;
				
			// The score is rebuilt from zero on each call, so the partial sums from frames that
			// stop early are thrown away.
			score += ((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).GetScore();
			i = i + 1;
		}
		
		if(i == hand.Count && !showing)
		{
			Behaviour_Chipsplosion chips = (Behaviour_Chipsplosion)GameObject.Find("Particle Chips").GetComponent(typeof(Behaviour_Chipsplosion));
			
			// Example: card scores summing to 30, with two flipped cards (multiplier 3), in a PAIR
			// (factor 2), pay 30 × 3 × 2 = 180 credits.
			score = score * multiplier * GetMultiplier();
			chips.Trigger(score);
			
			PokerKingdoms.instance.playerScript.credits += score;
			
			if(currentHand == hands.ROYAL_FLUSH)
				PokerKingdoms.instance.dealerScript.dealSpecial = true;
				
			GAEvent handEvent = new GAEvent("FreePlayHand", "Created", currentHand.ToString(), score);
			GoogleAnalytics.instance.Add(handEvent);
			GoogleAnalytics.instance.Dispatch();
			
			state = state_enum.SHOWING;
		}
	}
	
	/// <summary>
	/// Runs every frame while SHOWING. It removes the last card on each frame in which the dealer
	/// is not dealing, and resets once the hand is empty.
	/// </summary>
	public void ReplaceCards()
	{
		if(!PokerKingdoms.instance.dealerScript.Dealing())
		{
			Debug.Log("Removing Cards");
			
			GameObject card = hand[hand.Count - 1];
			((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).PopOut();
			
			hand.RemoveAt(hand.Count - 1);
			
			// Ordinary cards go back to the dealer and tween face down to the deck. Special cards
			// are destroyed instead.
			if(!((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).IsSpecial())
			{
				PokerKingdoms.instance.dealerScript.AddCard(card);
				((Behaviour_Tween)card.GetComponent(typeof(Behaviour_Tween))).MoveTo(PokerKingdoms.instance.deck.transform.position, 1, showCurve);
				((Behaviour_Tween)card.GetComponent(typeof(Behaviour_Tween))).RotateTo(new Vector3(0, 180, 0), 1, showCurve.x);
				((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).OnMove();
			} else
			{
				Destroy(card);
			}
		}
		
		// The reset waits for the hand object's own tween as well, then shuffles and slides the
		// hand back to startPosition.
		if(hand.Count == 0 && GetComponent<Behaviour_Tween>().AtMoveTarget())
		{
			Debug.Log("Resetting Hand");
			PokerKingdoms.instance.dealerScript.Shuffle();
			((Behaviour_Tween)GetComponent(typeof(Behaviour_Tween))).MoveTo(startPosition, 0.5f, showCurve);
			state = state_enum.WAITING;
			
			hand = new List<GameObject>();
		}
	}
	
	public void StartSelection()
	{
		if(state == state_enum.WAITING)
		{
			selecting = true;
			
			hand = new List<GameObject>();
			state = state_enum.SELECTING;
		}
	}
	
	public void EndSelection()
	{
		if(state == state_enum.SELECTING)
		{
			// Only exactly five cards make a hand. Any other count pops the cards back out and
			// returns to WAITING.
			if(hand.Count == 5)
			{
				MakeHand();
			}
			else
			{
				for(int i = 0; i < hand.Count; i++)
				{
					((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).PopOut();
				}
				state = state_enum.WAITING;
			}
			
			((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetVertexCount(0);
		}
	}
	
	public void MakeHand()
	{
		// The ante and the hands-remaining counter are taken as soon as a hand is made, before its
		// rank is known.
		PokerKingdoms.instance.playerScript.credits -= PokerKingdoms.instance.tableScript.ante;
		PokerKingdoms.instance.tableScript.handsRemaining--;
		state = state_enum.MAKING;
		
		// The order matters: handChar and the rank checks expect a sorted hand, and jokerCount
		// must be set before CalculateHand, which uses it up.
		OrderHand();// sort hand
		GetHandChar();
		
		Debug.Log(handChar);
		
		jokerCount = CountJoker();
		CalculateHand(); // check hand and set the score
		
		SetTableTally();
		SetSprite();
		CheckAchievement();
		
		((Behaviour_Tween)GetComponent(typeof(Behaviour_Tween))).MoveTo(targetPosition, 1, showCurve);
		((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetVertexCount(0);
		
		for(int i = 0; i < hand.Count; i++)
		{
			PokerKingdoms.instance.tableScript.RemoveCard(hand[i]);
			((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).PopOut();
			hand[i].renderer.sortingLayerName = "Overlay Cards";
			// Looks up the child slot by path under this object's name. Its local offset, scaled
			// by the hand's x scale, places card i relative to targetPosition.
			slot = GameObject.Find(this.name + "/card_slot_" + (i+1));
			
			((Behaviour_Tween)hand[i].GetComponent(typeof(Behaviour_Tween))).MoveTo(targetPosition + slot.transform.localPosition * transform.localScale.x, 1, showCurve);
		}
	}
	
	public void GetHandChar()
	{
		handChar = string.Empty;
		for(int i = 0; i < hand.Count; i++)
		{
			handChar += ((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).GetChars();
		}
	}
	
	public void SetSprite()
	{
		// Casts the resource at the mapped index to Sprite.
		spriteRenderer.sprite = sprites[(int)handSprites[currentHand]] as Sprite;
	}
	
	public int GetMultiplier()
	{
		return (int)handMultipliers[currentHand];
	}
	
	public void SetTableTally()
	{
		// Assumes handTally already holds a boxed int for every hand type. The unbox throws if an
		// entry is missing.
		int tally = (int)PokerKingdoms.instance.tableScript.handTally[currentHand];
		tally = tally + 1;
		PokerKingdoms.instance.tableScript.handTally[currentHand] = tally;
	}
	
	public void CheckAchievement()
	{
		if(currentHand != hands.HIGH_CARD)
			PokerKingdoms.instance.socialScript.UnlockAchievement(handAchievements[currentHand]);
			
		foreach (DictionaryEntry condition in handRegexAchievements)
		{
		    if((condition.Key as Regex).IsMatch(handChar))
				PokerKingdoms.instance.socialScript.UnlockAchievement(condition.Value);
		}
		
		// is face down
		bool blindHand = faceDown.IsMatch(handChar);
		// A blind hand makes the dealer deal a special card, and for a royal flush it also unlocks
		// its own achievement.
		if(blindHand)
		{
			PokerKingdoms.instance.dealerScript.dealSpecial = true;
		    Debug.Log("Blind Hand");
		}
		
		if(currentHand == hands.ROYAL_FLUSH)
		{
			if(blindHand)
				PokerKingdoms.instance.socialScript.UnlockAchievement(achieve_hash.BLIND_LUCK);
		}
	}
	
	/// <summary>
	/// The checks run from best to worst, and the first match wins. Each successful of-a-kind check
	/// sets jokerCount to zero, which uses the jokers up. For example, with 7,7,7,7 and one joker,
	/// IsFiveOfKind calls CountOfKind(4, 1), which succeeds, so the hand is ranked FIVE_OF_KIND.
	/// </summary>
	public void CalculateHand()
	{
		isPair = false;
		isThreeOfKind = false;
		
		if(IsRoyalFlush())
			currentHand = hands.ROYAL_FLUSH;
		else if(IsStraightFlush())
			currentHand = hands.STRAIGHT_FLUSH;
		else if(IsFiveOfKind())
			currentHand = hands.FIVE_OF_KIND;
		else if(IsFourOfKind())
			currentHand = hands.FOUR_OF_KIND;
		else if(IsFullHouse())
			currentHand = hands.FULL_HOUSE;
		else if(IsFlush())
			currentHand = hands.FLUSH;
		else if(IsStraight())
			currentHand = hands.STRAIGHT;
		else if(IsThreeOfKind())
			currentHand = hands.THREE_OF_KIND;
		else if(IsTwoPair())
			currentHand = hands.TWO_PAIR;
		else if(IsPair())
			currentHand = hands.PAIR;
		else
			currentHand = hands.HIGH_CARD;
	}
	
	public bool IsRoyalFlush()
	{
		Debug.Log("IsRoyalFlush:" + jokerCount);
		
		Boo.Lang.List<int> values = GetValues();
		// A straight flush whose lowest face is 0 and whose fifth sorted face is 12.
		return IsStraightFlush() && values[0] == 0 && values[4] == 12;
	}

	public bool IsStraightFlush()
	{
		Debug.Log("IsStraightFlush:" + jokerCount);
		return IsFlush() && IsStraight();
	}

	public bool IsFullHouse()
	{
		Debug.Log("IsFullHouse:" + jokerCount);
		// taken before IsThreeOfKind uses the joker: a joker that makes three of a kind from a pair leaves a second pair to find
		int pairs = jokerCount + 1;
		return IsThreeOfKind() && CountOfKind(2, pairs);
	}

	public bool IsStraight()
	{		
		Debug.Log("IsStraight:" + jokerCount);
		// Jokers are not counted, so a hand with jokers gives fewer keys. A span of at most 4 then
		// lets jokers fill the gaps; for example, faces 3,4,6,7 plus a joker span 4 and pass.
		Dictionary<int, int> faceCount = CountFaces();
		List<int> keys = new List<int>(faceCount.Keys);
		for(int i = 0; i < keys.Count; i++)
		{
			if(faceCount[keys[i]] > 1)
				return false;
		}

		keys.Sort();

		int max = keys[keys.Count - 1];
		int min = keys[0];
		// Face 0 paired with a next-lowest face above 8 is accepted however wide the span is. For
		// example, 0,9,10,11,12 is a straight.
		if(min == 0 && keys[1] > 8)
			return true;
		else if(max - min > 4)
			return false;

		return true;
	}

	public Boo.Lang.List<int> GetValues()
	{
		Boo.Lang.List<int> values = new Boo.Lang.List<int>();
		for(int i = 0; i < hand.Count; i++)
		{
			Behaviour_Card card = (Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card));
			values.Add(card.GetFace());
		}

		// Boo's List.Sort sorts the list in place and returns that list, so the result is in
		// ascending face order.
		return values.Sort();
	}

	public bool IsFlush()
	{
		// Jokers are skipped, so every non-joker must match the first non-joker's suit. A hand of
		// only jokers counts as a flush.
		bool flush = true;
		int firstSuit = -1;
		for(int i = 0; i < hand.Count; i++)
		{
			Behaviour_Card card = (Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card));
	
			// is joker
			if(card.IsJoker())
				continue;
			
			int suit = card.GetSuit();
			if(firstSuit < 0)
			{
				firstSuit = suit;
			}
			else
			{
				if(firstSuit != suit)
					flush = false;
			}
		}

		return flush;
	}

	public bool IsFiveOfKind()
	{
		Debug.Log("IsFiveOfKind:" + jokerCount);
		// Jokers lower the number of matching faces needed. On success, jokerCount is set to zero
		// so the same jokers cannot count toward a later check.
		if(CountOfKind(5 - jokerCount, 1))
		{
			jokerCount = 0;
			return true;
		}
		return false;
	}
	
	public bool IsFourOfKind()
	{
		Debug.Log("IsFourOfKind:" + jokerCount);
		if(CountOfKind(4 - jokerCount, 1))
		{
			jokerCount = 0;
			return true;
		}
		return false;
	}
	
	public bool IsThreeOfKind()
	{
		Debug.Log("IsThreeOfKind:" + jokerCount);
		if(CountOfKind(3 - jokerCount, 1))
		{
			jokerCount = 0;
			isThreeOfKind = true;
			return true;
		} else if(isThreeOfKind)
			return true;
		return false;
	}
	
	public bool IsTwoPair()
	{
		Debug.Log("IsTwoPair:" + jokerCount);
		// Needs two faces that each appear exactly twice. Jokers play no part here.
		return (CountOfKind(2, 2));
	}

	public bool IsPair()
	{
		Debug.Log("IsPair:" + jokerCount);
		if(CountOfKind(2 - jokerCount, 1))
		{
			jokerCount = 0;
			return true;
		}
		return false;
	}
	
	public int CountJoker()
	{
		int count = 0;
		for(int i = 0; i < hand.Count; i++)
		{
			if(((Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card))).IsJoker())
				count = count + 1;
		}
		
		return count;
	}
	
	/// <summary>
	/// Counts the distinct non-joker faces that appear exactly count times, not at least count
	/// times, and checks there are at least number of them. A count of zero or less never matches,
	/// because every stored tally is at least 1.
	/// </summary>
	public bool CountOfKind(int count, int number)
	{
		int values = 0;
		
		Dictionary<int, int> faceCount = CountFaces();
		List<int> keys = new List<int>(faceCount.Keys);
		for(int i = 0; i < keys.Count; i++)
		{
			if(faceCount[keys[i]] == count)
				values = values + 1;
		}
		
		return values >= number;
	}

	public Dictionary<int, int> CountFaces()
	{
		Dictionary<int, int> faceCount = new Dictionary<int, int>();
		
		for(int i = 0; i < hand.Count; i++)
		{
			Behaviour_Card card = (Behaviour_Card)hand[i].GetComponent(typeof(Behaviour_Card));
			
			// is joker
			if(card.IsJoker())
				continue;
			
			int face = card.GetFace();
			
			if(!faceCount.ContainsKey(face))
				faceCount[face] = 0;
				
			faceCount[face] = faceCount[face] + 1;
		}

		return faceCount;
	}
	
	
	/// <summary>
	/// Compares the two cards' table grid positions. Cards within one step on both axes, diagonals
	/// included, count as neighbours.
	/// </summary>
	public bool NeighbourCard(GameObject source, GameObject target)
	{
		int sx;
		int sy;
		
		int[] s = PokerKingdoms.instance.tableScript.GetCardPosition(source);
		sx = s[0];
		sy = s[1];
		
		int tx;
		int ty;
		int[] t = PokerKingdoms.instance.tableScript.GetCardPosition(target);
		tx = t[0];
		ty = t[1];
		
		// check if they are 1 or less cards apart
		int maxX = Mathf.Max(sx, tx);
		int maxY = Mathf.Max(sy, ty);
		
		int minX = Mathf.Min(sx, tx);
		int minY = Mathf.Min(sy, ty);
		
		return ((maxX - minX) < 2 && (maxY - minY) < 2);
	}
	
	public void AddCard(GameObject card)
	{
		if(state == state_enum.SELECTING)
		{
			// check if moved backwards
			if(hand.Count > 1 && card == hand[hand.Count - 2])
			{
				((Behaviour_Card)hand[hand.Count - 1].GetComponent(typeof(Behaviour_Card))).PopOut();
				// Dragging back onto the previous card takes the last card off. The Contains check
				// below then stops it from being added again in the same call.
				hand.RemoveAt(hand.Count - 1);
			}
			
			// A card is added only while the hand has fewer than five cards and the card touches
			// the last card picked. The first card needs no neighbour.
			if(hand.Count < 5 && !hand.Contains(card))
				{
					if(hand.Count == 0)
					{
						hand.Add(card);
						((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).PopIn();
					}
					else if(NeighbourCard(card, hand[hand.Count - 1]))
					{
						hand.Add(card);
						((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).PopIn();
					}
				}
			
			// Two cards are joined by a straight segment. Three or more are drawn as a curve from
			// MakeCurve, and fewer than two clear the line.
			if(hand.Count == 2)
			{
				((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetVertexCount(2);
				selection.renderer.sortingLayerName = "Overlay";
				
				((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetPosition(0, hand[0].transform.position);
				((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetPosition(1, hand[1].transform.position);
			}
			else if(hand.Count > 2)
			{
				positions = new List<Vector3>();
				for(int i = 0; i < hand.Count; i++)
					positions.Add(hand[i].transform.position);
				MakeCurve();
				
				((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetVertexCount(curvedPoints.Count);
				selection.renderer.sortingLayerName = "Overlay";
				for(int i = 0; i < curvedPoints.Count; i++)
				{
					((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetPosition(i, curvedPoints[i]);
				}
			} else
			{
				((LineRenderer)selection.GetComponent(typeof(LineRenderer))).SetVertexCount(0);
			}
		}
	}
	
	/// <summary>
	/// Samples a Bézier curve that uses the card positions as control points, by de Casteljau
	/// reduction. The curve starts at the first card but does not pass through the middle cards.
	/// </summary>
	public void MakeCurve()
	{
		List<Vector3> lerpLocations = null;
		float t = 0;
		int curveCount = positions.Count;
	
		// Gives ten samples per card, less one. For example, three cards give 29 points.
		int totalPoints = (curveCount * 10) - 1;
		curvedPoints = new List<Vector3>(totalPoints);
		
		for(int point = 0; point < totalPoints; point++) 
		{
			// t runs from 0 to (totalPoints − 1) / totalPoints, so the last sample falls just
			// short of the final card's position.
			t = Mathf.InverseLerp(0, totalPoints, point);
			lerpLocations = new List<Vector3>(positions);
			
			for(int step = curveCount - 1; step > 0; step--) 
			{
				for(int i = 0; i < step; i++) 
				{
					// Each pass blends neighbouring points at t and leaves one fewer point. After
					// curveCount − 1 passes, index 0 holds the point on the curve.
					lerpLocations[i] =(1 - t) * lerpLocations[i] +t * lerpLocations[i + 1];
				}
			}
			curvedPoints.Add(lerpLocations[0]);
		}
	}
}
