/*
 * Saves and restores the block layout of the current mode (Clear, Panic or Chill) as one character
 * per grid cell in a string held by GameManager. Awake picks the mode from the loaded scene's
 * name, fills the character-to-value legend, and for the "...Load" scenes rebuilds the blocks at
 * once. saveGameState restarts a coroutine that blanks the mode's string and writes each child
 * block's savedKey at the index formed from its rounded coordinates. The work is spread over
 * several frames, and GameManager.SaveGame runs at the end. loadGameState reads those characters
 * back: it destroys empty cells, sets savedBlock on the rest, and swaps some cells for large
 * blocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockManager : MonoBehaviour {

	public GameObject blockLevel;
	public GameObject blockLarge;
	public Material blockMaterial;
	public Material blockOnMaterial;
	public Material blockBoomMaterial;
	public Material blockDestroyMaterial;
	GameObject blockParent;
	string stringX;
	string stringY;
	string stringZ;	
	string stringXYZ;
	int blockXYZ;
	int outInt;
	string savedKey;
	float savedBlock;
	string thisMode;
	/// <summary>
	/// Maps each save character to the savedBlock value it restores. loadGameState reads it, so it
	/// must be filled before any load.
	/// </summary>
	Dictionary <string, float> savedLegend = new Dictionary <string, float>();
	/// <summary>
	/// Blocks handled since the save coroutine last yielded a frame.
	/// </summary>
	int yieldCount;
	/// <summary>
	/// Snapshot of blockParent's children, taken at the start of each save.
	/// </summary>
	GameObject[] blockParentChildren;
	int childrenCount;

	/// <summary>
	/// The parent is found by tag and the legend is loaded before loadGameState runs, since loading
	/// needs both. If the scene name matches none of the six, thisMode stays null, and no save
	/// string is written or read.
	/// </summary>
	void Awake () {
		blockParent = GameObject.FindWithTag("blockParent");
		loadLegend();
		if (Application.loadedLevelName == "WordsClear") {
			thisMode = "Clear";
		} else if (Application.loadedLevelName == "WordsPanic") {
			thisMode = "Panic";
		} else if (Application.loadedLevelName == "WordsChill") {
			thisMode = "Chill";
		}
		if (Application.loadedLevelName == "WordsClearLoad") {
			thisMode = "Clear";
			loadGameState();
		} else if (Application.loadedLevelName == "WordsPanicLoad") {
			thisMode = "Panic";
			loadGameState();
		} else if (Application.loadedLevelName == "WordsChillLoad") {
			thisMode = "Chill";
			loadGameState();
		}
	}

	void Start () {
		
	}
	
	/// <summary>
	/// Stops any save still running and starts again from a blank string, so overlapping requests
	/// never write into one half-built string. The coroutine is started by name so that
	/// StopCoroutine by name can stop it.
	/// </summary>
	public void saveGameState () {
		StopCoroutine("saveGameStateCo");
		StartCoroutine("saveGameStateCo");
	}
	
	IEnumerator saveGameStateCo () {
		yieldCount = 0;
		if (thisMode == "Clear") {
			// Resets the mode's string to all "_" characters, meaning every cell is empty, before
			// filling in the cells that have blocks.
			GameManager.instance.saveStringClear = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
		} else if (thisMode == "Panic") {
			GameManager.instance.saveStringPanic = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
		} else if (thisMode == "Chill") {
			GameManager.instance.saveStringChill = "________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________";
		}
		// Children are copied into an array first, so the loop works on a fixed list across the
		// frames it yields and while it destroys duplicates.
		blockParentChildren = new GameObject[blockParent.gameObject.transform.childCount];
		childrenCount = 0;
		foreach (Transform child in blockParent.gameObject.transform) {
			blockParentChildren[childrenCount] = child.gameObject;
			childrenCount += 1;
		}
		for (int b = 0; b < blockParentChildren.Length; b++) {
			// Entries destroyed since the snapshot compare equal to null under Unity's object
			// rules and are skipped.
			if (blockParentChildren[b] != null) {
				block BL = blockParentChildren[b].GetComponent("block") as block;
				if (BL != null) {
					// A large block sits half a cell further along x and z. Subtracting 0.5 gives
					// the cell loadGameState uses, which adds 0.5 back when it rebuilds the large
					// block. For example, x = 3.5 is written as 3.
					if (blockParentChildren[b].transform.localScale.x >= 1.5624f) {
						stringX = Mathf.Round(blockParentChildren[b].transform.localPosition.x - 0.5f).ToString();
						stringY = Mathf.Round(blockParentChildren[b].transform.localPosition.y).ToString();
						stringZ = Mathf.Round(blockParentChildren[b].transform.localPosition.z - 0.5f).ToString();						
					} else {
						stringX = Mathf.Round(blockParentChildren[b].transform.localPosition.x).ToString();
						stringY = Mathf.Round(blockParentChildren[b].transform.localPosition.y).ToString();
						stringZ = Mathf.Round(blockParentChildren[b].transform.localPosition.z).ToString();					
					}
					// The index is the rounded coordinates written one after another, e.g. (3, 1,
					// 7) gives "317" and cell 317. A negative coordinate such as "3-17" fails to
					// parse, or parses below 0 as "-317" does, and maps to 700. Only indexes up to
					// 697 are written.
					stringXYZ = stringX + stringY + stringZ;
					if (int.TryParse(stringXYZ, out outInt) && outInt >= 0) { blockXYZ = int.Parse(stringXYZ); }
					else { blockXYZ = 700; }
					// Only a one-character key keeps the string aligned. The legend also holds
					// only one-character keys.
					savedKey = BL.savedKey;
					if (thisMode == "Clear" && blockXYZ <= 697) {
						// A cell already claimed means another block shares these coordinates, so
						// this one is destroyed and the cell keeps the first block's key. Remove
						// followed by Insert keeps the string length and every other index fixed
						// only while savedKey is exactly one character.
						if (GameManager.instance.saveStringClear.Substring(blockXYZ, 1) != "_") { Destroy(blockParentChildren[b].gameObject); }
						else {
							GameManager.instance.saveStringClear = GameManager.instance.saveStringClear.Remove(blockXYZ, 1);
							GameManager.instance.saveStringClear = GameManager.instance.saveStringClear.Insert(blockXYZ, savedKey);
						}
					} else if (thisMode == "Panic" && blockXYZ <= 697) {
						if (GameManager.instance.saveStringPanic.Substring(blockXYZ, 1) != "_") { Destroy(blockParentChildren[b].gameObject); }
						else {
							GameManager.instance.saveStringPanic = GameManager.instance.saveStringPanic.Remove(blockXYZ, 1);
							GameManager.instance.saveStringPanic = GameManager.instance.saveStringPanic.Insert(blockXYZ, savedKey);
						}
					} else if (thisMode == "Chill" && blockXYZ <= 697) {
						if (GameManager.instance.saveStringChill.Substring(blockXYZ, 1) != "_") { Destroy(blockParentChildren[b].gameObject); }
						else {
							GameManager.instance.saveStringChill = GameManager.instance.saveStringChill.Remove(blockXYZ, 1);
							GameManager.instance.saveStringChill = GameManager.instance.saveStringChill.Insert(blockXYZ, savedKey);
						}
					}
				}
				// After about 50 non-null entries it waits one frame. The first frame handles 51
				// and each later frame 50, which spreads a large save over several frames.
				if (yieldCount >= 50) { yield return null; yieldCount = 0; }
				yieldCount += 1;
			}
		}
		// Runs only after every block has been written, so the stored string is complete.
		GameManager.instance.SaveGame();
	}
	
	/// <summary>
	/// Needs a string of the current mode already in GameManager, and a child block at each
	/// position to be restored.
	/// </summary>
	public void loadGameState () {
		foreach (Transform child in blockParent.gameObject.transform) {
			block BL = child.GetComponent("block") as block;
			stringX = Mathf.Round(child.transform.localPosition.x).ToString();
			stringY = Mathf.Round(child.transform.localPosition.y).ToString();
			stringZ = Mathf.Round(child.transform.localPosition.z).ToString();
			stringXYZ = stringX + stringY + stringZ;
			// Every child's coordinates must join into a valid non-negative index within the
			// string. Otherwise int.Parse or Substring throws.
			blockXYZ = int.Parse(stringXYZ);
			if (thisMode == "Clear") {
				savedKey = GameManager.instance.saveStringClear.Substring(blockXYZ, 1);
			} else if (thisMode == "Panic") {
				savedKey = GameManager.instance.saveStringPanic.Substring(blockXYZ, 1);
			} else if (thisMode == "Chill") {
				savedKey = GameManager.instance.saveStringChill.Substring(blockXYZ, 1);
			}
			if (savedKey == "_") {
				// Unity's Destroy takes effect at the end of the frame, so removing children here
				// does not break the foreach over the transform.
				Destroy(child.gameObject);
			} else {
				// Any character other than "_" must be a legend key, or the dictionary lookup
				// throws.
				savedBlock = savedLegend[savedKey];
				// "1" and the uppercase letters mark cells that hold a large block. Their
				// lowercase and "0" forms carry the same value but keep the existing small block.
				if (savedKey == "1" || savedKey == "A" || savedKey == "B" || savedKey == "C" || savedKey == "D" || savedKey == "E" || savedKey == "F" || savedKey == "G" || savedKey == "H" || savedKey == "I" || savedKey == "J" || savedKey == "K" || savedKey == "L" || savedKey == "M" || savedKey == "N" || savedKey == "O" || savedKey == "P" || savedKey == "Q" || savedKey == "R" || savedKey == "S" || savedKey == "T" || savedKey == "U" || savedKey == "V" || savedKey == "W" || savedKey == "X" || savedKey == "Y" || savedKey == "Z") {
					// Uses the world position plus 0.5 on x and z, the reverse of the offset taken
					// off when saving. The new block has no parent yet, so it is not added to the
					// children being enumerated.
					Vector3 blockLargeVectorPosition = new Vector3(child.transform.position.x + 0.5f, child.transform.position.y, child.transform.position.z + 0.5f);
					GameObject instantiatedBlock = Instantiate(blockLarge, blockLargeVectorPosition, Quaternion.identity) as GameObject;
					instantiatedBlock.transform.eulerAngles = new Vector3(270, 0, 0);
					block BLnew = instantiatedBlock.GetComponent("block") as block;
					BLnew.savedBlock = savedBlock;
					Destroy(child.gameObject);
				} else {
					BL.savedBlock = savedBlock;
				}
			}
		}
		// Once the enumeration is done, every object tagged "blockLarge" is moved under
		// blockParent, so the next save finds it there.
		GameObject[] largeLetterBlocksList = GameObject.FindGameObjectsWithTag("blockLarge");
		foreach (GameObject b in largeLetterBlocksList) {
			b.transform.parent = blockParent.transform;
		}
	}
	
	/// <summary>
	/// Dictionary.Add throws on a repeated key, so this must run only once per instance, as Awake
	/// does. Each key also appears only once in the list.
	/// </summary>
	void loadLegend () {
		savedLegend.Add("8", 0.5f);
		savedLegend.Add("9", 1f);
		savedLegend.Add("2", 1.5f);
		savedLegend.Add("3", 2.5f);
		savedLegend.Add("4", 3.5f);
		savedLegend.Add("5", 4.2f);
		savedLegend.Add("6", 4.9f);
		savedLegend.Add("7", 5.6f);
		savedLegend.Add("?", 0.02f + 7f);
		savedLegend.Add("!", 0.759669f + 7f);
		savedLegend.Add("@", 0.544555f + 9f);
		savedLegend.Add("#", 0.658001f + 9f);
		savedLegend.Add("$", 0.713968f + 9f);
		savedLegend.Add("%", 0.785817f + 9f);
		savedLegend.Add("^", 0.901532f + 9f);
		savedLegend.Add("&", 0.485402f + 10f);
		savedLegend.Add("-", 0.225071f + 11f);
		savedLegend.Add("=", 0.009957f + 13f);
		savedLegend.Add("+", 0.123404f + 13f);
		savedLegend.Add("`", 0.17937f + 13f);
		savedLegend.Add("~", 0.251219f + 13f);
		savedLegend.Add("|", 0.366934f + 13f);
		savedLegend.Add("(", 0.950804f + 13f);
		savedLegend.Add("<", 0.690473f + 14f);
		savedLegend.Add(">", 0.475359f + 16f);
		savedLegend.Add("[", 0.588804f + 16f);
		savedLegend.Add("]", 0.644772f + 16f);
		savedLegend.Add("{", 0.716621f + 16f);
		savedLegend.Add("}", 0.832336f + 16f);
		savedLegend.Add(")", 0.416206f + 17f);
		savedLegend.Add("0", 0.366205f + 24f);
		savedLegend.Add("1", 0.366205f + 24f);
		savedLegend.Add("v", 0.105875f + 25f);
		savedLegend.Add("V", 0.105875f + 25f);
		savedLegend.Add("w", 0.89076f + 26f);
		savedLegend.Add("W", 0.89076f + 26f);
		savedLegend.Add("x", 0.004208f + 27f);
		savedLegend.Add("X", 0.004208f + 27f);
		savedLegend.Add("z", 0.060173f + 27f);
		savedLegend.Add("Z", 0.060173f + 27f);
		savedLegend.Add("q", 0.132023f + 27f);
		savedLegend.Add("Q", 0.132023f + 27f);
		savedLegend.Add("j", 0.247738f + 27f);
		savedLegend.Add("J", 0.247738f + 27f);
		savedLegend.Add("k", 0.831608f + 27f);
		savedLegend.Add("K", 0.831608f + 27f);
		savedLegend.Add("b", 0.960018f + 28f);
		savedLegend.Add("B", 0.960018f + 28f);
		savedLegend.Add("c", 0.064066f + 31f);
		savedLegend.Add("C", 0.064066f + 31f);
		savedLegend.Add("d", 0.280643f + 34f);
		savedLegend.Add("D", 0.280643f + 34f);
		savedLegend.Add("f", 0.9657f + 35f);
		savedLegend.Add("F", 0.9657f + 35f);
		savedLegend.Add("g", 0.48966f + 37f);
		savedLegend.Add("G", 0.48966f + 37f);
		savedLegend.Add("h", 0.098595f + 42f);
		savedLegend.Add("H", 0.098595f + 42f);
		savedLegend.Add("y", 0.59155f + 43f);
		savedLegend.Add("Y", 0.59155f + 43f);
		savedLegend.Add("l", 0.635685f + 46f);
		savedLegend.Add("L", 0.635685f + 46f);
		savedLegend.Add("m", 0.45536f + 48f);
		savedLegend.Add("M", 0.45536f + 48f);
		savedLegend.Add("n", 0.55968f + 53f);
		savedLegend.Add("N", 0.55968f + 53f);
		savedLegend.Add("p", 0.0186f + 55f);
		savedLegend.Add("P", 0.0186f + 55f);
		savedLegend.Add("r", 0.546616f + 59f);
		savedLegend.Add("R", 0.546616f + 59f);
		savedLegend.Add("s", 0.33177f + 64f);
		savedLegend.Add("S", 0.33177f + 64f);
		savedLegend.Add("t", 0.18089f + 71f);
		savedLegend.Add("T", 0.18089f + 71f);
		savedLegend.Add("a", 0.35766f + 77f);
		savedLegend.Add("A", 0.35766f + 77f);
		savedLegend.Add("e", 0.96428f + 86f);
		savedLegend.Add("E", 0.96428f + 86f);
		savedLegend.Add("i", 0.23272f + 92f);
		savedLegend.Add("I", 0.23272f + 92f);
		savedLegend.Add("o", 0.910324f + 97f);
		savedLegend.Add("O", 0.910324f + 97f);
		savedLegend.Add("u", 0.99f + 99f);
		savedLegend.Add("U", 0.99f + 99f);
	}

}
