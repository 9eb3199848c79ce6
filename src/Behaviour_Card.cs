/*
 * Shows a playing card's sprite each frame from its suit and face, or a fixed sprite when it is
 * turned away. It also forwards the sibling Behaviour_Button's one-frame events to the hand's
 * selection calls. Start loads the "cards" sprites and caches the starting scale that PopIn and
 * PopOut tween between. The lookup tables turn the numeric suit and face into names and short
 * codes.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]

public class Behaviour_Card : MonoBehaviour {
    public Movement_Curve fallCurve;
    public Movement_Curve throwCurve;

	public AnimationCurve popCurve;

	public AudioClip popSound;
	public AudioClip flipSound;

	public int suit;
	public int face;
	private int display = -1;

	private SpriteRenderer spriteRenderer;
    private Object[] sprites;
    private Behaviour_Button button;

    public Behaviour_Tween tween;
	private bool special = false;

	public bool flipped;

	public float default_scale;

	private Hash suitChars = new Hash() {
		{0, "S"},
		{1, "C"},
		{2, "D"},
		{3, "H"},
		{4, "*"}
	};
	private Hash suitStrings = new Hash() {
		{0, "Spades"},
		{1, "Clubs"},
		{2, "Diamonds"},
		{3, "Hearts"}
	};
	private Hash faceChars = new Hash() {
		{0, "A"},
		{1, "2"},
		{2, "3"},
		{3, "4"},
		{4, "5"},
		{5, "6"},
		{6, "7"},
		{7, "8"},
		{8, "9"},
		{9, "0"},
		{10, "J"},
		{11, "Q"},
		{12, "K"}
	};
	private Hash specialStrings = new Hash() {
		{0, "None"},
		{1, "None"},
		{2, "None"},
		{3, "None"},
		{4, "None"},
		{5, "None"},
		{6, "None"},
		{7, "None"},
		{8, "None"},
		{9, "Tile"},
		{10, "Joker"},
		{11, "Selection"},
		{12, "Flipped"}
	};
	private Hash faceStrings = new Hash() {
		{0, "Ace"},
		{1, "Two"},
		{2, "Three"},
		{3, "Four"},
		{4, "Five"},
		{5, "Six"},
		{6, "Seven"},
		{7, "Eight"},
		{8, "Nine"},
		{9, "Ten"},
		{10, "Jack"},
		{11, "Queen"},
		{12, "King"}
	};
	
	public void Start() {
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		button = (Behaviour_Button)GetComponent(typeof(Behaviour_Button));
        tween = (Behaviour_Tween)GetComponent(typeof(Behaviour_Tween));

        sprites = Resources.LoadAll("cards");
		default_scale = transform.localScale.x;
	}
	
	public void Update() {
		// A yaw strictly between 90 and 270 degrees counts as turned away, so cards spawned at a
		// yaw of 180 start on the fixed sprite.
		if (transform.rotation.eulerAngles.y > 90 && transform.rotation.eulerAngles.y < 270 ) {
			display = 57;
		} else {
			display = -1;
		}

        if (display < 0) {
            // Sprites run 13 per suit after index 0. Suit 2, face 0 picks index 27, and the joker
            // (suit 4, face 10) picks 63.
            spriteRenderer.sprite = sprites[suit * 13 + face + 1] as Sprite;
        }
        else {
            spriteRenderer.sprite = sprites[display] as Sprite;
        }

        if (button.ButtonPressed()) {
			PokerKingdoms.instance.handScript.StartSelection();
		}
		// ButtonEntered is also true on the PRESSED frame, so a press first starts the selection
		// and then adds this card to it.
		if (button.ButtonEntered()) {
			PokerKingdoms.instance.handScript.AddCard(this.gameObject);
		}
		if (button.ButtonReleased()) {
			PokerKingdoms.instance.handScript.EndSelection();
		}
	}
	
	public void PopIn(){
		// Shrinks to three quarters of the starting scale over half a second; PopOut tweens back
		// to default_scale.
		tween.ScaleTo(default_scale * 0.75f, 0.5f, popCurve);
		if (PokerKingdoms.instance.PlaySound()){
			AudioSource.PlayClipAtPoint(popSound, transform.position);
		}
	}
	public void OnMove(){
		if (PokerKingdoms.instance.PlaySound()){
			AudioSource.PlayClipAtPoint(flipSound, transform.position);
		}
	}
	public void PopOut(){
		tween.ScaleTo(default_scale, 0.5f, popCurve);
	}
	
	public int GetFace(){
		return face;
	}
	public int GetScore(){
		// An ace scores 14, above a king's 13. Every other face scores face+1.
		if (face == 0){
			return 14;
		}
		return face+1;
	}
	
	public string GetString(){
		return faceStrings[face] + " of " + suitStrings[suit];
	}
	public string GetChars(){
		// For example, the ten of hearts when flipped gives "H0f".
		return (suitChars[suit] as string) + (faceChars[face] as string) + ((flipped) ? "f" : "u");
	}
	public bool IsSpecial(){
		return special;
	}
	public bool IsJoker(){
		return suit == 4 && face == 10;
	}
	public int GetSuit(){
		return suit;
	}

	public void SetFace(int nFace){
		face = nFace;
	}
	public void SetSuit(int nSuit){
		suit = nSuit;
	}
	public void SetSpecial(){
		special = true;
	}
}
