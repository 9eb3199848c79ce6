using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins keep static state (scene, time, input, PlayerPrefs): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example program as a player does: a fresh start, its typed commands, what it prints.
static class Game
{
	/// <summary>
	/// Replaced on every Restart. Tests clear its builder so that Lines sees only what follows.
	/// </summary>
	public static StringWriter Output;
	static string prefsFile;

	public static void Start()
	{
		// One prefs file per Start: Restart reuses it, so saved PlayerPrefs carry over within a
		// test.
		prefsFile = Path.GetTempFileName();
		Restart();
	}

	// The program's next start, with the PlayerPrefs it saved on quit.
	public static void Restart()
	{
		Output = new StringWriter();
		// The stubs print through Console, so all of their output lands in Output.
		Console.SetOut(Output);
		Program.Scene(prefsFile);
	}

	public static void Run(string command)
	{
		Program.Command(command);
	}

	public static string[] Lines()
	{
		// Text ending in a newline gives an empty last element.
		return Output.ToString().Split(Environment.NewLine);
	}

	public static string ScreenPoint(Component shown)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(shown.transform.position);
		// Rounded to whole pixels, so a tap lands within half a pixel of the object.
		return Math.Round(point.x) + " " + Math.Round(point.y);
	}

	public static void Tap(string name)
	{
		Run("tap " + ScreenPoint(GameObject.Find(name).transform));
	}

	// From the menu, a game at this level, its table dealt.
	public static void Play(string level)
	{
		Tap(level);
		// Long enough for all 36 cards to reach their places, as StartTests checks.
		Run("wait 150");
	}

	public static Behaviour_Card[] OnTable()
	{
		return PokerKingdoms.instance.deck.transform.Cast<Transform>()
			.Where(card => PokerKingdoms.instance.tableScript.GetCardPosition(card.gameObject) != null)
			.Select(card => card.GetComponent<Behaviour_Card>()).ToArray();
	}

	public static Behaviour_Card Card(int x, int y)
	{
		// Single throws unless exactly one card holds that position.
		return OnTable().Single(card => PokerKingdoms.instance.tableScript.GetCardPosition(card.gameObject).SequenceEqual(new[] { x, y }));
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	public static void Drag(params Behaviour_Card[] cards)
	{
		// Presses on the first card and moves over the rest without releasing; the caller sends
		// "up".
		Run("down " + ScreenPoint(cards[0]));
		foreach (Behaviour_Card card in cards.Skip(1))
			Run("move " + ScreenPoint(card));
	}

	// Gives the top row's cards these faces ("S8" the eight of spades, "D0" the ten of diamonds, "*J" the
	// joker), face down or up, and makes them a hand by dragging across them.
	public static void MakeHand(string cards, bool faceDown)
	{
		string[] names = cards.Split(' ');
		// Needs at least as many cards in row 0 as names given.
		Behaviour_Card[] row = Enumerable.Range(0, names.Length).Select(x => Card(x, 0)).ToArray();
		for (int x = 0; x < names.Length; x++)
		{
			// A letter not found in these strings gives index -1.
			row[x].SetSuit("SCDH*".IndexOf(names[x][0]));
			row[x].SetFace("A234567890JQK".IndexOf(names[x][1]));
			row[x].flipped = faceDown;
		}
		Drag(row);
		Run("up");
	}
}
