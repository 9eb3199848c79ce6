/*
 * Plays hands on an Easy table, chosen by dragging across neighbours or set to chosen faces by
 * MakeHand, and checks how each is named, tallied, paid and ordered, how the ante grows, and which
 * hands unlock achievements or deal a joker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HandTests
{
	[Fact]
	public void SelectingAHandByDraggingAcrossNeighbours()
	{
		Game.Start();
		Game.Play("Easy");
		Behaviour_Card first = Game.Card(0, 0), second = Game.Card(1, 0), third = Game.Card(2, 1), far = Game.Card(5, 5);

		Game.Drag(first, second, third, second, far);
		Game.Run("wait 20");

		// Only the first two end up selected, at three-quarter scale; third and far stay at full
		// size.
		Assert.Equal(new[] { 0.75f, 0.75f, 1, 1 }, new[] { first, second, third, far }.Select(card => card.transform.localScale.x));

		Game.Run("up");
		Game.Run("wait 20");

		// Letting go with two cards plays nothing: no ante is taken, the hand count stays 30 and
		// the hand goes back to waiting.
		Assert.All(new[] { first, second }, card => Assert.Equal(1, card.transform.localScale.x));
		Assert.Equal(1000, PokerKingdoms.instance.playerScript.credits);
		Assert.Equal(30, PokerKingdoms.instance.tableScript.handsRemaining);
		Assert.True(PokerKingdoms.instance.handScript.Waiting());
	}

	[Fact]
	public void ScoringAFiveCardHand()
	{
		Game.Start();
		Game.Play("Easy");

		Game.MakeHand("S2 C2 D5 H9 SK", false);

		// Making the hand takes the $50 ante at once (1000 − 50) and one hand of the 30.
		Assert.Equal(950, PokerKingdoms.instance.playerScript.credits);
		Assert.Equal(29, PokerKingdoms.instance.tableScript.handsRemaining);
		Assert.Equal(1, PokerKingdoms.instance.tableScript.handTally[hands.PAIR]);
		Assert.Equal("hands_2", PokerKingdoms.instance.hand.GetComponent<SpriteRenderer>().sprite.name);

		Game.Run("wait 200");

		// (2 + 2 + 5 + 9 + 13) x 1 face-down x 2 for a pair
		Assert.Equal(950 + 62, PokerKingdoms.instance.playerScript.credits);
		Assert.Contains("Analytics: event FreePlayHand Created PAIR 62", Game.Lines());
		// One Removing Cards line per card of the hand, and the five gaps are dealt again.
		Assert.Equal(5, Game.Lines().Count(line => line == "Removing Cards"));
		Assert.Equal(36, Game.OnTable().Count(card => card.tween.AtMoveTarget()));
		Assert.True(PokerKingdoms.instance.handScript.Waiting());
	}

	[Fact]
	public void FaceDownCardsAreTurnedUpOneByOneRaisingTheMultiplier()
	{
		Game.Start();
		Game.Play("Easy");
		Game.MakeHand("S2 C4 D6 H8 SJ", true);

		List<string> shown = new List<string>();
		for (int frame = 0; frame < 200; frame++)
		{
			Game.Run("wait 1");
			foreach (Sprite sprite in PlayerLoop.objects.Where(multiplier => multiplier.name == "multiplier(Clone)").Select(multiplier => multiplier.GetComponent<SpriteRenderer>().sprite))
				if (sprite && !shown.Contains(sprite.name))
					shown.Add(sprite.name);
		}

		// x2 to x6 shown in turn; five face-down cards score x10
		Assert.Equal(new[] { "multipliers_0", "multipliers_1", "multipliers_2", "multipliers_3", "multipliers_4" }, shown);
		// The jack counts 11, so 31 × 10 = 310 is added to the 950 left after the ante.
		Assert.Equal(950 + (2 + 4 + 6 + 8 + 11) * 10, PokerKingdoms.instance.playerScript.credits);
	}

	[Fact]
	public void AnteRisesAsHandsRunOut()
	{
		Game.Start();
		Game.Play("Easy");
		// The ante follows the hands remaining: $50 at 30, $100 at 25 and 24, $1000 at 5.
		Assert.Equal("$50", Game.Text("AnteText"));

		PokerKingdoms.instance.tableScript.handsRemaining = 25;
		Game.Run("wait 2");
		Assert.Equal("$100", Game.Text("AnteText"));

		PokerKingdoms.instance.tableScript.handsRemaining = 24;
		Game.Run("wait 2");
		Assert.Equal("$100", Game.Text("AnteText"));

		PokerKingdoms.instance.tableScript.handsRemaining = 5;
		Game.Run("wait 2");
		Assert.Equal("$1000", Game.Text("AnteText"));
	}

	/// <summary>
	/// Aces and eights face up unlock DEAD_MAN without a joker; a face-down royal flush unlocks
	/// BLIND_LUCK; a face-down pair or a face-up royal flush deals a special joker but no
	/// achievement.
	/// </summary>
	[Theory]
	[InlineData("S8 C8 SA CA H3", false, "DEAD_MAN", false)]
	[InlineData("S0 SJ SQ SK SA", true, "BLIND_LUCK", true)]
	[InlineData("S2 C2 D5 H9 SK", true, "", true)]
	[InlineData("S0 SJ SQ SK SA", false, "", true)]
	public void SpecialHandsUnlockTheirAchievementAndDealAJoker(string cards, bool faceDown, string achievement, bool joker)
	{
		Game.Start();
		Game.Play("Easy");

		Game.MakeHand(cards, faceDown);
		Game.Run("wait 300");

		Assert.Equal(achievement == "DEAD_MAN", Game.Lines().Contains("DEAD_MAN"));
		Assert.Equal(achievement == "BLIND_LUCK", Game.Lines().Contains("BLIND_LUCK"));
		Assert.Equal(joker, Game.OnTable().Any(card => card.IsJoker() && card.IsSpecial()));
	}

	// The special deck holds 25 jokers; one used in a hand is destroyed, and the next is still dealt.
	[Fact]
	public void JokersAreStillDealtAfterTheSpecialDeckGoesRound()
	{
		Game.Start();
		Game.Play("Easy");

		for (int hand = 0; hand < 26; hand++)
		{
			// Resetting hands each time keeps the game from ending, and dealSpecial is set before
			// each of the 26 hands, one more than the special deck's 25 jokers.
			PokerKingdoms.instance.tableScript.handsRemaining = 30;
			PokerKingdoms.instance.dealerScript.dealSpecial = true;
			Game.MakeHand("S7 C9 D4 HJ S2", false);
			Game.Run("wait 200");
		}

		Assert.Equal(36, Game.OnTable().Count(card => card.tween.AtMoveTarget()));
		Assert.True(Game.Card(0, 0).IsSpecial());
	}

	/// <summary>
	/// A joker fills in for the missing card (four sevens and a joker make five of a kind), and an
	/// ace counts low in A-2-3-4-5 and high in 10-J-Q-K-A.
	/// </summary>
	[Theory]
	[InlineData("S0 SJ SQ SK SA", hands.ROYAL_FLUSH)]
	[InlineData("H5 H6 H7 H8 H9", hands.STRAIGHT_FLUSH)]
	[InlineData("S7 C7 D7 H7 *J", hands.FIVE_OF_KIND)]
	[InlineData("S7 C7 D7 H7 S2", hands.FOUR_OF_KIND)]
	[InlineData("S7 C7 D7 *J S2", hands.FOUR_OF_KIND)]
	[InlineData("S7 C7 D7 H2 S2", hands.FULL_HOUSE)]
	[InlineData("S7 C7 *J H2 S2", hands.FULL_HOUSE)]
	[InlineData("D2 D5 D9 DJ DK", hands.FLUSH)]
	[InlineData("SA C2 D3 H4 S5", hands.STRAIGHT)]
	[InlineData("S0 CJ DQ HK SA", hands.STRAIGHT)]
	[InlineData("S7 C7 D7 H2 S4", hands.THREE_OF_KIND)]
	[InlineData("S7 C7 *J H9 S2", hands.THREE_OF_KIND)]
	[InlineData("S7 C7 D4 H4 S2", hands.TWO_PAIR)]
	[InlineData("S7 C7 D4 H9 S2", hands.PAIR)]
	[InlineData("S7 C9 D4 HJ S2", hands.HIGH_CARD)]
	public void HandIsNamedTalliedAndItsAchievementUnlocked(string cards, hands hand)
	{
		Game.Start();
		Game.Play("Easy");

		Game.MakeHand(cards, false);

		Assert.Equal(1, PokerKingdoms.instance.tableScript.handTally[hand]);
		// Every hand but HIGH_CARD prints its own name.
		Assert.Equal(hand != hands.HIGH_CARD, Game.Lines().Contains(hand.ToString()));
	}

	[Fact]
	public void HandIsOrderedByScoreThenSuit()
	{
		Game.Start();
		Game.Play("Easy");

		Game.MakeHand("HK SA D2 SK C5", false);

		// The hand is printed low to high by face, the two kings spade before heart and the ace
		// last.
		Assert.Contains("D2uC5uSKuHKuSAu", Game.Lines());
	}
}
