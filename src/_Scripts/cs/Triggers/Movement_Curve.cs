/*
 * Holds two animation curves, x and y, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Movement_Curve : MonoBehaviour
{
	public AnimationCurve x;
	public AnimationCurve y;
}
