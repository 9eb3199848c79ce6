/*
 * Shows a multiplier sprite that drops in from ten times scale and fades in. It chooses its sprite
 * from the loaded "multipliers" resources by the value given to SetValue. It destroys its object
 * once tween.AtScaleTarget() reports true.
 */
using UnityEngine;
using System;

[Serializable]
public class Behaviour_Multiplier : MonoBehaviour 
{
	public AnimationCurve dropCurve;
	
	Behaviour_Tween tween;
	SpriteRenderer spriteRenderer;
	
	UnityEngine.Object[] sprites;
	
	int multiplierValue = 0;
	
	public void Start()
	{
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		sprites = Resources.LoadAll("multipliers");
		
		tween = (Behaviour_Tween)GetComponent(typeof(Behaviour_Tween));
		
		transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
		GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		tween.ScaleTo(1.0f, 0.5f, dropCurve);
		tween.ColorTo(new Color(1, 1, 1, 1), 0.5f, dropCurve);
	}
	
	public void Update()
	{
		// Values below 10 use index value minus one, so 3 shows sprites[2]. Values of 10 or more
		// show sprites[5].
		if(multiplierValue < 10)
			spriteRenderer.sprite = sprites[multiplierValue - 1] as Sprite;
	    else
			spriteRenderer.sprite = sprites[5] as Sprite;
			
		if(tween.AtScaleTarget())
		    Destroy(gameObject);
	}
	
	public void SetValue(int nMultiplierValue)
	{
		multiplierValue = nMultiplierValue;
	}
}
