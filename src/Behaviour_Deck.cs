/*
 * Builds the playing cards and a pool of spare cards under this object at startup. Each of the
 * suits*faces cards (52 by default) is stored at index suit*faces+face. Each one is turned to a
 * yaw of 180 so Behaviour_Card shows its fixed sprite, then handed to the dealer. 25 spare cards
 * with no rotation supply GetCard.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class Behaviour_Deck : MonoBehaviour {
	
	public int suits = 4;
	public int faces = 13;
	
	private GameObject[] deck;
	private List<GameObject> specialDeck;
	public GameObject cardPrefab;
	
	// Use this for initialization
	public void Start () {
        deck = new GameObject[suits * faces];
		specialDeck = new List<GameObject>();

		GameObject newCard;

		for (int i = 0; i < suits; i++) {
            for (int j = 0; j < faces; j++){
					
                deck[i * faces + j] = (GameObject)Instantiate(cardPrefab, transform.position, Quaternion.Euler(0, 180, 0));
                deck[i * faces + j].transform.localScale = PokerKingdoms.instance.table.transform.localScale;
                deck[i * faces + j].transform.parent = transform;
                ((Behaviour_Card)deck[i * faces + j].GetComponent(typeof(Behaviour_Card))).SetSuit(i);
                ((Behaviour_Card)deck[i * faces + j].GetComponent(typeof(Behaviour_Card))).SetFace(j);
				
				PokerKingdoms.instance.dealerScript.AddCard(deck[i * faces + j]);
			}
		}
		
		for (int i = 0; i < 25; i++) {
			
            newCard = (GameObject)Instantiate(cardPrefab, transform.position, Quaternion.identity);
			newCard.transform.localScale = PokerKingdoms.instance.table.transform.localScale;
			newCard.transform.parent = transform;
			
			specialDeck.Add(newCard);
        }
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public GameObject GetCard(int suit, int face){
		// The pool stays at 25. The front card is taken and a clone of it is appended before its
		// suit, face and special flag are set, so those settings stay on the taken card only.
		GameObject bought = specialDeck[0];
		specialDeck.RemoveAt(0);
		// the bought card is used up (a hand destroys it): a new one takes its place
		specialDeck.Add((GameObject)Instantiate(bought, transform.position, Quaternion.identity));
		specialDeck[specialDeck.Count - 1].transform.parent = transform;
		((Behaviour_Card)bought.GetComponent(typeof(Behaviour_Card))).SetSuit(suit);
		((Behaviour_Card)bought.GetComponent(typeof(Behaviour_Card))).SetFace(face);
		((Behaviour_Card)bought.GetComponent(typeof(Behaviour_Card))).SetSpecial();
		
		return bought;
	}
}
