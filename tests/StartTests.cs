/*
 * Checks a free-play game's start from the menu: camera, dealt table, texts, analytics, ad banner
 * and each level's share of face-down cards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FreePlayGameStartsFromTheMenu()
	{
		Game.Start();
		// The high score shown is read from PlayerPrefs under the level's leaderboard key.
		PlayerPrefs.SetInt("LEADERBOARD_ID_EASY", 1500);

		Game.Play("Easy");

		Assert.Equal(GameObject.Find("Camera Target Game").transform.position, Camera.main.transform.position);
		Assert.Equal(36, Game.OnTable().Count(card => card.tween.AtMoveTarget()));
		Assert.Equal("$1000", Game.Text("CreditsText"));
		Assert.Equal("30", Game.Text("HandsText"));
		Assert.Equal("$1500", Game.Text("HighScoreText"));
		Assert.Contains("Analytics: level FREEPLAY_EASY", Game.Lines());
		Assert.NotNull(GameObject.Find("Ad Banner(Clone)"));
	}

	/// <summary>
	/// Easy should turn 5 or 6 cards face down, Medium 10 or 11, Hard 15 or 16.
	/// </summary>
	[Theory]
	[InlineData("Easy", 1)]
	[InlineData("Medium", 2)]
	[InlineData("Hard", 3)]
	public void SkillLevelDealsItsShareOfFaceDownCards(string level, int inSeven)
	{
		Game.Start();

		Game.Play(level);

		// 36 cards: five rounds of the dealer's seven, and one more.
		Assert.InRange(Game.OnTable().Count(card => card.flipped), 5 * inSeven, 5 * inSeven + 1);
	}
}
