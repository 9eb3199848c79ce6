using UnityEngine;

public class Behaviour_Text : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		renderer.sortingLayerName = "Stats";
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
