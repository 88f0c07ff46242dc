/*
 * Makes sure a GameManager and an AudioManager exist, instantiating each prefab only when
 * GameObject.Find by that name returns nothing, then destroys its own object.
 */
using UnityEngine;

public class bootstrap : MonoBehaviour {
	public GameObject GameManager;	
	public GameObject AudioManagerz;
	
	// Use this for initialization
	void Awake () 
	{
		// Game Manager
		GameObject manager = GameObject.Find ("GameManager");
		if (manager == null)
		{						
			GameObject spawnedManager = (GameObject) GameObject.Instantiate (this.GameManager);					
			// Renaming removes the (Clone) suffix that Instantiate adds, so later Find calls by
			// name match.
			spawnedManager.name = "GameManager";
			DontDestroyOnLoad (spawnedManager);
		}
		
		// Audio Manager
		GameObject audioMan = GameObject.Find ("AudioManager");
		if (audioMan == null)
		{						
			GameObject spawnedAudioMan = (GameObject) GameObject.Instantiate (AudioManagerz);					
			spawnedAudioMan.name = "AudioManager";
		}
		
		
		// remove bootstrap
		Destroy(this.gameObject);

	}

}
