/*
 * Drives the tutorial captions from the percentage shown on screen. Each frame it parses the
 * guiPercentage text, picks the caption set for that range, and sets the static camMove flag that
 * other scripts can read. At 28 percent or more it calls buttonPress(3) on the pause button's
 * buttonPause component a single time. Start must find all seven GUI objects before Update runs.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// Public static, so its value is shared by all instances and keeps its value after this
    /// component is gone.
    /// </summary>
    public static bool camMove = true;
    
    int percentage;
    GameObject guiPercentage;
    
    GameObject guiTutorial1;
    GameObject guiTutorial2;
    GameObject guiTutorial3;
    GameObject guiTutorial4;
    GameObject guiTutorial5;
    
    GameObject pauseButton;
    buttonPause BP;
    
    /// <summary>
    /// Set after the final press so that Update, which keeps running, does not press again.
    /// </summary>
    bool endTutorial;
    
    /// <summary>
    /// Finds the GUI objects by path and tag; Update needs every one of them to be found.
    /// </summary>
    void Start() {
        guiPercentage = GameObject.Find("guiMain/guiPercentage");
        
        guiTutorial1 = GameObject.Find("menuGui/guiTutorial1");
        guiTutorial2 = GameObject.Find("menuGui/guiTutorial2");
        guiTutorial3 = GameObject.Find("menuGui/guiTutorial3");
        guiTutorial4 = GameObject.Find("menuGui/guiTutorial4");
        guiTutorial5 = GameObject.Find("menuGui/guiTutorial5");
        
        pauseButton = GameObject.FindWithTag("pauseButton");
        BP = pauseButton.GetComponent("buttonPause") as buttonPause;
    }
    
    void Update() {
        // int.Parse throws if the text is not a whole number, so the label must hold no percent
        // sign or other text.
        percentage = int.Parse(guiPercentage.guiText.text);
        
        // The branches test upper bounds in rising order, so the first match wins: a reading of 10
        // fails the first three and shows the corners caption.
        if (percentage <= 1) {
            // The first two captions keep camMove off; every later caption turns it on.
            camMove = false;
            
            guiTutorial1.guiText.text = "Tap letters in sequence to find";
            guiTutorial2.guiText.text = "words at least 3 letters long.";
            guiTutorial3.guiText.text = "Longer words score more points.";
            guiTutorial4.guiText.text = "Tap the last letter twice to play";
            guiTutorial5.guiText.text = "\"BOX\"";
        } else if (percentage <= 5) {
            camMove = false;
            
            guiTutorial1.guiText.text = "Words destroy adjacent";
            guiTutorial2.guiText.text = "grey blocks. Letters can";
            guiTutorial3.guiText.text = "also be played diagonally.";
            guiTutorial4.guiText.text = "Play the word";
            guiTutorial5.guiText.text = "\"BOX\"";
        } else if (percentage <= 7) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Rotate the board by swiping.";
            guiTutorial2.guiText.text = "Words can go any direction.";
            guiTutorial3.guiText.text = "Tap previous letters to go back.";
            guiTutorial4.guiText.text = "Rotate to the right and find";
            guiTutorial5.guiText.text = "\"LETTER\"";
        } else if (percentage <= 12) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Words can also be played around";
            guiTutorial2.guiText.text = "corners. Don't forget, you can";
            guiTutorial3.guiText.text = "rotate the board at any time.";
            guiTutorial4.guiText.text = "Find the word";
            guiTutorial5.guiText.text = "\"LETTER\"";
        } else if (percentage <= 16) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Letters can be played as long";
            guiTutorial2.guiText.text = "as they're near the last. Tap";
            guiTutorial3.guiText.text = "anywhere else to start over.";
            guiTutorial4.guiText.text = "Play the word";
            guiTutorial5.guiText.text = "\"BOX\"";
        } else if (percentage <= 18) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Play special letters to destroy";
            guiTutorial2.guiText.text = "extra blocks. Any extra letters";
            guiTutorial3.guiText.text = "will increase the word score.";
            guiTutorial4.guiText.text = "Play the word";
            guiTutorial5.guiText.text = "\"BOX\"";
        } else if (percentage <= 22) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Use wildcards to make words.";
            guiTutorial2.guiText.text = "The letters will sparkle and";
            guiTutorial3.guiText.text = "play a sound if it's a word.";
            guiTutorial4.guiText.text = "Start with the wildcard to play";
            guiTutorial5.guiText.text = "\"BOX\"";
        } else if (percentage <= 25) {
            camMove = true;
            
            guiTutorial1.guiText.text = "Powerups can help in different";
            guiTutorial2.guiText.text = "ways. Tapping a powerup twice";
            guiTutorial3.guiText.text = "will activate it.";
            guiTutorial4.guiText.text = "Tap the bomb powerup twice and";
            guiTutorial5.guiText.text = "\"BOOM\"";
        } else if (percentage >= 28 && !endTutorial) {
            // Readings of 26 and 27 match no branch and leave the last caption in place;
            // endTutorial limits this press to once.
            BP.buttonPress(3);
            endTutorial = true;
        }
    }
}
