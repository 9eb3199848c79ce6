/*
 * Turns the first touch, or the held left mouse button when there is no touch, into a per-frame
 * button state by hit-testing its world position against the object's BoxCollider2D. GetTouch runs
 * every Update and moves buttonState one step at a time, so PRESSED, ENTERED and RELEASED each
 * last a single frame before settling into OVER or UP. Other scripts poll the query methods to
 * catch those one-frame events. Start caches the collider and renderer that GetTouch and SetSprite
 * use.
 */
using UnityEngine;

[System.Serializable]

public class Behaviour_Button : MonoBehaviour {

    private Object[] sprites;
	private SpriteRenderer spriteRenderer;

    private ButtonState buttonState = ButtonState.UP;

    private BoxCollider2D hitBox;
    Vector3 worldPoint;

    private Camera mCamera;

    // Use this for initialization
    public void Start() {
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        hitBox = (BoxCollider2D)GetComponent(typeof(BoxCollider2D));
    }

    // Update is called once per frame
    public void Update() {
        GetTouch();
    }

	/// <summary>
	/// Off the hitbox the state is EXITED on the first frame and OUTSIDE after that. A press that
	/// started on the button and ends elsewhere still passes through RELEASED, because OUTSIDE is
	/// not counted as up.
	/// </summary>
	public void GetTouch(){
		if (Input.touchCount > 0) {
			worldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Debug.DrawLine(Vector3.zero, worldPoint);
			if (hitBox.OverlapPoint(new Vector2(worldPoint.x, worldPoint.y))) {
				if (ButtonUp()) {
					buttonState = ButtonState.PRESSED;
				} else if (ButtonOutside()) {
					buttonState = ButtonState.ENTERED;
				} else {
					buttonState = ButtonState.OVER;
				}
			} else if (buttonState == ButtonState.EXITED) {
				buttonState = ButtonState.OUTSIDE;
			} else {
				buttonState = ButtonState.EXITED;
			}
		} else if (Input.GetMouseButton(0)){
			worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Debug.DrawLine(Vector3.zero, worldPoint);
			if (hitBox.OverlapPoint(new Vector2(worldPoint.x, worldPoint.y))) {
				if (ButtonUp()) {
					buttonState = ButtonState.PRESSED;
				} else if (ButtonOutside()) {
					buttonState = ButtonState.ENTERED;
				} else {
					buttonState = ButtonState.OVER;
				}
			} else if (buttonState == ButtonState.EXITED) {
				buttonState = ButtonState.OUTSIDE;
			} else {
				buttonState = ButtonState.EXITED;
			}
		} else {
			// Example: a held press gives PRESSED, then OVER. On release the state is RELEASED for
			// one frame, then UP.
			if (!ButtonUp()) {
				buttonState = ButtonState.RELEASED;
			} else {
				buttonState = ButtonState.UP;
			}
		}
	}

	public TouchPhase Touched(){
		if (Input.touchCount == 0) {
			return TouchPhase.Began;
		}
		return TouchPhase.Ended;
	}

	public bool ButtonUp(){
		return buttonState == ButtonState.UP || buttonState == ButtonState.RELEASED;
	}
	public bool ButtonOutside(){
		return buttonState == ButtonState.OUTSIDE || buttonState == ButtonState.EXITED;
	}
	public bool ButtonPressed(){
		return buttonState == ButtonState.PRESSED;
	}
	public bool ButtonReleased(){
		return buttonState == ButtonState.RELEASED;
	}
	public bool ButtonEntered(){
		return buttonState == ButtonState.ENTERED || buttonState == ButtonState.PRESSED;
	}

	public void SetSprite(int index){
		if (sprites.Length > index){
			spriteRenderer.sprite = sprites[index] as Sprite;
		}
	}
}
