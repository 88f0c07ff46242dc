/*
 * Plays the game's sound effects and title music, and keeps the sound and music switches stored in
 * PlayerPrefs. Awake finds each effect's child object by name and reads the stored switches, then
 * Start applies them through SetSound and SetMusic. SetSound and SetMusic also move the on-screen
 * toggle blocks and save the choice. Boom, block and firework effects each cycle through three
 * copies of their source, so a new play does not cut off one still sounding. Boom and letter
 * sounds raise their pitch step by step from a shared table.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour {
	
	GameObject buttonSound;
	GameObject wordSound;
	GameObject quakeSound;
	GameObject titleMusic;
	GameObject letterSound;
	GameObject rotateSound;
	GameObject enlargeSound;
	GameObject cheerSound;
	GameObject boomSound1;
	GameObject boomSound2;
	GameObject boomSound3;
	GameObject blockSound1;
	GameObject blockSound2;
	GameObject blockSound3;
	GameObject fireworkSound1;
	GameObject fireworkSound2;
	GameObject fireworkSound3;
	/// <summary>
	/// Time.fixedTime of the last block sound that played. playBlockSound compares against it to
	/// throttle repeats; it starts at 0, so the first call plays.
	/// </summary>
	float timeHold = 0;
	int randomBlock;
	float blockPitch;
	float letterPitch;
	float boomPitch;
	/// <summary>
	/// Pitch step, from 1 to 15, for the next boom. Each playBoomSound advances it and holds it at
	/// 15; it is public so other code can set it back to 1.
	/// </summary>
	public int boomPitchNum = 1;
	/// <summary>
	/// Which of the three copies plays next, for booms, blocks and fireworks. Each cycles 1, 2, 3,
	/// 1.
	/// </summary>
	int boomNum = 1;
	int blockNum = 1;
	int fireworkNum = 1;
	/// <summary>
	/// Switches where 1 is on and 0 is off, saved under the PlayerPrefs keys "musicOn" and
	/// "soundOn".
	/// </summary>
	public int musicOn;
	public int soundOn;
		
	GameObject blockSound;
	GameObject blockMusic;

	block BLS;
	block BLM;

	private static AudioManager l_Instance = null;
	/// <summary>
	/// Lazy singleton. It first searches the scene, and only if none is found builds a bare "Audio
	/// Manager" object with this component added.
	/// </summary>
	public static AudioManager instance {
		get {
			if (l_Instance == null) {
				l_Instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				if (l_Instance == null) {
					if(Application.isEditor && !Application.isPlaying)
						Debug.Log("Need an AudioManagerin the scene.");
					GameObject go = new GameObject();
					go.name = "Audio Manager";
					l_Instance = (AudioManager)go.AddComponent(typeof(AudioManager));
				}
			}
			return l_Instance;
		}
	}
	
	void Awake () {
		// Each lookup needs a direct child with exactly this name. transform.Find returns null for
		// a missing child, so reading .gameObject on it throws in Awake.
		buttonSound = transform.Find("buttonSound").gameObject;
		wordSound = transform.Find("wordSound").gameObject;
		quakeSound = transform.Find("quakeSound").gameObject;
		letterSound = transform.Find("letterSound").gameObject;
		rotateSound = transform.Find("rotateSound").gameObject;
		enlargeSound = transform.Find("enlargeSound").gameObject;
		cheerSound = transform.Find("cheerSound").gameObject;
		boomSound1 = transform.Find("boomSound1").gameObject;
		boomSound2 = transform.Find("boomSound2").gameObject;
		boomSound3 = transform.Find("boomSound3").gameObject;
		blockSound1 = transform.Find("blockSound1").gameObject;
		blockSound2 = transform.Find("blockSound2").gameObject;
		blockSound3 = transform.Find("blockSound3").gameObject;
		fireworkSound1 = transform.Find("fireworkSound1").gameObject;
		fireworkSound2 = transform.Find("fireworkSound2").gameObject;
		fireworkSound3 = transform.Find("fireworkSound3").gameObject;
		// FIRST TIME PLAY: ON
		if (!PlayerPrefs.HasKey("saveStringClear")) {
			musicOn = 1;
			soundOn = 1;
		} else {
			// Once a Clear-mode save key exists, the stored switches are used. PlayerPrefs.GetInt
			// returns 0 for a missing key, which reads as off.
			musicOn = PlayerPrefs.GetInt("musicOn");
			soundOn = PlayerPrefs.GetInt("soundOn");
		}
	}
	
	// Use this for initialization
	
	void Start () {
		// The object survives scene loads, so the switches and round-robin counters carry across
		// scenes. Sound is applied before music, because sound off forces music off.
		DontDestroyOnLoad (gameObject);
		SetSound(soundOn);
		SetMusic(musicOn);
	}

	/// <summary>
	/// Looks up the sound toggle block on every call and sets the global AudioListener volume, so
	/// every source is muted together. Any value other than 0 or 1 changes nothing but still saves
	/// soundOn.
	/// </summary>
	public void SetSound (int isSoundOn) {
		blockSound = GameObject.Find("blockSound/block");
		BLS = blockSound.GetComponent("block") as block;
		if (isSoundOn == 1) {
			AudioListener.volume = 1;
			BLS.ShiftMesh(5f/8f, -7f/8f);
			if (musicOn == 1) {
				SetMusic(1);
			}
			soundOn = 1;
		} else if (isSoundOn == 0) {
			AudioListener.volume = 0;
			BLS.ShiftMesh(7f/8f, -7f/8f);
			// SetMusic(0) also sets and saves musicOn as 0. A later SetSound(1) therefore sees
			// musicOn 0 and does not restart music until SetMusic(1) is called.
			SetMusic(0);
			soundOn = 0;
		}
		PlayerPrefs.SetInt("soundOn", soundOn);
	}	

	/// <summary>
	/// Looks up the "MusicManager" object and the music toggle block on each call, and fills
	/// titleMusic, which playTitleMusic depends on.
	/// </summary>
	public void SetMusic (int isMusicOn) {
		titleMusic = GameObject.Find("MusicManager");
		blockMusic = GameObject.Find("blockMusic/block");
		BLM = blockMusic.GetComponent("block") as block;
		// A request for music while sound is off matches neither branch. Music stays as it is, and
		// the unchanged musicOn is saved again.
		if (isMusicOn == 1 && soundOn == 1) {
			titleMusic.audio.Play();
			BLM.ShiftMesh(4f/8f, -7f/8f);
			musicOn = 1;
		} else if (isMusicOn == 0) {
			titleMusic.audio.Stop();
			BLM.ShiftMesh(6f/8f, -7f/8f);
			musicOn = 0;
		}
		PlayerPrefs.SetInt("musicOn", musicOn);
	}
	
	public void playButtonSound () {
		buttonSound.audio.Play();
	}
	
	public void playWordSound () {
		wordSound.audio.Play();
	}

	public void playCheerSound () {
		cheerSound.audio.Play();
	}

	public void playQuakeSound () {
		quakeSound.audio.Play();
	}

	public void stopQuakeSound () {
		// Started by name, so Unity's StopCoroutine("fadeQuakeSound") can end it.
		StartCoroutine("fadeQuakeSound");
	}
	
	/// <summary>
	/// Lowers the volume from 0.9 to 0.1 in steps of 0.1, one step every 0.1 s. The fade lasts
	/// about 0.9 s before the sound stops.
	/// </summary>
	IEnumerator fadeQuakeSound () {
		quakeSound.audio.volume = 0.9f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.8f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.7f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.6f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.5f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.4f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.3f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.2f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.volume = 0.1f;
		yield return new WaitForSeconds(0.1f);
		quakeSound.audio.Stop();
		// Restores full volume after stopping, so the next playQuakeSound is not quiet.
		quakeSound.audio.volume = 1f;
	}

	public void playRotateSound () {
		rotateSound.audio.Play();
	}	
	
	public void playEnlargeSound () {
		enlargeSound.audio.Play();
	}	

	/// <summary>
	/// Maps the letter count to a rising pitch: count 1 gives 1, count 8 gives 2 and count 15 gives
	/// 3. Counts above 15 are clamped to 15. Counts below 1 match no case, so the pitch from the
	/// previous call is used.
	/// </summary>
	public void playLetterSound (int letterCount) {
		if (letterCount >= 15) { letterCount = 15; }
		switch(letterCount) { 
		case 1: 
			letterPitch = 1;
			break;
		case 2:
			letterPitch = 1.12246f;
			break;
		case 3:
			letterPitch = 1.25f;
			break;
		case 4:
			letterPitch = 1.33333f;
			break;
		case 5:
			letterPitch = 1.49677f;
			break;
		case 6:
			letterPitch = 1.66333f;
			break;
		case 7:
			letterPitch = 1.87166f;
			break;
		case 8:
			letterPitch = 2f;
			break;
		case 9:
			letterPitch = 2.12246f;
			break;
		case 10:
			letterPitch = 2.25f;
			break;
		case 11:
			letterPitch = 2.33333f;
			break;
		case 12:
			letterPitch = 2.49677f;
			break;
		case 13:
			letterPitch = 2.66333f;
			break;
		case 14:
			letterPitch = 2.87166f;
			break;
		case 15:
			letterPitch = 3f;
			break;
		}
		letterSound.audio.pitch = letterPitch;
		letterSound.audio.Play();
	}

	/// <summary>
	/// Uses the same pitch table as playLetterSound, driven by boomPitchNum. Successive calls give
	/// 1, 1.12246, 1.25 and so on, and from the fifteenth call on the pitch stays at 3.
	/// </summary>
	public void playBoomSound () {
		switch(boomPitchNum) { 
		case 1: 
			boomPitch = 1;
			break;
		case 2:
			boomPitch = 1.12246f;
			break;
		case 3:
			boomPitch = 1.25f;
			break;
		case 4:
			boomPitch = 1.33333f;
			break;
		case 5:
			boomPitch = 1.49677f;
			break;
		case 6:
			boomPitch = 1.66333f;
			break;
		case 7:
			boomPitch = 1.87166f;
			break;
		case 8:
			boomPitch = 2f;
			break;
		case 9:
			boomPitch = 2.12246f;
			break;
		case 10:
			boomPitch = 2.25f;
			break;
		case 11:
			boomPitch = 2.33333f;
			break;
		case 12:
			boomPitch = 2.49677f;
			break;
		case 13:
			boomPitch = 2.66333f;
			break;
		case 14:
			boomPitch = 2.87166f;
			break;
		case 15:
			boomPitch = 3f;
			break;
		}
		boomPitchNum += 1;
		if (boomPitchNum > 15) {
			boomPitchNum = 15;
		}
		
		// The pitch goes to whichever of the three boom sources is next in the cycle, so up to
		// three booms can overlap.
		if (boomNum == 1) {
			boomSound1.audio.pitch = boomPitch;
			boomSound1.audio.Play();
		} else if (boomNum == 2) {
			boomSound2.audio.pitch = boomPitch;
			boomSound2.audio.Play();
		} else if (boomNum == 3) {
			boomSound3.audio.pitch = boomPitch;
			boomSound3.audio.Play();
		} 	
		boomNum += 1;
		if (boomNum > 3) {
			boomNum = 1;
		}
	}

	/// <summary>
	/// Plays at most once per 0.05 s of Time.fixedTime. With calls at 1.00 and 1.03, the second is
	/// dropped and does not advance blockNum.
	/// </summary>
	public void playBlockSound () {
		if (Time.fixedTime - timeHold >= 0.05f) {
			timeHold = Time.fixedTime;
			if (blockNum == 1) {
				blockSound1.audio.Play();
			} else if (blockNum == 2) {
				blockSound2.audio.Play();
			} else if (blockNum == 3) {
				blockSound3.audio.Play();
			} 	
			blockNum += 1;
			if (blockNum > 3) {
				blockNum = 1;
			}
		}
	}

	/// <summary>
	/// Cycles the three firework sources with no throttle and no pitch change.
	/// </summary>
	public void playFireworkSound () {
		if (fireworkNum == 1) {
			fireworkSound1.audio.Play();
		} else if (fireworkNum == 2) {
			fireworkSound2.audio.Play();
		} else if (fireworkNum == 3) {
			fireworkSound3.audio.Play();
		} 	
		fireworkNum += 1;
		if (fireworkNum > 3) {
			fireworkNum = 1;
		}
	}
	
	/// <summary>
	/// Relies on titleMusic already being set by SetMusic, which Start calls. The isPlaying check
	/// keeps a repeated request from restarting the track.
	/// </summary>
	public void playTitleMusic (int playz) {
		if (playz == 1 && !titleMusic.audio.isPlaying) {
			titleMusic.audio.Play();
		} else if (playz == 0) {
			titleMusic.audio.Stop();
		}
	}
	
}
