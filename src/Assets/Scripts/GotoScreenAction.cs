/*
 * When this object's button reports a press, the main camera tweens over a duration of 1 to the
 * destination camera's position and x scale, following the main camera script's selectCurve.
 */
using UnityEngine;

public class GotoScreenAction : MonoBehaviour {
	public Camera destinationCamera;
	private Behaviour_Button button;

	// Use this for initialization
	public void Start () {
		button = (Behaviour_Button)GetComponent (typeof(Behaviour_Button));
	}
	
	// Update is called once per frame
	public void Update () {
		// Checked every frame, so the tweens restart on any frame the button reports a press.
		if (button.ButtonPressed ()) {
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent (typeof(Behaviour_Tween))).MoveTo (destinationCamera.transform.position, 1, PokerKingdoms.instance.mainCameraScript.selectCurve);
			((Behaviour_Tween)PokerKingdoms.instance.mainCamera.GetComponent (typeof(Behaviour_Tween))).ScaleTo (destinationCamera.transform.localScale.x, 1, PokerKingdoms.instance.mainCameraScript.selectCurve.x);
		}
	}
}
