/*
 * Animates a GameObject's position, uniform scale, sprite colour and Euler rotation as four
 * independent channels. Each XxxTo call records the current value as the start, plus a target,
 * duration, curve and start time, and marks that channel as not at target. Update then advances
 * every unfinished channel, mapping elapsed time to progress from 0 to 1 and easing it through the
 * curve. When progress reaches 1, the channel snaps to its target, copies the target into its
 * start and reports itself finished through the AtXxxTarget checks.
 */
using UnityEngine;

public class Behaviour_Tween : MonoBehaviour 
{
	private float move_start_x = 0;
	private float move_start_y = 0;
	public float move_target_x = 0;
	public float move_target_y = 0;
	private float move_duration = 0;
	private float move_start_time = 0;
	private Movement_Curve move_curve;
	/// <summary>
	/// Public so other scripts can read it; AtMoveTarget returns the same value.
	/// </summary>
	public bool move_at_target = false;

	private float scale_start = 0;
	private float scale_target = 0;
	private float scale_duration = 0;
	private float scale_start_time = 0;
	private AnimationCurve scale_curve;
	private bool scale_at_target = false;

	private Color color_start = new Color (0, 0, 0, 0);
	private Color color_target = new Color (0, 0, 0, 0);
	private float color_duration = 0;
	private float color_start_time = 0;
	private AnimationCurve color_curve;
	private bool color_at_target = false;

	private float rotate_start_x = 0;
	private float rotate_start_y = 0;
	private float rotate_start_z = 0;
	private float rotate_target_x = 0;
	private float rotate_target_y = 0;
	private float rotate_target_z = 0;
	private float rotate_duration = 0;
	private float rotate_start_time = 0;
	private AnimationCurve rotate_curve;
	private bool rotate_at_target = false;

	private SpriteRenderer spriteRenderer;

	public void Start () 
	{
		// Targets start at the current transform and all flags start true, so an object with no
		// tween call stays still.
		move_target_x = transform.position.x;
		move_target_y = transform.position.y;
		scale_target = transform.localScale.x;
		spriteRenderer = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
		if (spriteRenderer)
			color_target = spriteRenderer.color;
		rotate_target_x = transform.rotation.eulerAngles.x;
		rotate_target_y = transform.rotation.eulerAngles.y;
		rotate_target_z = transform.rotation.eulerAngles.z;
		
		move_at_target = true;
		scale_at_target = true;
		rotate_at_target = true;
		color_at_target = true;
	}

	public void Update () 
	{
		if (!rotate_at_target)
			TweenRotation ();
		if (!move_at_target)
			TweenPosition ();
		if (!scale_at_target)
			TweenScale ();
		// Colour is skipped when the object has no SpriteRenderer.
		if (!color_at_target && spriteRenderer)
			TweenColor ();
	}

	public float GetPositionTime() {
		float elapsed = (Time.fixedTime - move_start_time);
		// Clamped to 1. For example, duration 0.5 and 0.2 s elapsed give 0.4. A zero duration
		// gives 1 at once because elapsed >= 0, so the division is never reached.
		return (elapsed >= move_duration) ? 1 : elapsed / move_duration;
	}

	public void TweenPosition() {
		float progress = GetPositionTime ();
		if (progress < 1) { //tween X
			// X and Y are eased by separate curves, so a move can follow a path that is not a
			// straight line; Z is left unchanged.
			float x = Mathf.Lerp (move_start_x, move_target_x, move_curve.x.Evaluate (progress));
			float y = Mathf.Lerp (move_start_y, move_target_y, move_curve.y.Evaluate (progress));
			transform.position = new Vector3 (x, y, transform.position.z);
		} else {
			transform.position = new Vector3 (move_target_x, move_target_y, transform.position.z);

			// Copying the target into the start leaves the channel ready for the next MoveTo.
			move_start_x = move_target_x;
			move_start_y = move_target_y;	
			move_at_target = true;
		}
	}

	public float GetScaleTime() {
		float elapsed = (Time.fixedTime - scale_start_time);
		return (elapsed >= scale_duration) ? 1 : elapsed / scale_duration;
	}

	public void TweenScale() {
		float progress = GetScaleTime ();
		if (progress < 1) {
			float s = Mathf.Lerp (scale_start, scale_target, scale_curve.Evaluate (progress));
			transform.localScale = new Vector3 (s, s, s);
		} else {
			transform.localScale = new Vector3 ( scale_target, scale_target, scale_target);
			scale_start = scale_target;
			scale_at_target = true;
		}
	}

	public float GetColorTime() {
		float elapsed = (Time.fixedTime - color_start_time);
		return (elapsed >= color_duration) ? 1 : elapsed / color_duration;
	}

	public void TweenColor() {
		float progress = GetColorTime ();
		if (progress < 1) {
			// One curve value drives all four channels, so red, green, blue and alpha progress
			// together.
			float r = Mathf.Lerp (color_start.r, color_target.r, color_curve.Evaluate (progress));
			float g = Mathf.Lerp (color_start.g, color_target.g, color_curve.Evaluate (progress));
			float b = Mathf.Lerp (color_start.b, color_target.b, color_curve.Evaluate (progress));
			float a = Mathf.Lerp (color_start.a, color_target.a, color_curve.Evaluate (progress));
			spriteRenderer.color = new Color (r, g, b, a);
		}else {
			spriteRenderer.color = color_target;
			color_start = color_target;
			color_at_target = true;
		}
	}
	public float GetRotationTime() {
		float elapsed = (Time.fixedTime - rotate_start_time);
		return (elapsed >= rotate_duration) ? 1 : elapsed / rotate_duration;
	}

	public void TweenRotation() {
		float progress = GetRotationTime ();
		if (progress < 1) {
			// Each Euler angle is lerped numerically. For example, a Y turn from 0 to 180 passes
			// through 90 at a curve value of 0.5.
			transform.rotation = Quaternion.Euler (Mathf.Lerp (rotate_start_x, rotate_target_x, rotate_curve.Evaluate (progress)), Mathf.Lerp (rotate_start_y, rotate_target_y, rotate_curve.Evaluate (progress)), Mathf.Lerp (rotate_start_z, rotate_target_z, rotate_curve.Evaluate (progress)));
		}else {
			transform.rotation = Quaternion.Euler (rotate_target_x, rotate_target_y, rotate_target_z);
			rotate_start_x = rotate_target_x;
			rotate_start_y = rotate_target_y;
			rotate_start_z = rotate_target_z;
			rotate_at_target = true;
		}
	}

	/// <summary>
	/// Start time and target both use Time.fixedTime, so progress is measured on the same clock
	/// that GetPositionTime reads.
	/// </summary>
	public void MoveTo (Vector3 position, float duration, Movement_Curve curve) {
		move_start_x = transform.position.x;
		move_start_y = transform.position.y;
		move_target_x = position.x;
		move_target_y = position.y;
		move_duration = duration;
		move_curve = curve;
		move_at_target = false;
		move_start_time = Time.fixedTime;
	}

	public void ScaleTo (float scale, float duration, AnimationCurve curve) {
		scale_start = transform.localScale.x;
		scale_target = scale;
		scale_duration = duration;
		scale_curve = curve;
		scale_at_target = false;
		scale_start_time = Time.fixedTime;
	}

	public void ColorTo (Color color, float duration, AnimationCurve curve) {
		// Starts from the sprite's current colour, which may be partway through an earlier colour
		// tween.
		color_start = ((SpriteRenderer)GetComponent (typeof(SpriteRenderer))).color;
		color_target = color;
		color_duration = duration;
		color_curve = curve;
		color_at_target = false;
		color_start_time = Time.fixedTime;
	}

	public void RotateTo (Vector3 rotation, float duration, AnimationCurve curve) {
		// The start comes from the current rotation's eulerAngles, so a new call starts from
		// wherever an unfinished tween left off.
		rotate_start_x = transform.rotation.eulerAngles.x;
		rotate_start_y = transform.rotation.eulerAngles.y;
		rotate_start_z = transform.rotation.eulerAngles.z;
		rotate_target_x = rotation.x;
		rotate_target_y = rotation.y;
		rotate_target_z = rotation.z;
		rotate_duration = duration;
		rotate_curve = curve;
		rotate_at_target = false;
		rotate_start_time = Time.fixedTime;
	}


	public bool AtMoveTarget() {
		return move_at_target;
	}

	public bool AtScaleTarget() {
		return scale_at_target;
	}
	public bool AtRotateTarget() {
		return rotate_at_target;
	}
}
