/*
 * Holds the shuffled cards that the deck registers through AddCard and deals them one at a time,
 * or deals one special card when dealSpecial is set. Whether a dealt card is flipped comes from a
 * seven-entry list of flags. Flags are drawn from the end and discarded, and Update reshuffles the
 * discard back in once the list is empty. So each cycle of seven deck deals flips as many cards as
 * FlipChance was given. Start sets that count to zero and shuffles, so AddCard must already have
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class Behaviour_Dealer : MonoBehaviour {
	
	private List<GameObject> held_cards;
	private GameObject deck, hand;
    private SpriteRenderer spriteRenderer;
    private Object[] sprites;

    private List<bool> flipDeck, flipDiscard;

	private Animator animator;
	int dealCardTrigger = Animator.StringToHash("DealCard");
	
	public bool dealSpecial;

	// Use this for initialization
	public void Start () {
		animator = (Animator)GetComponent(typeof(Animator));
        spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        sprites = Resources.LoadAll("dealer");

		deck = GameObject.Find("Deck");
        hand = GameObject.Find("Hand");
        
        FlipChance(0);
		
		Shuffle();
	}
	
	// Update is called once per frame
	public void Update () {
		if (flipDeck.Count == 0) {
			flipDeck = flipDiscard;
			flipDiscard = new List<bool>();
			
			ShuffleFlip();
		}
	}

	public void FlipChance(int chance) {
        flipDeck = new List<bool>();
		flipDiscard = new List<bool>();

        // FlipChance(2), for example, gives two true and five false entries. Any value of 7 or
        // more makes all seven true.
        for (int i = 0; i < 7; i++) {
            if (i < chance) {
                flipDeck.Add(true);
            }
            else {
                flipDeck.Add(false);
            }
        }
		
		ShuffleFlip();
    }

    public void AddCard(GameObject card){
		
		if (held_cards == null){
			held_cards = new List<GameObject>();
		}
		
		held_cards.Add(card);
	}
	
	public GameObject DealCard() {
		// While Dealing finds a card under Deck whose GetPositionTime is below 0.1, nothing is
		// dealt and null is returned.
		if (!Dealing()){
			animator.SetTrigger(dealCardTrigger);
	        spriteRenderer.sprite = sprites[1] as Sprite;
        
			GameObject card;
			if (dealSpecial){
				card = DealSpecial();
				((Behaviour_Tween)card.GetComponent(typeof(Behaviour_Tween))).MoveTo(transform.position, 0.1f, ((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).throwCurve);
				// Clearing the flag means one request deals one special card. Special cards use no
				// flip flag.
				dealSpecial = false;
			}else{
				card = DealDeck();
			}
			card.renderer.sortingLayerName = "Overlay Cards";
			((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).OnMove();
			
			return card;
		} else {
            return null;
        }
	}
	
	public GameObject DealDeck(){
		GameObject card = held_cards[held_cards.Count-1];
		held_cards.RemoveAt(held_cards.Count-1);
		
		((Behaviour_Card)card.GetComponent(typeof(Behaviour_Card))).flipped = flipDeck[flipDeck.Count-1];
        flipDiscard.Add(flipDeck[flipDeck.Count-1]);
        flipDeck.RemoveAt(flipDeck.Count-1);

        return card;
	}
	
	public GameObject DealSpecial() {
        return PokerKingdoms.instance.deckScript.GetCard(4, 10);
    }
	
	public bool Dealing(){
		foreach(Transform card in deck.transform){
            if (((Behaviour_Tween)card.GetComponent(typeof(Behaviour_Tween))).GetPositionTime() < 0.1f){
                return true;
            }
		}
		
		return false;
	}
	
	public void Shuffle(){
		List<GameObject> new_cards = new List<GameObject>();
		
		while(held_cards.Count > 0){
			// Unity's integer Random.Range excludes its upper bound, so each pass moves a
			// uniformly chosen remaining card into the new order.
			int rand = Random.Range(0, held_cards.Count);
			new_cards.Add(held_cards[rand]);
			held_cards.RemoveAt(rand);
		}
		
		held_cards = new_cards;
	}
	
	public void ShuffleFlip(){
		List<bool> new_flips = new List<bool>();
		
		while(flipDeck.Count > 0){
			int rand = Random.Range(0, flipDeck.Count);
			new_flips.Add(flipDeck[rand]);
			flipDeck.RemoveAt(rand);
		}
		
		flipDeck = new_flips;
	}
}
