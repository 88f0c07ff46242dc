/*
 * Settles the block pile and scores it. startFall either scores first through countBlocks, in
 * clear and chill modes, or goes straight to tagBottomLevel. fallAll finds every block supported
 * from the bottom row and freezes those blocks. It drops the rest under gravity, then after two
 * seconds makes all blocks kinematic again on whole-number heights. startQuakeCo drops every block
 * while the camera shakes. Physics layer 12 marks free blocks and layer 13 marks supported ones.
 * staticBlocks, staticBlocksCount, addBlocksOn and yieldCount are shared across these coroutines
 * and calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class floor : MonoBehaviour {
	
   private GameObject[] staticBlocks;
   private int staticBlocksCount;
   private GameObject firstTagged;
   private Vector3 blockCenter;
   private float overlapRadius;
   private GameObject blockParent;
   private BlockManager BM;
   private float waitTime;
   private int blockFallCount;
   public float blockCount;
   
   private GameObject guiPercentage;
   private GameObject guiPercentageMark;
   private GameObject guiEndYourScoreScore;
   private Vector3 guiPercentageMarkSingle;
   private Vector3 guiPercentageMarkDouble;
   private Vector3 guiPercentageMarkTriple;
   
   private float col;
   
   private int yieldCount;
   
   private GameObject[] blockParentChildren;
   
   private int childrenCount;
   
   private GameObject fireWorks;
   private fireWorks FW;
   
   /// <summary>
   /// Bitmask that selects only physics layer 12, the layer of blocks not yet found to be
   /// supported.
   /// </summary>
   int layerMask = 1 << 12;
   
   private int addBlocksOn;
   
   private Vector3 colliderSmall = new Vector3 (1f, 1f, 1.28f);
   private Vector3 colliderDefault = new Vector3 (1.28f, 1.28f, 1.28f);
   
   private GameObject ClearManager;
   private ClearManager CM;
   
   public bool isClearMode;
   public bool isChillMode;
   private block BL;
   
   private GameObject cameraParent;
   private cameraParent CP;
   
   void Start() {
      blockParent = GameObject.FindWithTag("blockParent");
      BM = (BlockManager) blockParent.GetComponent("BlockManager");
        
      guiPercentage = GameObject.Find("guiPercentage");
      guiPercentageMark = GameObject.Find("guiPercentageMark");
      guiEndYourScoreScore = GameObject.Find("guiEndYourScoreScore");
      
      cameraParent = GameObject.FindWithTag("cameraParent");
      CP = (cameraParent) cameraParent.GetComponent("cameraParent");
      
      fireWorks = GameObject.Find("fireWorks");
      if (fireWorks != null) {
         FW = (fireWorks) fireWorks.GetComponent ("fireWorks");
      }
      
      // Wider screens, with width/height of 0.74 or more, place the "%" mark closer to the digits.
      // Single, double and triple are the positions for one-, two- and three-digit scores.
      if ((float)Screen.width / (float)Screen.height >= 0.74f) {
		  guiPercentageMarkSingle = new Vector3(0.085f, 0.969f, 0.0f);
          guiPercentageMarkDouble = new Vector3(0.117f, 0.969f, 0.0f);
		  guiPercentageMarkTriple = new Vector3(0.149f, 0.969f, 0.0f);
      }
      else {
        guiPercentageMarkSingle = new Vector3(0.090f, 0.969f, 0.0f);
        guiPercentageMarkDouble = new Vector3(0.135f, 0.969f, 0.0f);
        guiPercentageMarkTriple = new Vector3(0.18f, 0.969f, 0.0f);
      }
      
      if (Application.loadedLevelName == "WordsClear") {
         guiPercentageMark.transform.position = guiPercentageMarkSingle;
      }
      
      // Clear mode and chill mode are set only by scene name. In any other scene both stay false,
      // so startFall skips scoring.
      if (Application.loadedLevelName == "WordsClear" || Application.loadedLevelName == "WordsClearLoad") {
         isClearMode = true;
         
         ClearManager = GameObject.Find ("ClearManager");
         CM = (ClearManager) ClearManager.GetComponent ("ClearManager");
      }
      
      else if(Application.loadedLevelName == "WordsChill" || Application.loadedLevelName == "WordsChillLoad" || Application.loadedLevelName == "WordsTutorial") {
         isChillMode = true;
      }
   }
   
   void OnTouchStart() {
   
	}
   
   void OnTouchEnd() {
      // Only the first object tagged "block" that is found gets resetBlocks called on it.
      firstTagged = GameObject.FindWithTag ("block");
      if (firstTagged != null) {
		BL = (block) firstTagged.GetComponent ("block");
		BL.resetBlocks();
      }
   }
   
   void OnTouchDrag() {
   
   }
   
   public void startFall(int addBlocks) {
      // In clear and chill modes, the score is recomputed first, and countBlocksCo then calls
      // tagBottomLevel. At 100% it does not call it.
      if (isClearMode || isChillMode) {
         countBlocks (true, addBlocks);
      }
      else {
        tagBottomLevel(addBlocks);
      }
   }
   
   void tagBottomLevel (int addBlocks) {
      // addBlocksOn is kept in a field because the coroutine takes no arguments. startQuakeCo also
      // reads the last value stored here.
      addBlocksOn = addBlocks;
      // Stopping by name cancels any fallAll already running before the new one starts. A
      // cancelled run may leave blocks on layer 13, and the next run's first loop puts the
      // previous static blocks back.
      StopCoroutine("fallAll");
      StartCoroutine("fallAll");
   }
   
   IEnumerator fallAll() {
      yieldCount = 0;
      
      // This undoes the previous run: blocks that were frozen as supported go back to layer 12
      // with only Y movement free. The loop yields every 100 blocks to spread the work over
      // frames.
      if (staticBlocksCount >= 1) {
         for (int i = 0; i < staticBlocksCount; i++) {
            if (staticBlocks[i] != null) {
               staticBlocks[i].transform.gameObject.layer = 12;
               // ~FreezePositionY sets every constraint except the Y position, so the block keeps
               // its rotation and X/Z position fixed but can move vertically.
               staticBlocks[i].rigidbody.constraints = ~RigidbodyConstraints.FreezePositionY;
            }
            if (yieldCount >= 100) {
               yield return null;
               yieldCount = 0;
            }
            yieldCount += 1;
         }
      }
      // Capacity is 500 entries, shared by the bottom-row hits and every block the flood below
      // adds.
      staticBlocks = new GameObject[500];
      yieldCount = 0;
      staticBlocksCount = 0;
      col = 0.0f;
      while (col < 7.0f) {
         // Seven rays at x = -3 … 3 (col 2 gives x = -1) run along +Z from z = -5 for 10 units at
         // height 0.5. Every collider they hit is treated as a bottom-row block, frozen and moved
         // to layer 13.
         foreach (RaycastHit levelBlock in Physics.RaycastAll(new Vector3(-3.0f + col, 0.5f, -5.0f), Vector3.forward, 10.0f)) {
            (levelBlock.transform).rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            staticBlocks[staticBlocksCount] = levelBlock.transform.gameObject;
            staticBlocksCount++;
            levelBlock.transform.gameObject.layer = 13;
         }
         col += 1.0f;
      }
      
      if (isClearMode && addBlocksOn == 1) {
         CM.addBlocks();
      }
     
      // staticBlocksCount grows inside this loop, so the array works as a queue. Each block found
      // resting on a supported block is appended and checked in turn, which spreads support upward
      // through the pile.
      for (int i = 0; i < staticBlocksCount; i++) {
         if (staticBlocks[i] != null) {
            
            // Blocks scaled 1.5624 or more on X get a larger probe: the sphere sits 1.0 above the
            // block's centre with radius 1.4. Normal blocks use 0.5 and 0.7.
            if (staticBlocks[i].transform.localScale.x >= 1.5624f) {
               blockCenter = new Vector3(staticBlocks[i].transform.position.x, staticBlocks[i].transform.position.y + 1.0f, staticBlocks[i].transform.position.z);
               overlapRadius = 1.4f;
            }
            else {
               blockCenter = new Vector3(staticBlocks[i].transform.position.x, staticBlocks[i].transform.position.y + 0.5f, staticBlocks[i].transform.position.z);
               overlapRadius = 0.7f;
            }
            
            
            // Only layer-12 blocks can be found here. Each one found is moved to layer 13 at once,
            // so it is never appended twice.
            Collider[] adjacentBlocks = Physics.OverlapSphere (blockCenter, overlapRadius, layerMask);
            if (adjacentBlocks != null) {
               foreach (Collider col in adjacentBlocks) {
                  col.gameObject.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                  staticBlocks[staticBlocksCount] = col.gameObject.transform.gameObject;
                  staticBlocksCount++;
                  col.transform.gameObject.layer = 13;
                }
            }
            staticBlocks[i].transform.gameObject.layer = 13;
            if (yieldCount >= 20) {
               yield return null;
               yieldCount = 0;
            }
            yieldCount += 1;
         }
      }
      // The delay per grid cell shrinks as more blocks stay put. For example, 200 static blocks
      // give 0.0003 × 300 = 0.09 s per cell, about 4.4 s over the 49 cells.
      waitTime = 0.0003f * (500 - staticBlocksCount);
      for (int xPos = -3; xPos <= 3; xPos++) {
         for (int zPos = -3; zPos <= 3; zPos++) {
            blockCenter = new Vector3(xPos, 0.0f, zPos);
            // The upward ray masked to layer 12 hits only unsupported blocks. They get the smaller
            // collider and gravity, and fall while the supported ones stay frozen.
            foreach (RaycastHit colBlock in Physics.RaycastAll (blockCenter, Vector3.up, 10.0f, layerMask)) {
               BoxCollider boxCollider = colBlock.transform.gameObject.GetComponent<BoxCollider>();
					boxCollider.size = colliderSmall;
               
               colBlock.rigidbody.isKinematic = false;
               colBlock.rigidbody.useGravity = true;
            }
            yield return new WaitForSeconds(waitTime);
         }
      }
      
      // Two seconds are allowed for falling blocks to land before everything is frozen again.
      yield return new WaitForSeconds(2.0f);
      
      yieldCount = 0;
      blockParentChildren = new GameObject[blockParent.gameObject.transform.childCount];
      childrenCount = 0;
      
      foreach (Transform child in blockParent.gameObject.transform) {
         blockParentChildren[childrenCount] = child.gameObject;
         childrenCount++;
      }
      
      // Fisher–Yates shuffle. Random.Range with integers excludes its maximum, so n + 1 makes r
      // range over 0…n. The restore pass below then runs over the blocks in random order.
      int n = blockParentChildren.Length - 1;
		while (n > 0) {
			int r = Random.Range(0, n + 1);
			GameObject tmp = blockParentChildren[n];
			blockParentChildren[n] = blockParentChildren[r];
			blockParentChildren[r] = tmp;
			n--;
		}
      
      AudioManager.instance.stopQuakeSound();
      
      for (int i = 0; i < blockParentChildren.Length; i++) {
			if (blockParentChildren[i] != null) {
				
				BL = (block) blockParentChildren[i].GetComponent("block");
				// Blocks tagged blockDestroy, blockOn, blockLast or blockActivated keep their tag.
				// Every other block with a block component is re-tagged with its blockTag.
				if (BL != null && blockParentChildren[i].tag != "blockDestroy" && blockParentChildren[i].tag != "blockOn" && blockParentChildren[i].tag != "blockLast" && blockParentChildren[i].tag != "blockActivated") {
					blockParentChildren[i].tag = BL.blockTag;
				}
				
				blockParentChildren[i].rigidbody.isKinematic = true;
				blockParentChildren[i].rigidbody.useGravity = false;
            blockParentChildren[i].layer = 12;
            blockParentChildren[i].rigidbody.constraints = ~RigidbodyConstraints.FreezePositionY;
            // The Y position is rounded to a whole unit so landed blocks sit on grid heights. For
            // example, 2.97 becomes 3.
            blockParentChildren[i].transform.position = new Vector3(blockParentChildren[i].transform.position.x, Mathf.Round(blockParentChildren[i].transform.position.y),blockParentChildren[i].transform.position.z);
				BoxCollider boxCollider = blockParentChildren[i].GetComponent<BoxCollider>();
				boxCollider.size = colliderDefault;
            
            if (yieldCount >= 20) {
               yield return null;
               yieldCount = 0;
            }
            yieldCount += 1;
            }
      }
      // The next fallAll finds no previous static blocks to release.
      staticBlocksCount = 0;
      // The game state is saved in every mode except clear mode.
      if (!isClearMode) {
         BM.saveGameState();
      }
      
   }
   
   public void startQuake() {
      StopCoroutine("startQuakeCo");
      StartCoroutine("startQuakeCo");
   }
   
   IEnumerator startQuakeCo() {
		// A quake cancels any fall in progress by name. Its own pass below resets every block, so
		// a half-finished fallAll leaves nothing behind.
		StopCoroutine("fallAll");
      AudioManager.instance.playQuakeSound();
      
      CP.startShake();
      
      if (isClearMode && addBlocksOn == 1) {
         CM.addBlocks();
      }
      
      // The per-cell delay grows with the number of blocks. For example, 250 children give 0.1 s
      // per cell, about 4.9 s over the 49 cells.
      waitTime = 0.0004f * blockParent.gameObject.transform.childCount;
      for (int xPos = -3; xPos <= 3; xPos++) {
         for (int zPos = -3; zPos <= 3; zPos++) {
            blockCenter = new Vector3(xPos, 0.0f, zPos);
            // No layer mask is used, so every collider above each cell is released, not only the
            // unsupported ones.
            foreach (RaycastHit colBlock in Physics.RaycastAll (blockCenter, Vector3.up, 10.0f)) {
               BoxCollider boxCollider = colBlock.transform.gameObject.GetComponent<BoxCollider>();
					boxCollider.size = colliderSmall;
               
               colBlock.rigidbody.constraints = ~RigidbodyConstraints.FreezePositionY;
               colBlock.rigidbody.isKinematic = false;
               colBlock.rigidbody.useGravity = true;
            }
            yield return new WaitForSeconds(waitTime);
         }
      }
      
      yield return new WaitForSeconds(2.0f);
      
      yieldCount = 0;
      blockParentChildren = new GameObject[blockParent.gameObject.transform.childCount];
      childrenCount = 0;
      
      foreach (Transform child in blockParent.gameObject.transform) {
         blockParentChildren[childrenCount] = child.gameObject;
         childrenCount++;
      }
      
      int n = blockParentChildren.Length - 1;
		while (n > 0) {
			int r = Random.Range(0, n + 1);
			GameObject tmp = blockParentChildren[n];
			blockParentChildren[n] = blockParentChildren[r];
			blockParentChildren[r] = tmp;
			n--;
		}
      
      AudioManager.instance.stopQuakeSound();
      
      for (int i = 0; i < blockParentChildren.Length; i++) {
			if (blockParentChildren[i] != null) {
				
				BL = (block) blockParentChildren[i].GetComponent("block");
				if (BL != null && blockParentChildren[i].tag != "blockDestroy" && blockParentChildren[i].tag != "blockOn" && blockParentChildren[i].tag != "blockLast" && blockParentChildren[i].tag != "blockActivated") {
					blockParentChildren[i].tag = BL.blockTag;
				}
				
				blockParentChildren[i].rigidbody.isKinematic = true;
				blockParentChildren[i].rigidbody.useGravity = false;
            blockParentChildren[i].layer = 12;
            blockParentChildren[i].rigidbody.constraints = ~RigidbodyConstraints.FreezePositionY;
            blockParentChildren[i].transform.position = new Vector3(blockParentChildren[i].transform.position.x, Mathf.Round(blockParentChildren[i].transform.position.y),blockParentChildren[i].transform.position.z);
				BoxCollider boxCollider = blockParentChildren[i].GetComponent<BoxCollider>();
				boxCollider.size = colliderDefault;
            
            if (yieldCount >= 20) {
               yield return null;
               yieldCount = 0;
            }
            yieldCount += 1;
            }
      }
      
      // The shake starts winding down only after all blocks are restored. cameraParent resets
      // itself once the fade completes.
      CP.shakeFade = true;
      
      if (!isClearMode) {
         BM.saveGameState();
      }
      
      Debug.Log ("STOP");
   }
   
   public void countBlocks(bool forFalling, int addBlocks) {
      StartCoroutine (countBlocksCo (forFalling, addBlocks));
   }
   
   IEnumerator countBlocksCo(bool forFalling, int addBlocks) {
      yieldCount = 0;
      blockCount = 0;
      // A block tagged blockLarge counts as 8 units and any other child counts as 1. The loop
      // yields every 50 children.
      foreach (Transform child in blockParent.gameObject.transform) {
         if (child.gameObject.tag == "blockLarge") {
            blockCount += 8;
         }
         else {
            blockCount += 1;
         }
         if (yieldCount >= 50) {
            yield return null;
            yieldCount = 0;
         }
         yieldCount += 1;
      }
      
      // One unit or none left counts as a finished board. The score shows 100 at the three-digit
      // mark position and the game ends. FW is set only if a "fireWorks" object exists.
      if (blockCount <= 1) {
         blockCount = 100;
         guiPercentageMark.transform.position = guiPercentageMarkTriple;
         guiPercentage.guiText.text = blockCount.ToString();
         guiEndYourScoreScore.guiText.text = blockCount.ToString() + "%";
         
         WordManager.instance.endGame = true;
         WordManager.instance.highScores();
         FW.startFireworks();
      }
      
      else {
         // The score is the share of 490 units cleared, plus one. For example, 245 units give 0.5,
         // then 50, then 51. A full 490 gives 1. Results are capped at 99 so only the finish
         // branch shows 100.
         blockCount = blockCount / (500 - 10);
         blockCount = Mathf.Round((1.0f - blockCount) * 100);
         blockCount = blockCount + 1;
         
         if (blockCount >= 99) {
            blockCount = 99;
         }
         
         // One-digit scores use the single-digit mark position. All other scores below 100 use the
         // double position.
         if (blockCount <= 9) {
            guiPercentageMark.transform.position = guiPercentageMarkSingle;
         }
         else  {
            guiPercentageMark.transform.position = guiPercentageMarkDouble;
         }
         
         guiPercentage.guiText.text = blockCount.ToString();
         guiEndYourScoreScore.guiText.text = blockCount.ToString() + "%";
         WordManager.instance.highScores();
         
         if (forFalling) {
            tagBottomLevel(addBlocks);
         }
      }
   }
}
