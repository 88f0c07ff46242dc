/*
 * Drops game blocks into a 7 by 7 grid of columns and watches how high the stacks get. Each drop
 * first calls getColumn, which raycasts down into every cell, picks the cell with the longest
 * drop, counts how many cells reach certain heights and drives the topLine warning or game over
 * from those counts. The block falls under physics for 2 seconds, then setBlockN freezes it, snaps
 * its height to a whole number and parents it under blockParent. The last block of each batch of
 * three also saves the game state through BlockManager. At game over, endGame repaints the grid
 * row by row from the top and then presses the pause button component.
 */
using UnityEngine;
using System.Collections;

public class ClearManager : MonoBehaviour 
{	
	public GameObject block;
	
	/// <summary>
	/// Static, so it is shared by every ClearManager instance; Start fills it by tag and each
	/// setBlockN reparents settled blocks under it.
	/// </summary>
	private static GameObject blockParent;
	private BlockManager BM;
	
	/// <summary>
	/// One field per drop slot. Within a batch the next block spawns 1.6 seconds after the previous
	/// one, before that one's 2-second settle timer fires, so each pending setBlockN needs its own
	/// reference.
	/// </summary>
	private GameObject newBlock1;
	private GameObject newBlock2;
	private GameObject newBlock3;
	private GameObject newBlock4;
	private GameObject newBlock5;
	private GameObject newBlock6;
	private GameObject newBlock7;
	private GameObject newBlock8;
	private GameObject newBlock9;
	
	/// <summary>
	/// Scratch values for getColumn: the raycast distance of the current cell and the longest hit
	/// found so far.
	/// </summary>
	private float hitDistance;
	private float columnDistance;
	
	/// <summary>
	/// Count of grid cells whose raycast hit lies within 4.5, 5.5, 6.5 and 7.5 units below y = 15,
	/// that is whose top surface is at or above y = 10.5, 9.5, 8.5 and 7.5; reset on every
	/// getColumn call.
	/// </summary>
	private int levelCount11;
	private int levelCount10;
	private int levelCount9;
	private int levelCount8;
	
	/// <summary>
	/// Cell chosen by the latest getColumn call; each addBlockN reads it right after calling
	/// getColumn.
	/// </summary>
	private float startPosX = 0.0f;
	private float startPosZ = 0.0f;
	private Vector3 columnCenter;
	private RaycastHit hit;
	
	private GameObject topLine;
	private topLine TL;
	
	/// <summary>
	/// Set by getColumn when the grid is full enough; nothing in this class clears it, so from then
	/// on no addBlockN spawns anything.
	/// </summary>
	private bool gameOver = false;
	
	private GameObject pauseButton;
	private buttonPause BP;
	
	public Material blockPause;
	
	/// <summary>
	/// Guards endGame so the repaint runs once even if several getColumn calls each start it.
	/// </summary>
	private bool endGameOn = false;
	
	/// <summary>
	/// Points at the block component of whichever block was spawned last.
	/// </summary>
	private block BL;
	
	private BoxCollider boxCollider1;
	private BoxCollider boxCollider2;
	private BoxCollider boxCollider3;
	private BoxCollider boxCollider4;
	private BoxCollider boxCollider5;
	private BoxCollider boxCollider6;
	private BoxCollider boxCollider7;
	private BoxCollider boxCollider8;
	private BoxCollider boxCollider9;
	/// <summary>
	/// A falling block uses the narrower colliderSmall on its first two axes; setBlockN restores
	/// the 1.28 cube when it settles.
	/// </summary>
	private Vector3 colliderSmall = new Vector3(1f, 1f, 1.28f);
	private Vector3 colliderDefault = new Vector3(1.28f, 1.28f, 1.28f);
	
	/// <summary>
	/// Selects which three drop slots the next addBlocks call uses; cycles 1, 2, 3, 1.
	/// </summary>
	private int addBlocksCount = 1;
	
	/// <summary>
	/// False until the first getColumn finishes, so the scan scheduled by Start can color the top
	/// line but can never end the game.
	/// </summary>
	private bool isStarted = false;

	// Use this for initialization
	void Start () 
	{
		// These lookups assume the tagged and named objects exist in the scene when Start runs.
		blockParent = GameObject.FindWithTag("blockParent");
		BM = (BlockManager)blockParent.GetComponent("BlockManager");
		
		topLine = GameObject.Find("topLine");
		TL = (topLine)topLine.transform.GetComponent("topLine");
		
		pauseButton = GameObject.FindWithTag("pauseButton");
		BP = (buttonPause)pauseButton.GetComponent("buttonPause");
		
		// Runs the first scan half a second after Start; it only updates the top line because
		// isStarted is still false.
		Invoke("getColumn", 0.5f);
	}
	
	public void addBlocks()
	{
		// Schedules three drops 1.6 seconds apart; for example the first call drops blocks 1 to 3
		// at 0.1, 1.7 and 3.3 seconds, and they settle at 2.1, 3.7 and 5.3 seconds.
		if(addBlocksCount == 1)
		{
			Invoke("addBlock1", 0.1f);
			Invoke("addBlock2", 1.7f);
			Invoke("addBlock3", 3.3f);
		}
		else if(addBlocksCount == 2)
		{
			Invoke("addBlock4", 0.1f);
			Invoke("addBlock5", 1.7f);
			Invoke("addBlock6", 3.3f);
		}
		else if(addBlocksCount == 3)
		{
			Invoke("addBlock7", 0.1f);
			Invoke("addBlock8", 1.7f);
			Invoke("addBlock9", 3.3f);
		}
		
		// Wraps after 3 so the fourth call reuses slots 1 to 3.
		addBlocksCount = addBlocksCount + 1;
			
		if(addBlocksCount > 3)
		{
			addBlocksCount = 1;
		}
	}
	
	private void addBlock1()
	{
		// Rescans before each drop so the block goes to a column chosen from the stacks as they
		// stand now, and so a full grid sets gameOver before anything spawns.
		getColumn();
		
		if(gameOver == false)
		{
			// Spawns at the scan height, 15, above the chosen cell.
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock1 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock1.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			// Dynamic and gravity-driven while falling, on layer 14 until setBlock1 switches it to
			// 12.
			newBlock1.rigidbody.isKinematic = false;
			newBlock1.rigidbody.useGravity = true;
			newBlock1.layer = 14;
			
			boxCollider1 = newBlock1.GetComponent<BoxCollider>();
			boxCollider1.size = colliderSmall;
			
			// Turns on soundOn in the new block's block component.
			BL = (block)newBlock1.GetComponent("block");
			BL.soundOn = true;
		
			// Two seconds of fall before the block is frozen; setBlock1 is not scheduled when
			// gameOver stopped the spawn.
			Invoke("setBlock1", 2f);
		}
	}
	
	private void setBlock1()
	{
		// Each step re-checks the reference because the block may have been destroyed during the
		// 2-second wait; Unity's equality then reports it as null and the step is skipped.
		if(newBlock1 != null)
		{
			newBlock1.rigidbody.isKinematic = true;
		}
		
		if(newBlock1 != null)
		{
			newBlock1.rigidbody.useGravity = false;
		}
		
		if(newBlock1 != null)
		{
			// Snaps height to a whole number so stacks sit on the integer levels that getColumn's
			// thresholds and endGame's rows use; for example y = 2.97 becomes 3.
			newBlock1.transform.position = new Vector3(newBlock1.transform.position.x, Mathf.Round(newBlock1.transform.position.y), 
													   newBlock1.transform.position.z);
		}
	
		if(newBlock1 != null)
		{
			newBlock1.transform.parent = blockParent.transform;
		}
		
		if(newBlock1 != null)
		{
			newBlock1.layer = 12;
		}
		
		if(newBlock1 != null)
		{
			// Back to the full 1.28 cube once the block is at rest.
			boxCollider1.size = colliderDefault;
		}
	}
	
	/// <summary>
	/// Same steps as addBlock1 for slot 2; addBlock3 through addBlock9 repeat the pattern with
	/// their own fields.
	/// </summary>
	private void addBlock2()
	{
		getColumn();
		
		if(gameOver == false)
		{
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock2 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock2.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock2.rigidbody.isKinematic = false;
			newBlock2.rigidbody.useGravity = true;
			newBlock2.layer = 14;
			
			boxCollider2 = newBlock2.GetComponent<BoxCollider>();
			boxCollider2.size = colliderSmall;
			
			BL = (block)newBlock2.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock2", 2f);
		}
	}
	
	private void setBlock2()
	{
		if(newBlock2 != null)
		{
			newBlock2.rigidbody.isKinematic = true;
		}
		
		if(newBlock2 != null)
		{
			newBlock2.rigidbody.useGravity = false;
		}
		
		if(newBlock2 != null)
		{
			newBlock2.transform.position = new Vector3(newBlock2.transform.position.x, Mathf.Round(newBlock2.transform.position.y), 
													   newBlock2.transform.position.z);
		}
	
		if(newBlock2 != null)
		{
			newBlock2.transform.parent = blockParent.transform;
		}
		
		if(newBlock2 != null)
		{
			newBlock2.layer = 12;
		}
		
		if(newBlock2 != null)
		{
			boxCollider2.size = colliderDefault;
		}
	}
	
	private void addBlock3()
	{
		getColumn();
		
		if(gameOver == false)
		{	
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock3 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock3.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock3.rigidbody.isKinematic = false;
			newBlock3.rigidbody.useGravity = true;
			newBlock3.layer = 14;
			
			boxCollider3 = newBlock3.GetComponent<BoxCollider>();
			boxCollider3.size = colliderSmall;
			
			BL = (block)newBlock3.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock3", 2f);
		}
	}
	
	private void setBlock3()
	{
		if(newBlock3 != null)
		{
			newBlock3.rigidbody.isKinematic = true;
		}
		
		if(newBlock3 != null)
		{
			newBlock3.rigidbody.useGravity = false;
		}
		
		if(newBlock3 != null)
		{
			newBlock3.transform.position = new Vector3(newBlock3.transform.position.x, Mathf.Round(newBlock3.transform.position.y), 
												   newBlock3.transform.position.z);
		}
	
		if(newBlock3 != null)
		{
			newBlock3.transform.parent = blockParent.transform;
		}
		
		if(newBlock3 != null)
		{
			newBlock3.layer = 12;
		}
		
		if(newBlock3 != null)
		{
			boxCollider3.size = colliderDefault;
		}
		
		// Saves through BlockManager after the third block of the batch, even if that block was
		// destroyed before settling.
		BM.saveGameState();
	}
	
	private void addBlock4()
	{
		getColumn();
		
		if(gameOver == false)
		{
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock4 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock4.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock4.rigidbody.isKinematic = false;
			newBlock4.rigidbody.useGravity = true;
			newBlock4.layer = 14;
			
			boxCollider4 = newBlock4.GetComponent<BoxCollider>();
			boxCollider4.size = colliderSmall;
			
			BL = (block)newBlock4.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock4", 2f);
		}
	}
	
	private void setBlock4()
	{
		if(newBlock4 != null)
		{
			newBlock4.rigidbody.isKinematic = true;
		}
		
		if(newBlock4 != null)
		{
			newBlock4.rigidbody.useGravity = false;
		}
		
		if(newBlock4 != null)
		{
			newBlock4.transform.position = new Vector3(newBlock4.transform.position.x, Mathf.Round(newBlock4.transform.position.y), 
													   newBlock4.transform.position.z);
		}
	
		if(newBlock4 != null)
		{
			newBlock4.transform.parent = blockParent.transform;
		}
		
		if(newBlock4 != null)
		{
			newBlock4.layer = 12;
		}
		
		if(newBlock4 != null)
		{
			boxCollider4.size = colliderDefault;
		}
	}
	
	private void addBlock5()
	{
		getColumn();
		
		if(gameOver == false)
		{
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock5 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock5.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock5.rigidbody.isKinematic = false;
			newBlock5.rigidbody.useGravity = true;
			newBlock5.layer = 14;
			
			boxCollider5 = newBlock5.GetComponent<BoxCollider>();
			boxCollider5.size = colliderSmall;
			
			BL = (block)newBlock5.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock5", 2f);
		}
	}
	
	private void setBlock5()
	{
		if(newBlock5 != null)
		{
			newBlock5.rigidbody.isKinematic = true;
		}
		
		if(newBlock5 != null)
		{
			newBlock5.rigidbody.useGravity = false;
		}
		
		if(newBlock5 != null)
		{
			newBlock5.transform.position = new Vector3(newBlock5.transform.position.x, Mathf.Round(newBlock5.transform.position.y), 
													   newBlock5.transform.position.z);
		}
	
		if(newBlock5 != null)
		{
			newBlock5.transform.parent = blockParent.transform;
		}
		
		if(newBlock5 != null)
		{
			newBlock5.layer = 12;
		}
		
		if(newBlock5 != null)
		{
			boxCollider5.size = colliderDefault;
		}
	}
	
	private void addBlock6()
	{
		getColumn();
		
		if(gameOver == false)
		{
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock6 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock6.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock6.rigidbody.isKinematic = false;
			newBlock6.rigidbody.useGravity = true;
			newBlock6.layer = 14;
			
			boxCollider6 = newBlock6.GetComponent<BoxCollider>();
			boxCollider6.size = colliderSmall;
			
			BL = (block)newBlock6.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock6", 2f);
		}
	}
	
	private void setBlock6()
	{
		if(newBlock6 != null)
		{
			newBlock6.rigidbody.isKinematic = true;
		}
		
		if(newBlock6 != null)
		{
			newBlock6.rigidbody.useGravity = false;
		}
		
		if(newBlock6 != null)
		{
			newBlock6.transform.position = new Vector3(newBlock6.transform.position.x, Mathf.Round(newBlock6.transform.position.y), 
													   newBlock6.transform.position.z);
		}
	
		if(newBlock6 != null)
		{
			newBlock6.transform.parent = blockParent.transform;
		}
		
		if(newBlock6 != null)
		{
			newBlock6.layer = 12;
		}
		
		if(newBlock6 != null)
		{
			boxCollider6.size = colliderDefault;
		}
		
		// Last block of the second batch, so the state is saved here as after setBlock3.
		BM.saveGameState();
	}
	
	private void addBlock7()
	{
		getColumn();
		
		if(gameOver == false)
		{	
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock7 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock7.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock7.rigidbody.isKinematic = false;
			newBlock7.rigidbody.useGravity = true;
			newBlock7.layer = 14;
			
			boxCollider7 = newBlock7.GetComponent<BoxCollider>();
			boxCollider7.size = colliderSmall;
			
			BL = (block)newBlock7.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock7", 2f);
		}
	}
	
	private void setBlock7()
	{
		if(newBlock7 != null)
		{
			newBlock7.rigidbody.isKinematic = true;
		}
		
		if(newBlock7 != null)
		{
			newBlock7.rigidbody.useGravity = false;
		}
		
		if(newBlock7 != null)
		{
			newBlock7.transform.position = new Vector3(newBlock7.transform.position.x, Mathf.Round(newBlock7.transform.position.y), 
													   newBlock7.transform.position.z);
		}
	
		if(newBlock7 != null)
		{
			newBlock7.transform.parent = blockParent.transform;
		}
		
		if(newBlock7 != null)
		{
			newBlock7.layer = 12;
		}
		
		if(newBlock7 != null)
		{
			boxCollider7.size = colliderDefault;
		}
	}
	
	private void addBlock8()
	{
		getColumn();
		
		if(gameOver == false)
		{
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock8 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock8.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock8.rigidbody.isKinematic = false;
			newBlock8.rigidbody.useGravity = true;
			newBlock8.layer = 14;
			
			boxCollider8 = newBlock8.GetComponent<BoxCollider>();
			boxCollider8.size = colliderSmall;
			
			BL = (block)newBlock8.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock8", 2f);
		}
	}
	
	private void setBlock8()
	{
		if(newBlock8 != null)
		{
			newBlock8.rigidbody.isKinematic = true;
		}
		
		if(newBlock8 != null)
		{
			newBlock8.rigidbody.useGravity = false;
		}
		
		if(newBlock8 != null)
		{
			newBlock8.transform.position = new Vector3(newBlock8.transform.position.x, Mathf.Round(newBlock8.transform.position.y), 
													   newBlock8.transform.position.z);
		}
	
		if(newBlock8 != null)
		{
			newBlock8.transform.parent = blockParent.transform;
		}
		
		if(newBlock8 != null)
		{
			newBlock8.layer = 12;
		}
		
		if(newBlock8 != null)
		{
			boxCollider8.size = colliderDefault;
		}
	}
	
	private void addBlock9()
	{
		getColumn();
		
		if(gameOver == false)
		{	
			Vector3 pos = new Vector3(startPosX, 15.0f, startPosZ);
		
			newBlock9 = (GameObject)Instantiate(block, pos, Quaternion.identity);
			newBlock9.transform.eulerAngles = new Vector3(270f, 0f, 0f);
			newBlock9.rigidbody.isKinematic = false;
			newBlock9.rigidbody.useGravity = true;
			newBlock9.layer = 14;
			
			boxCollider9 = newBlock9.GetComponent<BoxCollider>();
			boxCollider9.size = colliderSmall;
			
			BL = (block)newBlock9.GetComponent("block");
			BL.soundOn = true;
		
			Invoke("setBlock9", 2f);
		}
	}
	
	private void setBlock9()
	{
		if(newBlock9 != null)
		{
			newBlock9.rigidbody.isKinematic = true;
		}
		
		if(newBlock9 != null)
		{
			newBlock9.rigidbody.useGravity = false;
		}
		
		if(newBlock9 != null)
		{
			newBlock9.transform.position = new Vector3(newBlock9.transform.position.x, Mathf.Round(newBlock9.transform.position.y), 
													   newBlock9.transform.position.z);
		}
	
		if(newBlock9 != null)
		{
			newBlock9.transform.parent = blockParent.transform;
		}
		
		if(newBlock9 != null)
		{
			newBlock9.layer = 12;
		}
		
		if(newBlock9 != null)
		{
			boxCollider9.size = colliderDefault;
		}
		
		// The third batch ends here and saves the state as well.
		BM.saveGameState();
	}
	
	private void getColumn()
	{
		// Starts at 0 so the first cell with a hit is always taken; the >= test then gives ties to
		// the later cell in scan order, larger x first, then larger z.
		columnDistance = 0f;
		
		levelCount11 = 0;
		levelCount10 = 0;
		levelCount9 = 0;
		levelCount8 = 0;
		
		// Scans the 49 integer cells with x and z from -3 to 3, casting 16 units down from y = 15,
		// which reaches y = -1.
		for(int i = -3; i <= 3; i++)
		{
			for(int j = -3; j <= 3; j++)
			{
				columnCenter = new Vector3(i, 15.0f, j);

				if(Physics.Raycast(columnCenter, Vector3.up * -1, out hit, 16f))
				{
					hitDistance = hit.distance;

					// A longer drop means a lower stack, so the block goes to the lowest column.
					if(hitDistance >= columnDistance)
					{
						columnDistance = hitDistance;
						startPosX = i;
						startPosZ = j;
					}
					
					// Worked example: a stack whose top is at y = 10 gives a hit distance of 5,
					// which counts toward levelCount10, 9 and 8 but not 11.
					if(hitDistance <= 4.0f + 0.5f)
					{
						levelCount11 = levelCount11 + 1;
					}
					
					if(hitDistance <= 4.0f + 1.5f)
					{
						levelCount10 = levelCount10 + 1;
					}
					
					if(hitDistance <= 4.0 + 2.5f)
					{
						levelCount9 = levelCount9 + 1;
					}
					
					if(hitDistance <= 4.0 + 3.5f)
					{
						levelCount8 = levelCount8 + 1;
					}
				}
				else
				{
					// A cell with no hit inside 16 units is taken as a drop of 15 and becomes the
					// choice; a later cell with at least that distance, or another miss, still
					// replaces it.
					columnDistance = 15f;
					startPosX = i;
					startPosZ = j;
				}
			}
		}
		
		// Game over once all 49 cells reach y = 9.5, but not on the first scan; if any cell
		// already reaches 10.5, the repaint waits 2 more seconds through delayEndGame.
		if(levelCount10 >= 49 && isStarted == true)
		{
			gameOver = true;
			
			if(levelCount11 >= 1)
			{
				StartCoroutine("delayEndGame");
			}
			else
			{
				StartCoroutine("endGame");
			}
			
			// Only moves topLine out of scaleStep -1; a value already at 0 or beyond is left
			// alone.
			if(TL.scaleStep == -1)
			{
				TL.colorRamp = 1f;
				TL.scaleStep = 0;
			}
		}
		else if(levelCount10 >= 26)
		{
			// More than half of the cells, 26 of 49, at y = 9.5 or above sets the wait to 1.
			TL.colorRampWait = 1f;
			
			if(TL.scaleStep == -1)
			{
				TL.colorRamp = 1f;
				TL.scaleStep = 0;
			}
		}
		else if(levelCount10 >= 1 || levelCount9 > 49)
		{
			// At least one cell at 9.5 or above gives a wait of 0.4 and starts scaleStep without
			// touching colorRamp.
			TL.colorRampWait = 0.4f;
			
			if(TL.scaleStep == -1)
			{
				TL.scaleStep = 0;
			}
		}
		else
		{
			// No cell is tall enough, so the wait value is cleared.
			TL.colorRampWait = 0f;
		}
		
		isStarted = true;
	}
	
	IEnumerator delayEndGame()
	{
		// Adds 2 seconds before the repaint when a stack already reaches y = 10.5.
		yield return new WaitForSeconds(2f);
		
		StartCoroutine("endGame");
	}
	
	private IEnumerator endGame()
	{
		if(endGameOn == false)
		{
			// Set before the first yield, so a second start during the loop finds it true and
			// returns at once.
			endGameOn = true;
			
			// Walks rows 9 down to 0, top first; each row casts seven rays at height level + 0.5
			// along +z from z = -5 for 10 units, covering z -5 to 5 at x = -3 to 3.
			int level = 9;
			
			while(level >= 0)
			{
				float col = 0f;
				float levelNum = level;

				while(col < 7f)
				{
					RaycastHit[] levelBlocks;

					levelBlocks = Physics.RaycastAll(new Vector3(-3f + col, levelNum + 0.5f, -5f), Vector3.forward, 10f);

					foreach(RaycastHit levelBlock in levelBlocks)
					{
						// No layer filter, so every collider the ray crosses has its renderer
						// repainted.
						levelBlock.transform.renderer.material = blockPause;
					}

					col = col + 1;
				}
				
				AudioManager.instance.playBlockSound();

				// 0.15 seconds per row, so ten rows take 1.5 seconds before the pause button is
				// pressed.
				yield return new WaitForSeconds(0.15f);

				level = level - 1;
			}
			
			// Hands off to the pause button component with 2 once every row is repainted.
			BP.buttonPress(2);
		}
	}
}
