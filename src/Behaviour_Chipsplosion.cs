/*
 * Plays a particle burst sized by a count on the "Overlay Cards" sorting layer, with a sound for
 * large counts.
 */
using UnityEngine;


[System.Serializable]

public class Behaviour_Chipsplosion : MonoBehaviour {
	
	public AudioClip chipsplosionSound;
	
	// Use this for initialization
	public void Start () {
		GetComponent<ParticleSystem>().renderer.sortingLayerName = "Overlay Cards";
        GetComponent<ParticleSystem>().Stop();
	}
	
	// Update is called once per frame
	public void Update () {
		
	}

	/// <summary>
	/// A count of 5000 allows 500 particles and plays the sound. Counts of 3000 or less stay
	/// silent.
	/// </summary>
	public void Trigger(int count){
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).maxParticles = count / 10;
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
        if (count > 3000) {
            AudioSource.PlayClipAtPoint(chipsplosionSound, transform.position);
        }
	}
}
