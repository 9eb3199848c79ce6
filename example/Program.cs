// The start: does the Unity player's part for Poker Kingdoms. It builds the scene's objects in code (engine
// scene files are not written), runs frames, and takes the player's taps as typed commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads one command per line until standard input ends. A missing argument or a word that is
	/// not a number prints the command list, and the loop goes on instead of stopping.
	/// </summary>
	public static void Main()
	{
		// The scene has to exist before any command arrives, since every command runs frames on
		// PlayerLoop.objects and taps go through Camera.main. The prefs file sits beside the
		// executable, so values saved on quit are read back on the next run.
		Scene(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		for (string line; (line = Console.ReadLine()) != null; )
		{
			try
			{
				Command(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Command("help");
			}
		}
		// Writes PlayerPrefs back to the file that Scene loaded. It is reached only when input
		// ends.
		PlayerLoop.Quit();
	}

	// A fresh scene with the game's objects, run for its first frame.
	public static void Scene(string prefsFile)
	{
		// This must come first. It empties PlayerLoop.objects and moves the scene counter on, so
		// any object made before it tests false. Each GameObject constructor below adds itself to
		// the fresh list.
		PlayerLoop.LoadScene(prefsFile);
		// This is set before any component is added, because AddComponent sends Awake at once.
		Application.platform = RuntimePlatform.Android;

		// It starts where the menu target stands, so the first frame shows the menu. The tag is
		// what Camera.main searches for, and Look and the mouse test both depend on it.
		GameObject camera = Make("Main Camera", 0, 20, 6);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Behaviour_Camera>().selectCurve = Curve(camera);
		camera.AddComponent<Behaviour_Tween>();
		// These are destinations for the About and Back buttons. Camera Target Game gets no
		// Camera, only a position.
		Camera menu = Make("Camera Target Menu", 0, 20, 6).AddComponent<Camera>();
		Make("Camera Target Game", 0, -1, 6);
		Camera about = Make("Camera About", 20, 20, 6).AddComponent<Camera>();

		// The card is built as a template. AddComponent has already sent Awake to its components
		// before Prefab takes it out of the frame list, and Behaviour_Deck clones it.
		GameObject card = new GameObject("card");
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<BoxCollider2D>();
		card.AddComponent<Behaviour_Button>();
		card.AddComponent<Behaviour_Tween>();
		Behaviour_Card cardScript = card.AddComponent<Behaviour_Card>();
		// Both fields point at the one Movement_Curve component on the card.
		cardScript.fallCurve = cardScript.throwCurve = Curve(card);
		cardScript.popCurve = Linear();
		cardScript.popSound = Clip("pop");
		cardScript.flipSound = Clip("flip");
		PlayerLoop.Prefab(card);

		GameObject square = new GameObject("grid square");
		square.AddComponent<SpriteRenderer>();
		PlayerLoop.Prefab(square);

		GameObject stats = new GameObject("Stats Screen");
		stats.tag = "Stats";
		stats.AddComponent<Behaviour_Stats>();
		// Stats Screen sits at the origin with scale 1, so each child's local offset is also its
		// world offset. Prefab(stats) removes the children from the scene as well.
		GameObject score = Child(stats, "Score Text", 0, 1);
		score.AddComponent<TextMesh>();
		score.AddComponent<Renderer>();
		score.AddComponent<Behaviour_Text>();
		Child(stats, "victory", 0, 2.2f).AddComponent<SpriteRenderer>();
		Child(stats, "defeat", 0, 2.2f).AddComponent<SpriteRenderer>();
		GameObject again = Child(stats, "Play Again", 0, -1.5f);
		again.AddComponent<SpriteRenderer>();
		// With scale 1 the tap area is 3 by 1 world units. It is found by OverlapPoint when Play
		// Again is the topmost collider under the press.
		again.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		again.AddComponent<PlayAgainAction>();
		PlayerLoop.Prefab(stats);

		GameObject multiplier = new GameObject("multiplier");
		multiplier.AddComponent<SpriteRenderer>();
		multiplier.AddComponent<Behaviour_Tween>();
		multiplier.AddComponent<Behaviour_Multiplier>().dropCurve = Linear();
		PlayerLoop.Prefab(multiplier);

		// The ad service is not rebuilt: its banner is a plain object.
		GameObject ad = PlayerLoop.Prefab(new GameObject("Ad Banner"));

		Behaviour_Table table = Make("Table", -0.5f, -0.5f, 1).AddComponent<Behaviour_Table>();
		table.gridSquare = square;
		table.statsScreen = stats;
		Make("Deck", 0, 8, 1).AddComponent<Behaviour_Deck>().cardPrefab = card;
		GameObject dealer = Make("Dealer", 3, 4, 1);
		dealer.AddComponent<Behaviour_Dealer>();
		dealer.AddComponent<Animator>();
		dealer.AddComponent<SpriteRenderer>();
		Make("Player", 0, 0, 1).AddComponent<Behaviour_Player>();

		// startPosition must be read after Make has placed the hand at (0, -10). The hand moves
		// between there and targetPosition.
		GameObject hand = Make("Hand", 0, -10, 1);
		hand.AddComponent<Behaviour_Tween>();
		Behaviour_Hand handScript = hand.AddComponent<Behaviour_Hand>();
		handScript.showCurve = Curve(hand);
		handScript.multiplierPrefab = multiplier;
		handScript.multiplierSound = Clip("multiplier");
		handScript.startPosition = hand.transform.position;
		handScript.targetPosition = new Vector3(0, -4.6f, 0);
		hand.AddComponent<SpriteRenderer>();
		// The slots are spaced 1.1 apart and centred on the hand: i = 1 gives -2.2, i = 3 gives 0
		// and i = 5 gives 2.2.
		for (int i = 1; i <= 5; i++)
			Child(hand, "card_slot_" + i, (i - 3) * 1.1f, 0);

		Make("Selection", 0, 0, 1).AddComponent<LineRenderer>();
		GameObject chips = Make("Particle Chips", 0, -4.6f, 1);
		chips.AddComponent<ParticleSystem>();
		chips.AddComponent<Renderer>();
		chips.AddComponent<Behaviour_Chipsplosion>().chipsplosionSound = Clip("chipsplosion");
		Make("Social Features", 0, -6.5f, 1).AddComponent<SocialFeatures>().adPrefab = ad;
		Make("CreditsText", -2.6f, 4.6f, 1).AddComponent<TextMesh>();
		Make("AnteText", -1.2f, 4.6f, 1).AddComponent<TextMesh>();
		Make("HandsText", 0.2f, 4.6f, 1).AddComponent<TextMesh>();
		Make("HighScoreText", 1.6f, 4.6f, 1).AddComponent<TextMesh>();
		GameObject music = Make("Background Music", 0, 0, 1);
		music.AddComponent<AudioSource>();
		music.AddComponent<Music>();

		// The menu buttons sit around the menu camera at (0, 20). Each is 1.8 by 0.8 world units,
		// as Button sets.
		Button<LoadLevelAction>("Easy", 0, 23).skillLevel = level_hash.FREEPLAY_EASY;
		Button<LoadLevelAction>("Medium", 0, 22).skillLevel = level_hash.FREEPLAY_MEDIUM;
		Button<LoadLevelAction>("Hard", 0, 21).skillLevel = level_hash.FREEPLAY_HARD;
		Button<SignInAction>("Sign In", -2, 19);
		Button<ShowAchievementsAction>("Achievements", 0, 19);
		Button<ShowLeaderboardsAction>("Leaderboards", 2, 19);
		Button<ToggleMusicAction>("Music", -2, 17.5f);
		Button<ToggleSoundAction>("Sound", 0, 17.5f);
		// About is at x = 2 and Back at x = 20, so each button is seen only from the camera it
		// leaves.
		Button<GotoScreenAction>("About", 2, 17.5f).destinationCamera = about;
		Button<GotoScreenAction>("Back", 20, 17.5f).destinationCamera = menu;
		Button<Behaviour_URL>("Link", 20, 21).URLTarget = "http://www.pokerkingdoms.com";
		Button<MainMenuAction>("Menu", -2.8f, -6.3f);

		// On this frame, every enabled MonoBehaviour in the scene gets Start and then Update.
		PlayerLoop.RunFrame();
	}

	/// <summary>
	/// Empty entries are dropped, so extra spaces do no harm. An empty line matches no case and
	/// prints help.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "")
		{
		case "tap":
			// A tap takes two frames. The down frame picks the object under the mouse, because the
			// button went from free to held. The up frame sends OnMouseUp to that same object.
			Command("down " + words[1] + " " + words[2]);
			Command("up");
			break;
		case "down":
		case "move":
			// Coordinates are screen pixels from the bottom left of 480 by 800. With the Main
			// Camera at (0, 20) and orthographicSize 5, one pixel is 10 / 800 = 0.0125 units, so
			// "tap 240 640" lands at world (0, 23), on Easy. A move while already held picks no
			// new object.
			Input.mousePosition = new Vector3(int.Parse(words[1]), int.Parse(words[2]), 0);
			Input.mouseHeld = true;
			PlayerLoop.RunFrame();
			break;
		case "up":
			Input.mouseHeld = false;
			PlayerLoop.RunFrame();
			break;
		case "back":
			// Escape is held for exactly one frame and then released.
			Input.key = KeyCode.Escape;
			PlayerLoop.RunFrame();
			Input.key = KeyCode.None;
			break;
		case "wait":
			// A count of zero or less runs no frame.
			for (int frames = int.Parse(words[1]); frames > 0; frames--)
				PlayerLoop.RunFrame();
			break;
		case "look":
			Look();
			break;
		default:
			Console.WriteLine("commands: tap X Y, down X Y, move X Y, up, back, wait N, look");
			break;
		}
	}

	// Each object in the camera's view that shows something, at its screen point; then each AudioSource.
	static void Look()
	{
		// Prefabs are not in PlayerLoop.objects, so templates never show. A screen point on the
		// edge still counts. An object with a TextMesh is listed even without a renderer.
		foreach (GameObject shown in PlayerLoop.objects)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(shown.transform.position);
			Renderer renderer = shown.renderer;
			SpriteRenderer sprite = renderer as SpriteRenderer;
			TextMesh text = shown.GetComponent<TextMesh>();
			if (point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height && (text || (renderer && renderer.enabled)))
				Console.WriteLine(shown.name + " " + Math.Round(point.x) + " " + Math.Round(point.y) + (text ? " " + text.text : sprite && sprite.sprite ? " " + sprite.sprite.name : ""));
		}
		// This second pass ignores position, so off-screen sources are listed too.
		foreach (GameObject sounding in PlayerLoop.objects)
			if (sounding.GetComponent<AudioSource>())
				Console.WriteLine(sounding.name + " AudioSource " + (sounding.GetComponent<AudioSource>().mute ? "muted" : "playing"));
	}

	/// <summary>
	/// There is no parent, so the position is in world units. The scale is the same on all three
	/// axes.
	/// </summary>
	static GameObject Make(string name, float x, float y, float size)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		made.transform.localScale = new Vector3(size, size, size);
		return made;
	}

	/// <summary>
	/// Setting the parent first keeps the world position. Then localPosition replaces it, so x and
	/// y become offsets scaled by the parent's lossyScale.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	/// <summary>
	/// Behaviour_Button is added before T, so it gets Awake first and comes first in GetComponent
	/// searches.
	/// </summary>
	static T Button<T>(string name, float x, float y) where T : Component, new()
	{
		GameObject button = Make(name, x, y, 1);
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<BoxCollider2D>().size = new Vector2(1.8f, 0.8f);
		button.AddComponent<Behaviour_Button>();
		return button.AddComponent<T>();
	}

	/// <summary>
	/// Time and value are equal between 0 and 1: Evaluate(0.25) gives 0.25. Times past either end
	/// clamp to 0 or 1.
	/// </summary>
	static AnimationCurve Linear()
	{
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	}

	/// <summary>
	/// The component lives on the given object, so it is cloned along with a template. Its x and y
	/// share one AnimationCurve.
	/// </summary>
	static Movement_Curve Curve(GameObject on)
	{
		Movement_Curve curve = on.AddComponent<Movement_Curve>();
		curve.x = curve.y = Linear();
		return curve;
	}

	/// <summary>
	/// The clip carries only a name, which PlayClipAtPoint prints.
	/// </summary>
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
