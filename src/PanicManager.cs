/*
 * Spawns blocks onto a 7 × 7 grid: every one to two seconds it raycasts each column to find the
 * lowest one, drops a block there, and two seconds later freezes that block into the stack. Three
 * block slots, cycled by addBlocksCount, let up to three blocks be falling at once. Each scan also
 * counts how high the columns reach and sets the topLine warning values from those counts. When
 * every column reaches the top it sets gameOver, which stops spawning, and starts endGame.
 */
using UnityEngine;
using System.Collections;

public class PanicManager : MonoBehaviour {
    public GameObject block;
    
    /// <summary>
    /// Falling blocks use the smaller 1 by 1 footprint and get back the full 1.28 cube once set in
    /// place.
    /// </summary>
    Vector3 colliderSmall = new Vector3(1f, 1f, 1.28f);
    Vector3 colliderDefault = new Vector3(1.28f, 1.28f, 1.28f);
    
    static GameObject blockParent;
    
    GameObject newBlock1;
    GameObject newBlock2;
    GameObject newBlock3;
    
    float hitDistance;
    float columnDistance;
    
    /// <summary>
    /// Counts, per scan, of columns whose surface lies within 0.5, 1.5, 2.5 and 3.5 units below the
    /// ray origin at y = 11; getColumn resets them on each call.
    /// </summary>
    int levelCount11;
    int levelCount10;
    int levelCount9;
    int levelCount8;
    
    float startPosX;
    float startPosZ;
    int addBlocksCount = 1;
    float addDelay;
    
    Vector3 columnCenter;
    RaycastHit hit;
    
    GameObject topLine;
    topLine TL;
    
    bool gameOver;
    
    GameObject pauseButton;
    buttonPause BP;
    public Material blockPause;
    block BL;
    
    BoxCollider boxCollider1;
    BoxCollider boxCollider2;
    BoxCollider boxCollider3;

    void Start () {
        blockParent = GameObject.FindWithTag("blockParent");
        
        topLine = GameObject.Find("topLine");
        TL = topLine.transform.GetComponent("topLine") as topLine;
        
        pauseButton = GameObject.FindWithTag("pauseButton");
        BP = pauseButton.GetComponent("buttonPause") as buttonPause;
        
        // Invoke and StartCoroutine here take method names as strings, so renaming addBlock, the
        // setBlock methods or endGame needs the strings changed as well.
        Invoke("addBlock", 2);
    }

    /// <summary>
    /// Scans the columns, computes the next delay, spawns into the current slot and reschedules
    /// itself; once gameOver is set it stops rescheduling, which ends the spawn loop.
    /// </summary>
    void addBlock() {
        getColumn();
        
        // adjust add delay
        addDelay = WordManager.instance.wordCount * 0.02f;
        
        addDelay = 2.0f - addDelay;

        // The delay works out to 2 − 0.02 × wordCount, floored at 1 s: 20 words give 1.6 s, and 50
        // or more give 1 s.
        if (addDelay <= 1) {
            addDelay = 1.0f;
        }
        
        if (!gameOver) {
            
            // With the delay at least 1 s and three slots, a slot is reused no sooner than 3 s
            // later, after its 2 s setBlock has run, so each setBlock acts on the block its own
            // addBlock made.
            if (addBlocksCount == 1) {
                addBlock1();
            } else if (addBlocksCount == 2) {
                addBlock2();
            } else if (addBlocksCount == 3) {
                addBlock3();
            }
            
            addBlocksCount += 1;
            
            if (addBlocksCount > 3) {
                addBlocksCount = 1;
            }
            
            Invoke("addBlock", addDelay);
        }
    }
        
    /// <summary>
    /// Drops a block from height 15 above the chosen column with gravity on, on layer 14 and with
    /// the small collider; setBlock1 freezes it two seconds later.
    /// </summary>
    void addBlock1() {
        Vector3 columnPos = new Vector3(startPosX, 15, startPosZ);
        
        newBlock1 = Instantiate(block, columnPos, Quaternion.identity) as GameObject;
        newBlock1.transform.eulerAngles = new Vector3(270, 0, 0);
        newBlock1.rigidbody.isKinematic = false;
        newBlock1.rigidbody.useGravity = true;
        newBlock1.layer = 14;
        
        boxCollider1 = newBlock1.GetComponent<BoxCollider>();
        boxCollider1.size = colliderSmall;
        
        BL = newBlock1.GetComponent("block") as block;
        BL.soundOn = true;
        
        Invoke("setBlock1", 2.0f);
    }
    
    /// <summary>
    /// Each step is null-checked because the block can be destroyed during its fall, and Unity
    /// reports a destroyed object as null. Freezing it, rounding y to a whole number, parenting it
    /// under blockParent, moving it to layer 12 and restoring the full collider make it part of the
    /// stack.
    /// </summary>
    void setBlock1() {
        if (newBlock1 != null) {
            newBlock1.rigidbody.isKinematic = true;
        }
        
        if (newBlock1 != null) {
            newBlock1.rigidbody.useGravity = false;
        }
        
        if (newBlock1 != null) {
            newBlock1.transform.position = new Vector3(newBlock1.transform.position.x, Mathf.Round(newBlock1.transform.position.y), newBlock1.transform.position.z);
        }
        
        if (newBlock1 != null) {
            newBlock1.transform.parent = blockParent.transform;
        }
        
        if (newBlock1 != null) {
            newBlock1.layer = 12;
        }
        
        if (newBlock1 != null) {
            boxCollider1.size = colliderDefault;
        }
    }
        
    /// <summary>
    /// Same as addBlock1, for the second slot.
    /// </summary>
    void addBlock2() {
        Vector3 columnPos = new Vector3(startPosX, 15, startPosZ);
        
        newBlock2 = Instantiate(block, columnPos, Quaternion.identity) as GameObject;
        newBlock2.transform.eulerAngles = new Vector3(270, 0, 0);
        newBlock2.rigidbody.isKinematic = false;
        newBlock2.rigidbody.useGravity = true;
        newBlock2.layer = 14;
        
        boxCollider2 = newBlock2.GetComponent<BoxCollider>();
        boxCollider2.size = colliderSmall;
        
        BL = newBlock2.GetComponent("block") as block;
        BL.soundOn = true;
        
        Invoke("setBlock2", 2.0f);
    }
        
    void setBlock2() {
        if (newBlock2 != null) {
            newBlock2.rigidbody.isKinematic = true;
        }
        
        if (newBlock2 != null) {
            newBlock2.rigidbody.useGravity = false;
        }
        
        if (newBlock2 != null) {
            newBlock2.transform.position = new Vector3(newBlock2.transform.position.x, Mathf.Round(newBlock2.transform.position.y), newBlock2.transform.position.z);
        }

        if (newBlock2 != null) {
            newBlock2.transform.parent = blockParent.transform;
        }

        if (newBlock2 != null) {
            newBlock2.layer = 12;
        }
        
        if (newBlock2 != null) {
            boxCollider2.size = colliderDefault;
        }
    }
        
    /// <summary>
    /// Same as addBlock1, for the third slot.
    /// </summary>
    void addBlock3() {
        Vector3 columnPos = new Vector3(startPosX, 15, startPosZ);
        
        newBlock3 = Instantiate(block, columnPos, Quaternion.identity) as GameObject;
        newBlock3.transform.eulerAngles = new Vector3(270, 0, 0);
        newBlock3.rigidbody.isKinematic = false;
        newBlock3.rigidbody.useGravity = true;
        newBlock3.layer = 14;
        
        boxCollider3 = newBlock3.GetComponent<BoxCollider>();
        boxCollider3.size = colliderSmall;
        
        BL = newBlock3.GetComponent("block") as block;
        BL.soundOn = true;
        
        Invoke("setBlock3", 2.0f);
    }
        
    void setBlock3() {
        if (newBlock3 != null) {
            newBlock3.rigidbody.isKinematic = true;
        }
        
        if (newBlock3 != null) {
            newBlock3.rigidbody.useGravity = false;
        }
        
        if (newBlock3 != null) {
            newBlock3.transform.position = new Vector3(newBlock3.transform.position.x, Mathf.Round(newBlock3.transform.position.y), newBlock3.transform.position.z);
        }

        if (newBlock3 != null) {
            newBlock3.transform.parent = blockParent.transform;
        }
        
        if (newBlock3 != null) {
            newBlock3.layer = 12;
        }
        
        if (newBlock3 != null) {
            boxCollider3.size = colliderDefault;
        }
    }
    
    /// <summary>
    /// Casts a ray down from y = 11, up to 12 units, at each integer x and z from -3 to 3. The hit
    /// with the longest distance, the lowest surface, sets the spawn column, with ties going to the
    /// later column in loop order. A column with no hit sets the distance to 11 and is chosen,
    /// though a later hit of 11 or more can still replace it.
    /// </summary>
    void getColumn() {        
        columnDistance = 0;
        levelCount11 = 0;
        levelCount10 = 0;
        levelCount9 = 0;
        levelCount8 = 0;
        
        for (int i = -3; i <= 3; i++) {
            for (int j = -3; j <= 3; j++) {
                columnCenter = new Vector3(i, 11, j);
                
                if (Physics.Raycast(columnCenter, Vector3.up * -1, out hit, 12)) {
                    hitDistance = hit.distance;
                    
                    if (hitDistance >= columnDistance) {
                        columnDistance = hitDistance;
                        startPosX = i;
                        startPosZ = j;
                    }
                    
                    // The thresholds are cumulative: a hit at 1.2 adds to levelCount10, 9 and 8
                    // but not to levelCount11.
                    if (hitDistance <= 0.5) {
                        levelCount11 += 1;
                    }
                    
                    if (hitDistance <= 1.5) {
                        levelCount10 += 1;
                    }
                    
                    if (hitDistance <= 2.5) {
                        levelCount9 += 1;
                    }
                    
                    if (hitDistance <= 3.5) {
                        levelCount8 += 1;
                    }
                    
                } else {
                    columnDistance = 11f;
                    startPosX = i;
                    startPosZ = j;
                }
            }
        }
        
        // 49 is every grid column, so this branch needs all columns to have a hit within 1.5
        // units; addBlock then stops rescheduling, so endGame is started once.
        if (levelCount10 >= 49) {
            gameOver = true;
            
            StartCoroutine("endGame");
            
            if (TL.scaleStep == -1) {
                TL.colorRamp = 1;
                TL.scaleStep = 0;
            }
            
        } else if (levelCount10 >= 2 || levelCount9 >= 48) {
            // Warning tiers: two columns near the top, or 48 at the next level, give colorRampWait
            // 1 and set colorRamp; six at that next level give 0.4; otherwise 0. scaleStep is set
            // to 0 only when it is -1.
            TL.colorRampWait = 1f;
            
            // make topline flash
            if (TL.scaleStep == -1) {
                TL.colorRamp = 1;
                TL.scaleStep = 0;
            }
            
        } else if (levelCount9 >= 6) {
            TL.colorRampWait = 0.4f;
            
            if (TL.scaleStep == -1) {
                TL.scaleStep = 0;
            }
            
        } else {
            TL.colorRampWait = 0f;
        }
    }
    
    /// <summary>
    /// Waits two seconds, then starts endGame by name.
    /// </summary>
    IEnumerator delayEndGame() {
        yield return new WaitForSeconds(2);
        
        StartCoroutine("endGame");
    }
    
    /// <summary>
    /// Walks the layers from 11 down to 0; for each layer it casts seven rays along +z from z = -5
    /// at height n + 0.5, one for each x from -3 to 3, and gives every renderer hit the blockPause
    /// material. A block sound and a 0.15 s wait follow each layer, so the 12 layers take about 1.8
    /// s before buttonPress(2) is called.
    /// </summary>
    IEnumerator endGame() {        
        for (int n = 11; n >= 0; n--) {
            float col = 0;
            float levelNum = n;
            
            while (col < 7) {
                foreach (RaycastHit levelBlock in Physics.RaycastAll(new Vector3(-3+col, levelNum+0.5f, -5), Vector3.forward, 12)) {
                    Transform trans = levelBlock.transform;
                    trans.renderer.material = blockPause;
                }
                
                col += 1;
            }
        
            AudioManager.instance.playBlockSound();
            
            yield return new WaitForSeconds(0.15f);
        }
        
        BP.buttonPress(2);
    }
}
