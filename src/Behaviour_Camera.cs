using UnityEngine;


[System.Serializable]

public class Behaviour_Camera : MonoBehaviour {
	
	public Movement_Curve selectCurve;
	
	public void Awake(){
		// Caps the frame rate at 30 fps.
		Application.targetFrameRate = 30;
	}
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Scaling the camera's transform on x zooms the orthographic view.
		GetComponent<Camera>().orthographicSize = transform.localScale.x;
	}
}
