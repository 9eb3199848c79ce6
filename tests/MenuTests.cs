/*
 * Checks the main menu: sound toggles kept across a restart, sign-in swapping Sign In for the
 * achievement and leaderboard buttons, and the About screen with its link and Back.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A button counts as shown when its sprite is drawn.
	/// </summary>
	static bool Shown(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
	}

	[Fact]
	public void MusicAndSoundTogglesAreKeptForTheNextStart()
	{
		Game.Start();
		AudioSource music = GameObject.Find("Background Music").GetComponent<AudioSource>();
		Assert.False(music.mute);

		Game.Tap("Music");
		Game.Tap("Sound");
		Game.Play("Easy");

		Assert.True(music.mute);
		// With sound off no clip is played; a played clip would print a Playing line.
		Assert.DoesNotContain(Game.Lines(), line => line.StartsWith("Playing"));

		// Quit saves PlayerPrefs and Restart loads them from the same file, so both toggles carry
		// over.
		PlayerLoop.Quit();
		Game.Restart();

		Assert.True(GameObject.Find("Background Music").GetComponent<AudioSource>().mute);
		Assert.False(PokerKingdoms.instance.PlaySound());
	}

	[Fact]
	public void SigningInShowsAchievementsAndLeaderboards()
	{
		Game.Start();
		// The silent sign-in at the start fails, so only Sign In is offered.
		Assert.Contains("Authentication Failed", Game.Lines());
		Assert.True(Shown("Sign In"));
		Assert.False(Shown("Achievements") || Shown("Leaderboards"));

		Game.Tap("Sign In");
		Game.Run("wait 1");

		Assert.Contains("Authenticated", Game.Lines());
		Assert.False(Shown("Sign In"));
		Assert.True(Shown("Achievements") && Shown("Leaderboards"));

		Game.Tap("Achievements");
		Game.Tap("Leaderboards");

		Assert.Contains(Game.Lines(), line => line.StartsWith("Achievements:"));
		Assert.Contains(Game.Lines(), line => line.StartsWith("Leaderboards:"));
	}

	[Fact]
	public void SecondScreenAndBackAndTheLink()
	{
		Game.Start();

		Game.Tap("About");
		Game.Run("wait 40");
		Assert.Equal(GameObject.Find("Camera About").transform.position, Camera.main.transform.position);

		Game.Tap("Link");
		Assert.Contains("Opening http://www.pokerkingdoms.com", Game.Lines());

		// An empty target opens nothing; clearing the output first keeps the earlier Opening line
		// from counting.
		GameObject.Find("Link").GetComponent<Behaviour_URL>().URLTarget = "";
		Game.Output.GetStringBuilder().Clear();
		Game.Tap("Link");
		Assert.DoesNotContain(Game.Lines(), line => line.StartsWith("Opening"));

		Game.Tap("Back");
		Game.Run("wait 40");
		Assert.Equal(GameObject.Find("Camera Target Menu").transform.position, Camera.main.transform.position);
	}
}
