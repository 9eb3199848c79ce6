/*
 * Drives a free-play game to its end by forcing the hands remaining and the player's credits, then
 * checks the stats screen that follows and where its buttons lead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameEndTests
{
	/// <summary>
	/// Zero hands with credits left is a win that reports 1000 and keeps it as the Hard high score;
	/// credits below zero lose even with 30 hands left, and still lose when hands are zero too.
	/// </summary>
	[Theory]
	[InlineData(0, 1000, "You scored: 1000", true)]
	[InlineData(30, -1, "You ran out of credits", false)]
	[InlineData(0, -1, "You ran out of credits", false)]
	public void GameEndsWhenNoHandsRemainOrCreditsRunOut(int handsRemaining, int credits, string message, bool won)
	{
		Game.Start();
		Game.Tap("Sign In");
		Game.Play("Hard");
		// Clearing the output keeps the sign-in and deal lines out of the checks below.
		Game.Output.GetStringBuilder().Clear();

		PokerKingdoms.instance.tableScript.handsRemaining = handsRemaining;
		PokerKingdoms.instance.playerScript.credits = credits;
		Game.Run("wait 2");

		Assert.Single(GameObject.FindGameObjectsWithTag("Stats"));
		Assert.Equal(message, Game.Text("Stats Screen(Clone)/Score Text"));
		Assert.Equal(won, GameObject.Find("Stats Screen(Clone)/victory").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(!won, GameObject.Find("Stats Screen(Clone)/defeat").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(won, Game.Lines().Contains("Score Reported"));
		Assert.Equal(won ? 1000 : 0, PokerKingdoms.instance.playerScript.GetScore(level_hash.FREEPLAY_HARD));
	}

	[Fact]
	public void PlayAgainFromTheStatsScreen()
	{
		Game.Start();
		Game.Play("Easy");
		PokerKingdoms.instance.playerScript.credits = -1;
		PokerKingdoms.instance.tableScript.handsRemaining = 12;
		Game.Run("wait 2");

		// Play Again clears the table and resets credits and hands at once; the new deal needs the
		// later wait.
		Game.Tap("Stats Screen(Clone)/Play Again");

		Assert.Null(GameObject.Find("Stats Screen(Clone)"));
		Assert.Empty(Game.OnTable());
		Assert.Equal(1000, PokerKingdoms.instance.playerScript.credits);
		Assert.Equal(30, PokerKingdoms.instance.tableScript.handsRemaining);
		Game.Run("wait 150");
		Assert.Equal(36, Game.OnTable().Count(card => card.tween.AtMoveTarget()));
	}

	[Theory]
	[InlineData("Menu")]
	[InlineData("back")]
	public void BackToTheMainMenu(string way)
	{
		Game.Start();
		Game.Play("Easy");
		PokerKingdoms.instance.tableScript.handsRemaining = 0;
		Game.Run("wait 2");

		if (way == "Menu")
			Game.Tap("Menu");
		else
			Game.Run("back");
		Game.Run("wait 40");

		Assert.Equal(GameObject.Find("Camera Target Menu").transform.position, Camera.main.transform.position);
		Assert.Equal(6, Camera.main.orthographicSize);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Stats"));
		Assert.Null(GameObject.Find("Ad Banner(Clone)"));
	}
}
