/*
 * Holds the player's saved progress for the Clear, Panic and Chill modes and keeps it in Unity
 * PlayerPrefs; other scripts reach it through the static instance property. Awake loads every
 * value as soon as the component exists, so the fields are filled before the scene's Start methods
 * read them. SaveGame writes the same fields back under keys spelled like the field names, and
 * LoadGame reads them with the same keys. Each mode has resume values, high values and a best word
 * with its score, and a single tutorial flag is also kept. Callers change the public fields
 * directly and must call SaveGame for those changes to reach PlayerPrefs.
 */
using UnityEngine;
using System.Text;

public class GameManager : MonoBehaviour {
    // Persistent variables
    
    public int resumeClearPercent;
    public int resumeClearScore;
    public int resumePanicScore;
    public int resumePanicWordCount;
    public int resumeChillPercent;
    public int resumeChillScore;
    
    /// <summary>
    /// High values per mode; Panic keeps a best word count where Clear and Chill keep a best
    /// percent.
    /// </summary>
    public int highPercentClear;
    public int highScoreClear;
    public int highScorePanic;
    public int highWordCountPanic;
    public int highPercentChill;
    public int highScoreChill;
    
    /// <summary>
    /// Scores paired with the bestWord strings below; each half of a pair is saved under its own
    /// key, so a word and its score only match if both are set before SaveGame.
    /// </summary>
    public int bestWordEverScore;
    public int bestWordClearScore;
    public int bestWordPanicScore;
    public int bestWordChillScore;
    
    /// <summary>
    /// Not read or written by LoadGame or SaveGame, so it is not persisted.
    /// </summary>
    public string thisMode;
    
    /// <summary>
    /// Per-mode save strings, each stored whole under one string key. LoadGame replaces them with
    /// an underscore-filled default when no save exists, and otherwise with the stored strings.
    /// </summary>
    public string saveStringClear = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
    public string saveStringPanic = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
    public string saveStringChill = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";

    /// <summary>
    /// "NONE" is the value for a mode with no recorded best word; LoadGame writes it back on a
    /// fresh save.
    /// </summary>
    public string bestWordEver = "NONE";
    public string bestWordClear = "NONE";
    public string bestWordPanic = "NONE";
    public string bestWordChill = "NONE";
    
    /// <summary>
    /// An int flag, since PlayerPrefs stores only ints, floats and strings; a new save starts at 1.
    /// </summary>
    public int playTutorial = 1;
    
	// Game Manager Stuff
	
    private static GameManager g_Instance = null;
	
    /// <summary>
    /// Lazy lookup: returns the cached component, else the first GameManager found in the loaded
    /// scenes, else a new GameObject named "Game Manager" with one added. The error is logged only
    /// in the editor outside play mode, and the object is created in either case, so a manager is
    /// made rather than null returned.
    /// </summary>
    public static GameManager instance
    {
        get
        {
			if(g_Instance == null)
			{
				// FindObjectOfType searches the scene, so the result is cached in g_Instance and
				// the search runs again only once that object has been destroyed and compares
				// equal to null.
				g_Instance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if(g_Instance == null)
				{
					if(Application.isEditor && !Application.isPlaying)
					{
						Debug.LogError("Could not locate a SaveGameMaster object. You have to have exactly one GameMaster in the scene.");
					}
				
					GameObject gObject = new GameObject();
					gObject.name = "Game Manager";
					// In play mode, adding the component runs its Awake, so the new manager has
					// loaded the saved values before it is returned.
					g_Instance = gObject.AddComponent(typeof(GameManager)) as GameManager;
				}
			}	
			
			return g_Instance;
        }
    }

    /// <summary>
    /// Awake runs before any Start of objects in the scene, so scripts that read saved values in
    /// Start see loaded data rather than field defaults.
    /// </summary>
    void Awake() {
        // Stops the device from dimming the screen while the game runs.
        iPhoneSettings.screenCanDarken = false;
		
		// Only upright portrait is allowed for the on-screen keyboard's autorotation; the other
		// three orientations are switched off.
		iPhoneKeyboard.autorotateToPortrait = true;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		
		LoadGame();
    }

    /// <summary>
    /// Empty; all setup happens in Awake.
    /// </summary>
    void Start() {
		
    }
    
    /// <summary>
    /// Only the saveStringClear key decides which branch runs: if it is missing, every field is
    /// reset to its default; if present, every other key is read as well, on the assumption that
    /// SaveGame wrote them together. A key that is absent while saveStringClear exists comes back
    /// as the PlayerPrefs default, which is 0 for GetInt. Calling this discards any field changes
    /// that were not saved first.
    /// </summary>
    public void LoadGame() {
        // load values from playerprefs
        if (!PlayerPrefs.HasKey("saveStringClear")) {
            
            // no values exist, reset game to defaults
            saveStringClear = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
        
            saveStringPanic = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
        
            saveStringChill = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
        
            // Resume, high and best-score values all start at zero on a fresh save.
            resumeClearPercent = 0;
            resumeClearScore = 0;
            resumePanicScore = 0;
            resumePanicWordCount = 0;
            resumeChillPercent = 0;
            resumeChillScore = 0;
            
            highPercentClear = 0;
            highScoreClear = 0;
            highScorePanic = 0;
            highWordCountPanic = 0;
            highPercentChill = 0;
            highScoreChill = 0;
            
            bestWordEver = "NONE";
            bestWordEverScore = 0;
            bestWordClear = "NONE";
            bestWordClearScore = 0;
            bestWordPanic = "NONE";
            bestWordPanicScore = 0;
            bestWordChill = "NONE";
            bestWordChillScore = 0;
    
            // A fresh save turns the tutorial flag back on.
            playTutorial = 1;
            
        } else {
            // load values from playerprefs
            saveStringClear = PlayerPrefs.GetString("saveStringClear");
            saveStringPanic = PlayerPrefs.GetString("saveStringPanic");
            saveStringChill = PlayerPrefs.GetString("saveStringChill");
            
            // These key strings must match SaveGame's exactly; a mismatched key reads as 0 without
            // any error.
            resumeClearPercent = PlayerPrefs.GetInt("resumeClearPercent");
            resumeClearScore = PlayerPrefs.GetInt("resumeClearScore");
            resumePanicScore = PlayerPrefs.GetInt("resumePanicScore");
            resumePanicWordCount = PlayerPrefs.GetInt("resumePanicWordCount");
            resumeChillPercent = PlayerPrefs.GetInt("resumeChillPercent");
            resumeChillScore = PlayerPrefs.GetInt("resumeChillScore");
            
            highPercentClear = PlayerPrefs.GetInt("highPercentClear");
            highScoreClear = PlayerPrefs.GetInt("highScoreClear");
            highScorePanic = PlayerPrefs.GetInt("highScorePanic");
            highWordCountPanic = PlayerPrefs.GetInt("highWordCountPanic");
            highPercentChill = PlayerPrefs.GetInt("highPercentChill");
            highScoreChill = PlayerPrefs.GetInt("highScoreChill");
            
            bestWordEver = PlayerPrefs.GetString("bestWordEver");
            bestWordEverScore = PlayerPrefs.GetInt("bestWordEverScore");
            bestWordClear = PlayerPrefs.GetString("bestWordClear");
            bestWordClearScore = PlayerPrefs.GetInt("bestWordClearScore");
            bestWordPanic = PlayerPrefs.GetString("bestWordPanic");
            bestWordPanicScore = PlayerPrefs.GetInt("bestWordPanicScore");
            bestWordChill = PlayerPrefs.GetString("bestWordChill");
            bestWordChillScore = PlayerPrefs.GetInt("bestWordChillScore");
            
            // Whatever value SaveGame last wrote here replaces the default of 1.
            playTutorial = PlayerPrefs.GetInt("playTutorial");
        }
    }
    
    /// <summary>
    /// Writes every persisted field under the same keys LoadGame reads, including saveStringClear,
    /// whose presence LoadGame takes to mean a save exists. Nothing is compared first, so the
    /// current field values overwrite whatever was stored before, lower high scores included.
    /// Writing goes through the PlayerPrefs setters, and Unity decides when they reach storage.
    /// </summary>
    public void SaveGame() {
        // save values to playerprefs
        PlayerPrefs.SetString("saveStringClear", saveStringClear);
        PlayerPrefs.SetString("saveStringPanic", saveStringPanic);
        PlayerPrefs.SetString("saveStringChill", saveStringChill);
        
        PlayerPrefs.SetInt("resumeClearPercent", resumeClearPercent);
        PlayerPrefs.SetInt("resumeClearScore", resumeClearScore);
        PlayerPrefs.SetInt("resumePanicScore", resumePanicScore);
        PlayerPrefs.SetInt("resumePanicWordCount", resumePanicWordCount);
        PlayerPrefs.SetInt("resumeChillPercent", resumeChillPercent);
        PlayerPrefs.SetInt("resumeChillScore", resumeChillScore);
        
        PlayerPrefs.SetInt("highPercentClear", highPercentClear);
        PlayerPrefs.SetInt("highScoreClear", highScoreClear);
        PlayerPrefs.SetInt("highScorePanic", highScorePanic);
        PlayerPrefs.SetInt("highWordCountPanic", highWordCountPanic);
        PlayerPrefs.SetInt("highPercentChill", highPercentChill);
        PlayerPrefs.SetInt("highScoreChill", highScoreChill);
        
        PlayerPrefs.SetString("bestWordEver", bestWordEver);
        PlayerPrefs.SetInt("bestWordEverScore", bestWordEverScore);
        PlayerPrefs.SetString("bestWordClear", bestWordClear);
        PlayerPrefs.SetInt("bestWordClearScore", bestWordClearScore);
        PlayerPrefs.SetString("bestWordPanic", bestWordPanic);
        PlayerPrefs.SetInt("bestWordPanicScore", bestWordPanicScore);
        PlayerPrefs.SetString("bestWordChill", bestWordChill);
        PlayerPrefs.SetInt("bestWordChillScore", bestWordChillScore);

        PlayerPrefs.SetInt("playTutorial", playTutorial);
	}
}
