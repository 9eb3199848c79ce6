/*
 * Drives a result panel: it finds the Player on Start, copies message into the "Score Text" child
 * every frame, and SetStatus shows the victory or defeat sprite.
 */
using UnityEngine;

public class Behaviour_Stats : MonoBehaviour{
	private bool win;
	public string message;
	private Behaviour_Player player;

	public void Start () {
		player = (Behaviour_Player)GameObject.Find ("Player").GetComponent (typeof(Behaviour_Player));
		win = true;
	}

	public void Update () {
		((TextMesh)transform.Find ("Score Text").GetComponent (typeof(TextMesh))).text = message;
	}

	public void SetStatus (bool nStatus) {
		win = nStatus;
		// Both sprites are set on each call, so one stays visible whatever the previous status
		// was.
		if (win) {
			((SpriteRenderer)transform.Find ("victory").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)transform.Find ("defeat").GetComponent(typeof(SpriteRenderer))).enabled = false;
		}
		else {
			((SpriteRenderer)transform.Find ("victory").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)transform.Find ("defeat").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
	}

	public void SetMessage (string nMessage) {
		// Nothing is drawn here; the next Update copies the text into the mesh.
		message = nMessage;
	}
}
