/*
 * Reads the last printed Achievements or Leaderboards line to check what the signed-in player has
 * earned.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	static string Shown(string list)
	{
		return Game.Lines().Last(line => line.StartsWith(list + ":"));
	}

	[Theory]
	[InlineData("")]
	[InlineData("S7 C7 D4 H9 S2")]
	public void GameEndUnlocksNoPairAndNoFlush(string pair)
	{
		Game.Start();
		Game.Tap("Sign In");
		Game.Play("Easy");

		// With one hand left the pair ends the game; ending with none played gives
		// ACHIEVEMENT_ID_10 as well as ID_12, while a pair gives only ID_12.
		PokerKingdoms.instance.tableScript.handsRemaining = pair == "" ? 0 : 1;
		if (pair != "")
			Game.MakeHand(pair, false);
		Game.Run("wait 200");
		Game.Tap("Menu");
		Game.Run("wait 40");
		Game.Tap("Achievements");

		Assert.Equal(pair == "", Shown("Achievements").Contains("ACHIEVEMENT_ID_10 100%"));
		Assert.Contains("ACHIEVEMENT_ID_12 100%", Shown("Achievements"));
	}

	[Fact]
	public void FourOfAKindUnlocksItsOwnAchievement()
	{
		Game.Start();
		Game.Tap("Sign In");
		Game.Play("Easy");

		Game.MakeHand("S7 C7 D7 H7 S2", false);
		Game.Tap("Menu");
		Game.Run("wait 40");
		Game.Tap("Achievements");

		// Only ACHIEVEMENT_ID_14 is recorded, though the game is left unfinished.
		Assert.Equal("Achievements: ACHIEVEMENT_ID_14 100%", Shown("Achievements"));
	}

	[Fact]
	public void SigningInAfterAWonGamePostsItsScore()
	{
		Game.Start();
		Game.Play("Medium");
		PokerKingdoms.instance.tableScript.handsRemaining = 0;
		Game.Run("wait 2");
		Game.Tap("Menu");
		Game.Run("wait 40");

		// The platform records scores only when signed in, so the won 1000 reaches
		// LEADERBOARD_ID_MEDIUM only through this later sign-in.
		Game.Tap("Sign In");
		Game.Tap("Leaderboards");

		Assert.Contains("LEADERBOARD_ID_MEDIUM 1000", Shown("Leaderboards"));
	}
}
