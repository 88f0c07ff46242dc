/*
 * Plays the attached audio at start only when AudioManager's musicOn is 1.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	void Start() {
        if (AudioManager.instance.musicOn == 1) {
            audio.Play();
        }
    }
}
