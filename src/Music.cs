using UnityEngine;

[System.Serializable]

public class Music : MonoBehaviour {

    // Use this for initialization
    public void Start() {
        
    }

    // Update is called once per frame
    public void Update() {
        // Checked every frame so a settings change mutes or unmutes straight away; a muted source
        // keeps playing silently.
        if (PokerKingdoms.instance.PlayMusic()) {
            GetComponent<AudioSource>().mute = false;
        }
        else {
            GetComponent<AudioSource>().mute = true;
        }
    }
}
