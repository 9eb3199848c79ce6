using UnityEngine;

public class Behaviour_URL : MonoBehaviour {
	private Behaviour_Button button;
	public string URLTarget;

	// Use this for initialization
	public void Start () {
		button = (Behaviour_Button)GetComponent (typeof(Behaviour_Button));
	}
	
	// Update is called once per frame
	public void Update () {
		if (button.ButtonPressed() && !string.IsNullOrEmpty(URLTarget))
			Application.OpenURL (URLTarget);
	}
}
