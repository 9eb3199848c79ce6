/*
 * Checks that PostScore keeps only each level's best score: 800 after 1200 leaves 1200, Hard keeps
 * its own 500, and a level or board never posted gives 0.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void FinishedGameScoreIsKeptPerSkillLevelAsHighScore()
	{
		Game.Start();
		Behaviour_Player player = PokerKingdoms.instance.playerScript;

		player.PostScore(1200, level_hash.FREEPLAY_EASY);
		player.PostScore(800, level_hash.FREEPLAY_EASY);
		player.PostScore(500, level_hash.FREEPLAY_HARD);

		Assert.Equal(1200, player.GetScore(level_hash.FREEPLAY_EASY));
		Assert.Equal(0, player.GetScore(level_hash.FREEPLAY_MEDIUM));
		Assert.Equal(500, player.GetScore(level_hash.FREEPLAY_HARD));
		Assert.Equal(0, player.GetScore("no such leaderboard"));
	}
}
