/*
 * Drives one board block. Start rolls or restores a number that picks the block's type, letter,
 * points and texture cell, and OnTouchEnd runs the tap logic for building words and firing special
 * blocks. Block state is carried in GameObject tags: blockLast marks the newest letter of the
 * word, blockOn the earlier letters, blockActivated an armed special, and blockDestroy the blocks
 * marked to go, while blockTag keeps each block's own type so resetBlocks can restore it. Word
 * state lives in the WordManager singleton, and these methods update it and clear it together
 * through blankWord, playingWord and isPlayable. Each special finishes through its own path
 * (destroyBlocks then waitForFall, enlargeBlock, rotateStart, addBlocks through addBlocksReset, or
 * the quake branch), and every one of these paths ends by destroying this block.
 */
using System.Collections;
using UnityEngine;

public class block : MonoBehaviour {

	/// <summary>
	/// Width of one cell in the texture atlas as a UV fraction. XOFFSET and YOFFSET are whole-cell
	/// multiples of it, so column 2, row 1 gives (0.25, -0.125).
	/// </summary>
	private float OFFSET = 0.125f;

	/// <summary>
	/// Roll that picks the block type in Start. It lands in the first band whose upper bound it
	/// does not exceed. The initial 9 is always overwritten there.
	/// </summary>
	private float RANDOMSET = 9f;

	/// <summary>
	/// A value of -1 makes Start roll a fresh RANDOMSET. Any other value is used as the roll
	/// itself, so a block can be rebuilt with the same type. Values above 120 can only arrive this
	/// way, because fresh rolls stop at 120.
	/// </summary>
	public float savedBlock = -1f;

	/// <summary>
	/// Working UV array. ShiftMesh rebuilds it from defaultUVs1 on each call and writes it back to
	/// mesh1.
	/// </summary>
	private Vector2[] uvs1;
	private Vector2[] defaultUVs1;
	
	private Mesh mesh1;
	/// <summary>
	/// Atlas offsets chosen in Start and passed to ShiftMesh. They stay 0 when the roll falls in no
	/// band.
	/// </summary>
	private float XOFFSET;
	private float YOFFSET;
	/// <summary>
	/// One-character code for the chosen face. It is upper-cased for blocks still tagged blockLarge
	/// after Start, and the bands above 120 leave it unset.
	/// </summary>
	public string savedKey;

	/// <summary>
	/// Letter and score passed to WordManager.addLetter. The blank face uses "." with no points,
	/// and non-letter blocks leave both unset.
	/// </summary>
	public string blockLetter;
	public int blockPoints;

	/// <summary>
	/// blockMaterial is the idle look that resetBlocks restores. blockOnMaterial marks letters in
	/// the current word.
	/// </summary>
	public Material blockMaterial;
	public Material blockOnMaterial;

	/// <summary>
	/// blockDestroyMaterial marks the blocks this block will destroy. Start swaps in
	/// blockBoomMaterial for the boom types and blockEnlargeMaterial for the enlarge type.
	/// </summary>
	public Material blockBoomMaterial;
	public Material blockDestroyMaterial;

	/// <summary>
	/// As a Unity layer mask, 12288 has bits 12 and 13 set. Masked queries therefore see blocks on
	/// layer 12 but skip blocks moved to layer 14 while they fall in addBlocksFall.
	/// </summary>
	private int layerMask = 12288;
	public Material blockEnlargeMaterial;

	/// <summary>
	/// Centre of this block's cell, half a unit above its position, or one unit for large blocks.
	/// It is set at the start of OnTouchEnd and read by every tag and highlight method, so those
	/// must run after it.
	/// </summary>
	private Vector3 blockCenter;

	/// <summary>
	/// The block's own type, copied from the tag at the end of Start. Tags change as the block
	/// enters a word, and resetBlocks restores the tag from this value.
	/// </summary>
	public string blockTag;

	private GameObject blockLast;
	private GameObject blockPrevious;
	/// <summary>
	/// Shared highlight objects. Whichever one is not in use is parked at (0, -8, 0).
	/// </summary>
	private GameObject blockHighlight;
	private GameObject blockLargeHighlight;

	private GameObject floor;
	private floor FL;

	private GameObject blockParent;
	private BlockManager BM;

	private GameObject rotateParent;
	private rotateParent RP;

	/// <summary>
	/// Reference point for the enlarge area. tagEnlarge sets it and enlargeBlock reads it, which is
	/// why startEnlarge calls them in that order.
	/// </summary>
	private Vector3 enlargeCenter;

	/// <summary>
	/// Level prefab instance spawned by addBlocks and emptied by addBlocksFall.
	/// </summary>
	private GameObject newBlockLevel;

	/// <summary>
	/// When set, the next collision plays one block sound and clears the flag.
	/// </summary>
	public bool soundOn;

	/// <summary>
	/// Collider sizes for blocks from an added level. The smaller one is used while they fall, and
	/// the default once addBlocksReset snaps them in place.
	/// </summary>
	private Vector3 colliderSmall = new Vector3(1f, 1f, 1.28f);
	private Vector3 colliderDefault = new Vector3(1.28f, 1.28f, 1.28f);

	/// <summary>
	/// Once the floor's blockCount exceeds this, fresh rolls reach up to 120 and several special
	/// bands switch to other types.
	/// </summary>
	private float passHelpLimit = 80;

	/// <summary>
	/// Integer roll from 0 to 99 for Panic mode, stored as a float.
	/// </summary>
	private float panicRandom;

	/// <summary>
	/// Position this block had before being parked off the board. Its explosion is spawned here.
	/// </summary>
	private Vector3 splodePos;

	/// <summary>
	/// Scratch reference to another block's component, reused by several methods.
	/// </summary>
	private block BL;

	/// <summary>
	/// Children of the added level. They are kept so addBlocksReset can freeze the same blocks that
	/// addBlocksFall released.
	/// </summary>
	private GameObject[] blockLevelChildren;
	
	void Start () 
	{
		// FindWithTag returns null when no object has the tag, so the scene needs objects tagged
		// blockParent, blockHighlight, blockLargeHighlight and floor before Start runs.
		blockParent = GameObject.FindWithTag("blockParent");
		BM = (BlockManager)blockParent.GetComponent("BlockManager");

		blockHighlight = GameObject.FindGameObjectWithTag("blockHighlight");
		blockLargeHighlight = GameObject.FindGameObjectWithTag("blockLargeHighlight");
		floor = GameObject.FindGameObjectWithTag("floor");
		FL = (floor)floor.GetComponent("floor");
		
		// Store the UVS
		MeshFilter filter1 = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
		// MeshFilter.mesh gives this renderer its own mesh instance, so UV shifts change this
		// block only.
		mesh1 = filter1.mesh;
		// Mesh.uv returns a copy of the array, which is why ShiftMesh assigns the array back.
		uvs1 = mesh1.uv;
		
		// Keeps the unshifted UVs, so every ShiftMesh call starts from them and offsets never add
		// up.
		defaultUVs1 = new Vector2[uvs1.Length];
		for (int i=0; i<uvs1.Length; i++)
		{
			defaultUVs1[i] = new Vector2(uvs1[i].x, uvs1[i].y);
		}
		
		// Offset those UVs
		// 0.125 offset for 8x8
		if (savedBlock == -1)
		{
			// Large blocks roll from 17.42, which is above every special band, so they become
			// black blocks or plain letters.
			if (gameObject.tag == "blockLarge")
			{
				RANDOMSET = Random.Range(17.42f, 99.99f);
			}
			else
			{
				// Normal blocks roll from 0 to 99.99. For example, a roll of 30 falls in the band
				// from 28.960018 to 31.064066 and becomes C.
				RANDOMSET = Random.Range(0f, 99.99f);
				if (FL.blockCount > passHelpLimit)
				{
					// Past passHelpLimit the range grows to 120. Rolls above 99.99 then land in
					// the boom, row and blank bands at the end of the chain.
					RANDOMSET = Random.Range(0f, 120f);
				}
				// In Panic mode a chance roll forces RANDOMSET to 24.366205, the upper edge of a
				// black band. With wordCount 10, the values 0 to 10 hit, a chance of 11 in 100.
				// Above 35 words the chance stays at 36 in 100.
				if (WordManager.instance.thisMode == "Panic")
				{
					if (WordManager.instance.wordCount <= 35)
					{
						panicRandom = Random.Range(0, 100);
						if (panicRandom <= WordManager.instance.wordCount)
						{
							RANDOMSET = 24.366205f;
						}
					}
					else
					{
						panicRandom = Random.Range(0, 100);
						if (panicRandom <= 35)
						{
							RANDOMSET = 24.366205f;
						}
					}
				}
			}
		}
		else
		{
			// A stored roll bypasses all chance logic, but the floor's blockCount is still read
			// below. The same value can therefore give a different block when the count is past
			// the limit.
			RANDOMSET = savedBlock;
		}
		
		// Bands are checked in ascending order, so each branch covers the range from the previous
		// bound up to its own. Power blocks come first, then letter-power blocks, then regular
		// letters with black bands mixed in, then the extended-range blocks.
		if (RANDOMSET <= 0.5f)
		{
			savedKey = "8";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -7f * OFFSET;
			gameObject.tag = "blockAdds";
		}
		else if (RANDOMSET <= 1f)
		{
			// Past passHelpLimit the quake band becomes a blank face. Several later bands likewise
			// swap to other types when the count is high.
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "?";
				XOFFSET = 1f * OFFSET;
				YOFFSET = -6f * OFFSET;
				blockLetter = ".";
			}
			else
			{
				savedKey = "9";
				XOFFSET = 1f * OFFSET;
				YOFFSET = -7f * OFFSET;
				gameObject.tag = "blockQuake";
			}
		}
		else if (RANDOMSET <= 1.5f)
		{
			savedKey = "2";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -1f * OFFSET;
			gameObject.tag = "blockEnlarge";
		}
		else if (RANDOMSET <= 2.5f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "5";
				XOFFSET = 0f * OFFSET;
				YOFFSET = -4f * OFFSET;
				gameObject.tag = "blockBoomBoom";
			}
			else
			{
				savedKey = "3";
				XOFFSET = 0f * OFFSET;
				YOFFSET = -2f * OFFSET;
				gameObject.tag = "blockRight";
			}
		}
		else if (RANDOMSET <= 3.5f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "6";
				XOFFSET = 0f * OFFSET;
				YOFFSET = -5f * OFFSET;
				gameObject.tag = "blockBoomRow";
			}
			else
			{
				savedKey = "4";
				XOFFSET = 0f * OFFSET;
				YOFFSET = -3f * OFFSET;
				gameObject.tag = "blockLeft";
			}
		}
		else if (RANDOMSET <= 4.2f)
		{
			savedKey = "5";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -4f * OFFSET;
			gameObject.tag = "blockBoomBoom";
		}
		else if (RANDOMSET <= 4.9f)
		{
			savedKey = "6";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -5f * OFFSET;
			gameObject.tag = "blockBoomRow";
		}
		else if (RANDOMSET <= 5.6f)
		{
			savedKey = "7";
			XOFFSET = 0f* OFFSET;
			YOFFSET = -6f * OFFSET;
			gameObject.tag = "blockBoomColumn";
		}
		
		/* alpha blocks */
		else if (RANDOMSET <= 7.02f)
		{
			savedKey = "?";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = ".";
		}
		else if (RANDOMSET <= 7.759669f)
		{
			savedKey = "!";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "V";
			blockPoints = 5;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 8.259669f)
		{
			// This branch gives the large-block case its own key here, because the tag is
			// overwritten with blockBlack before the upper-case step at the end.
			if (gameObject.tag == "blockLarge")
			{
				savedKey = "1";
			}
			else
			{
				savedKey = "0";
			}
			XOFFSET = 0f * OFFSET;
			YOFFSET = 0f * OFFSET;
			gameObject.tag = "blockBlack";
		}
		else if (RANDOMSET <= 9.544555f)
		{
			savedKey = "@";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "W";
			blockPoints = 5;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 9.658001f)
		{
			savedKey = "#";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "X";
			blockPoints = 8;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 9.713968f)
		{
			savedKey = "$";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "Z";
			blockPoints = 10;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 9.785817f)
		{
			savedKey = "%";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "Q";
			blockPoints = 10;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 9.901532f)
		{
			savedKey = "^";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -5f * OFFSET;
			blockLetter = "J";
			blockPoints = 10;
			gameObject.tag = "blockLetterBoom";
		}
		else if (RANDOMSET <= 10.485402f)
		{
			savedKey = "&";
			XOFFSET = 5f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = "K";
			blockPoints = 5;
			gameObject.tag = "blockLetterBoom";
		}
		
		else if (RANDOMSET <= 11.225071f)
		{
			savedKey = "-";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "V";
			blockPoints = 5;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 11.725071f)
		{
			if (gameObject.tag == "blockLarge")
			{
				savedKey = "1";
			}
			else
			{
				savedKey = "0";
			}
			XOFFSET = 0f * OFFSET;
			YOFFSET = 0f * OFFSET;
			gameObject.tag = "blockBlack";
		}
		else if (RANDOMSET <= 13.009957f)
		{
			savedKey = "=";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "W";
			blockPoints = 5;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 13.123404f)
		{
			savedKey = "+";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "X";
			blockPoints = 8;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 13.17937f)
		{
			savedKey = "`";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "Z";
			blockPoints = 10;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 13.251219f)
		{
			savedKey = "~";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "Q";
			blockPoints = 10;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 13.366934f)
		{
			savedKey = "|";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -5f * OFFSET;
			blockLetter = "J";
			blockPoints = 10;
			gameObject.tag = "blockLetterRow";
		}
		else if (RANDOMSET <= 13.950804f)
		{
			savedKey = "(";
			XOFFSET = 6f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = "K";
			blockPoints = 5;
			gameObject.tag = "blockLetterRow";
		}
		
		else if (RANDOMSET <= 14.690473f)
		{
			// Past passHelpLimit, each column letter in this group is replaced by the row letter
			// with the same face and points.
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "-";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -0f * OFFSET;
				blockLetter = "V";
				blockPoints = 5;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = "<";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -0f * OFFSET;
				blockLetter = "V";
				blockPoints = 5;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 15.190473f)
		{
			if (gameObject.tag == "blockLarge")
			{
				savedKey = "1";
			}
			else
			{
				savedKey = "0";
			}
			XOFFSET = 0f * OFFSET;
			YOFFSET = 0f * OFFSET;
			gameObject.tag = "blockBlack";
		}
		else if (RANDOMSET <= 16.475359f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "=";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -1f * OFFSET;
				blockLetter = "W";
				blockPoints = 5;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = ">";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -1f * OFFSET;
				blockLetter = "W";
				blockPoints = 5;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 16.588804f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "+";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -2f * OFFSET;
				blockLetter = "X";
				blockPoints = 8;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = "[";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -2f * OFFSET;
				blockLetter = "X";
				blockPoints = 8;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 16.644772f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "`";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -3f * OFFSET;
				blockLetter = "Z";
				blockPoints = 10;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = "]";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -3f * OFFSET;
				blockLetter = "Z";
				blockPoints = 10;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 16.716621f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "~";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -4f * OFFSET;
				blockLetter = "Q";
				blockPoints = 10;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = "{";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -4f * OFFSET;
				blockLetter = "Q";
				blockPoints = 10;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 16.832336f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "|";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -5f * OFFSET;
				blockLetter = "J";
				blockPoints = 10;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = "}";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -5f * OFFSET;
				blockLetter = "J";
				blockPoints = 10;
				gameObject.tag = "blockLetterColumn";
			}
		}
		else if (RANDOMSET <= 17.416206f)
		{
			if (FL.blockCount > passHelpLimit)
			{
				savedKey = "(";
				XOFFSET = 6f * OFFSET;
				YOFFSET = -6f * OFFSET;
				blockLetter = "K";
				blockPoints = 5;
				gameObject.tag = "blockLetterRow";
			}
			else
			{
				savedKey = ")";
				XOFFSET = 7f * OFFSET;
				YOFFSET = -6f * OFFSET;
				blockLetter = "K";
				blockPoints = 5;
				gameObject.tag = "blockLetterColumn";
			}
		}
		
		else if (RANDOMSET <= 24.366205f)
		{
			if (gameObject.tag == "blockLarge")
			{
				savedKey = "1";
			}
			else
			{
				savedKey = "0";
			}
			XOFFSET = 0f * OFFSET;
			YOFFSET = 0f * OFFSET;
			gameObject.tag = "blockBlack";
		}
		
		/* regular letter blocks */
		else if (RANDOMSET <= 25.105875f)
		{
			savedKey = "v";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "V";
			blockPoints = 5;
		}
		else if (RANDOMSET <= 25.605875f)
		{
			if (gameObject.tag == "blockLarge")
			{
				savedKey = "1";
			}
			else
			{
				savedKey = "0";
			}
			XOFFSET = 0f * OFFSET;
			YOFFSET = 0f * OFFSET;
			gameObject.tag = "blockBlack";
		}
		else if (RANDOMSET <= 26.89076f)
		{
			savedKey = "w";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "W";
			blockPoints = 5;
		}
		else if (RANDOMSET <= 27.004208f)
		{
			savedKey = "x";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "X";
			blockPoints = 8;
		}
		else if (RANDOMSET <= 27.060173f)
		{
			savedKey = "z";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "Z";
			blockPoints = 10;
		}
		else if (RANDOMSET <= 27.132023f)
		{
			savedKey = "q";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "Q";
			blockPoints = 10;
		}
		else if (RANDOMSET <= 27.247738f)
		{
			savedKey = "j";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -5f * OFFSET;
			blockLetter = "J";
			blockPoints = 10;
		}
		else if (RANDOMSET <= 27.831608f)
		{
			savedKey = "k";
			XOFFSET = 4f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = "K";
			blockPoints = 5;
		}
		
		else if (RANDOMSET <= 28.960018f)
		{
			savedKey = "b";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "B";
			blockPoints = 4;
		}
		else if (RANDOMSET <= 31.064066f)
		{
			savedKey = "c";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "C";
			blockPoints = 4;
		}
		else if (RANDOMSET <= 34.280643f)
		{
			savedKey = "d";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "D";
			blockPoints = 2;
		}
		else if (RANDOMSET <= 35.9657f)
		{
			savedKey = "f";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "F";
			blockPoints = 4;
		}
		else if (RANDOMSET <= 37.48966f)
		{
			savedKey = "g";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "G";
			blockPoints = 3;
		}
		else if (RANDOMSET <= 42.098595f)
		{
			savedKey = "h";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -5f * OFFSET;
			blockLetter = "H";
			blockPoints = 3;
		}
		else if (RANDOMSET <= 43.59155f)
		{
			savedKey = "y";
			XOFFSET = 2f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = "Y";
			blockPoints = 3;
		}
		
		else if (RANDOMSET <= 46.635685f)
		{
			savedKey = "l";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "L";
			blockPoints = 2;
		}
		else if (RANDOMSET <= 48.45536f)
		{
			savedKey = "m";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "M";
			blockPoints = 4;
		}
		else if (RANDOMSET <= 53.55968f)
		{
			savedKey = "n";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "N";
			blockPoints = 2;
		}
		else if (RANDOMSET <= 55.0186f)
		{
			savedKey = "p";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "P";
			blockPoints = 4;
		}
		else if (RANDOMSET <= 59.546616f)
		{
			savedKey = "r";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "R";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 64.33177f)
		{
			savedKey = "s";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -5f * OFFSET;
			blockLetter = "S";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 71.18089f)
		{
			savedKey = "t";
			XOFFSET = 3f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = "T";
			blockPoints = 1;
		}
		
		else if (RANDOMSET <= 77.35766f)
		{
			savedKey = "a";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -0f * OFFSET;
			blockLetter = "A";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 86.96428f)
		{
			savedKey = "e";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -1f * OFFSET;
			blockLetter = "E";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 92.23272f)
		{
			savedKey = "i";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -2f * OFFSET;
			blockLetter = "I";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 97.910324f)
		{
			savedKey = "o";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -3f * OFFSET;
			blockLetter = "O";
			blockPoints = 1;
		}
		else if (RANDOMSET <= 99.99f)
		{
			savedKey = "u";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -4f * OFFSET;
			blockLetter = "U";
			blockPoints = 2;
		}

		/* spaced out basic tags */
		else if (RANDOMSET <= 107f)
		{
			savedKey = "5";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -4f * OFFSET;
			gameObject.tag = "blockBoomBoom";
		}
		else if (RANDOMSET <= 114f)
		{
			savedKey = "6";
			XOFFSET = 0f * OFFSET;
			YOFFSET = -5f * OFFSET;
			gameObject.tag = "blockBoomRow";
		}
		else if (RANDOMSET <= 120f)
		{
			savedKey = "?";
			XOFFSET = 1f * OFFSET;
			YOFFSET = -6f * OFFSET;
			blockLetter = ".";
		}
		/* bomb blocks */
		else if (RANDOMSET <= 201f)
		{
			XOFFSET = 2f * OFFSET;
			YOFFSET = -7f * OFFSET;
			
		}
		else if (RANDOMSET <= 202f)
		{
			XOFFSET = 3f * OFFSET;
			YOFFSET = -7f * OFFSET;
			
		}
		else if (RANDOMSET <= 203f)
		{
			XOFFSET = 4f * OFFSET;
			YOFFSET = -7f * OFFSET;
			
		}
		else if (RANDOMSET <= 204f)
		{
			XOFFSET = 5f * OFFSET;
			YOFFSET = -7f * OFFSET;
			
		}
		else if (RANDOMSET <= 205f)
		{
			XOFFSET = 1f * OFFSET;
			YOFFSET = -5f * OFFSET;
			
		}
		
		// Only blocks whose tag survived the chain, which are large letters, get an upper-case
		// key.
		if (gameObject.tag == "blockLarge")
		{
			savedKey = savedKey.ToUpper();
		}
		
		// The tag must be final before it is copied into blockTag, which later code treats as the
		// block's type.
		ShiftMesh(XOFFSET, YOFFSET);
		blockTag = gameObject.tag;

		// Only rotate blocks need the rotateParent reference, which rotateStart uses.
		if (gameObject.tag == "blockRight" || gameObject.tag == "blockLeft")
		{
			rotateParent = GameObject.FindWithTag("rotateParent");
			RP = (rotateParent)rotateParent.GetComponent("rotateParent");
		}
		
		if (blockTag == "blockBoomBoom" || blockTag == "blockBoomRow" || blockTag == "blockBoomColumn")
		{
			blockDestroyMaterial = blockBoomMaterial;
		}
		else if (blockTag == "blockEnlarge")
		{
			blockDestroyMaterial = blockEnlargeMaterial;
		}
	}
	
	void OnTouchStart ()
	{

	}
	
	/// <summary>
	/// Handles a tap. First it works out isPlayable: the block is playable only when a blockLast
	/// block lies within 0.9 of its centre, or 1.8 for a large block. Then the current tag picks
	/// the action. An armed special fires, a word letter cuts the word back, and a tap that is not
	/// next to the last letter or would go past 15 letters resets everything. Otherwise the block
	/// is armed, submitted or added by its type.
	/// </summary>
	public void OnTouchEnd ()
	{
		
		WordManager.instance.isPlayable = false;

		if (blockTag == "blockLarge")
		{
			blockCenter = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
		}
		else
		{
			blockCenter = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
		}
		
		if (blockTag == "blockLarge")
		{
			Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 1.8f);
			foreach(Collider thisCollider in hitColliders) 
			{
				// Destroyed Unity objects test as false and are skipped.
				if (!thisCollider)
				{
					continue;
				}
				
				if (thisCollider.gameObject.tag == "blockLast")
				{
					WordManager.instance.isPlayable = true;
				}
			}
		}
		else
		{
			Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 0.9f);
			foreach(Collider thisCollider in hitColliders) 
			{
				if (!thisCollider)
				{
					continue;
				}
				
				if (thisCollider.gameObject.tag == "blockLast")
				{
					WordManager.instance.isPlayable = true;
				}
			}
		}
		
		// A second tap on an armed special fires it. The branch follows the block's type, and the
		// boom types go to destroyBlocks.
		if (gameObject.tag == "blockActivated")
		{
			if (blockTag == "blockQuake")
			{
				// resetBlocks runs before the explosion and Destroy, clearing the armed tag and
				// the word state.
				FL.startQuake();
				resetBlocks();
				
				AudioManager.instance.boomPitchNum = 1;
				spawnSplode(blockTag, transform.position);
				
				Destroy(gameObject);
			}
			
			else if (blockTag == "blockAdds")
			{
				addBlocks();
			}

			else if (blockTag == "blockEnlarge")
			{
				enlargeBlock();
			}
			
			else if (blockTag == "blockRight" || blockTag == "blockLeft")
			{
				rotateStart();
			}
			
			else
			{
				StartCoroutine(destroyBlocks());
			}
		}
		else if (gameObject.tag == "blockOn")
		{
			// Tapping a letter already in the word cuts the word back to that letter. blocksPlayed
			// is read for its 16 slots; slot 0 is unused, so the cap checked below stops a word at
			// 15 letters.
			for (int i = 0; i < 16; i++)
			{
				if (gameObject == WordManager.instance.blocksPlayed[i])
				{
					resetBlocks();
					WordManager.instance.resubmitLetters(i);
				}
			}
		}
		else if (WordManager.instance.playingWord && !WordManager.instance.isPlayable)
		{
			resetBlocks();
		}
		else if (WordManager.instance.growingWord.Length >= 15)
		{
			resetBlocks();
		}
		else
		{
		
			// Black blocks ignore taps.
			if (blockTag == "blockBlack")
			{
				
			}
			else if (blockTag == "blockBoomBoom")
			{
				// Specials arm only when no word is in progress; a tap on one mid-word does
				// nothing. Arming plays the letter sound and, for boom and enlarge types, marks
				// the area the special will clear.
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					tagBoom();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockBoomRow")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					tagRow();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockBoomColumn")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					tagColumn();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockRight")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockLeft")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockEnlarge")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					tagEnlarge();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockAdds")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (blockTag == "blockQuake")
			{
				if (!WordManager.instance.playingWord)
				{
					WordManager.instance.playingWord = true;
					highlightBlock();
					AudioManager.instance.playLetterSound(1);
					gameObject.tag = "blockActivated";
				}
			}
			else if (gameObject.tag == "blockLast")
			{
				if (WordManager.instance.submitWord())
				{
					// The new tag removes this block from later blockLast searches while
					// destroyBlocks runs.
					gameObject.tag = "blockBlack";
					StartCoroutine(destroyBlocks());
				}
				else
				{
					resetBlocks();
				}
			}
			else
			{
				// Any other block, large letters included, joins the word. It is highlighted,
				// shown with blockOnMaterial and sent to WordManager before its tag changes below.
				highlightBlock();
                renderer.material = blockOnMaterial;
				WordManager.instance.addLetter(blockLetter, blockPoints, gameObject);
			
				if (blockTag == "blockLetterBoom")
				{
					tagBoom();
				}
				else if (blockTag == "blockLetterRow")
				{
					tagRow();
				}
				else if (blockTag == "blockLetterColumn")
				{
					tagColumn();
				}
				else if (blockTag == "blockLarge")
				{
					Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 1.4f);
					foreach(Collider thisCollider in hitColliders) 
					{
						if (!thisCollider)
						{
							continue;
						}
						
						if (thisCollider.gameObject.tag == "blockBlack")
						{
							thisCollider.renderer.material = blockDestroyMaterial;
							thisCollider.gameObject.tag = "blockDestroy";
						}
					}
				}
				else
				{
					Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 0.7f);
					foreach(Collider thisCollider in hitColliders) 
					{
						if (!thisCollider)
						{
							continue;
						}
						
						if (thisCollider.gameObject.tag == "blockBlack")
						{
							thisCollider.renderer.material = blockDestroyMaterial;
							thisCollider.gameObject.tag = "blockDestroy";
						}
					}
				}

				// At most one block holds blockLast, because the previous one is demoted to
				// blockOn before this block takes the tag. When none exists, this is the word's
				// first letter.
				blockPrevious = GameObject.FindGameObjectWithTag("blockLast");
				if (blockPrevious == null)
				{
					WordManager.instance.playingWord = true;
					gameObject.tag = "blockLast";
				}
				else
				{
					blockPrevious.gameObject.tag = "blockOn";
					gameObject.tag = "blockLast";
				}
			}
		}
	}
	
	void OnTouchDrag ()
	{

	}
	
	/// <summary>
	/// Moves the texture to another atlas cell. Each UV is reset from defaultUVs1 and then offset,
	/// so calling this again with (0, 0) restores the original face.
	/// </summary>
	public void ShiftMesh(float xOffset, float yOffset)
	{
		for (int i = 0; i < uvs1.Length; i++)
		{
			uvs1[i] = new Vector2(defaultUVs1[i].x, defaultUVs1[i].y);
			uvs1[i] = new Vector2(uvs1[i].x + xOffset, uvs1[i].y + yOffset);
		}
		mesh1.uv = uvs1;
	}
	
	void OnCollisionEnter ()
	{
		if (soundOn)
		{
			soundOn = false;
			AudioManager.instance.playBlockSound();
		}
	}
	
	
	/// <summary>
	/// Cancels the current word. Every block tagged blockDestroy, blockOn, blockLast or
	/// blockActivated gets this block's blockMaterial and its own blockTag back, while objects
	/// without a block component keep their tag. Then the word state is cleared, both highlights
	/// are parked and particles are hidden.
	/// </summary>
	public void resetBlocks ()
	{
		GameObject[] blockDestroys = GameObject.FindGameObjectsWithTag("blockDestroy");
		foreach (GameObject go in blockDestroys)
		{
			go.renderer.material = blockMaterial;
			BL = (block)go.GetComponent("block");
			if (BL != null)
			{
				go.gameObject.tag = BL.blockTag;
			}
				
		}
		GameObject[] blockOns = GameObject.FindGameObjectsWithTag("blockOn");
		foreach (GameObject go in blockOns)
		{
			go.renderer.material = blockMaterial;
			BL = (block)go.GetComponent("block");
			if (BL != null)
			{
				go.gameObject.tag = BL.blockTag;
			}
		}
		GameObject[] blockLasts = GameObject.FindGameObjectsWithTag("blockLast");
		foreach (GameObject go in blockLasts)
		{
			go.renderer.material = blockMaterial;
			BL = (block)go.GetComponent("block");
			if (BL != null)
			{
				go.gameObject.tag = BL.blockTag;
			}
		}
		
		GameObject[] blockActivated = GameObject.FindGameObjectsWithTag("blockActivated");
		foreach (GameObject go in blockActivated)
		{
			go.renderer.material = blockMaterial;
			BL = (block)go.GetComponent("block");
			if (BL != null)
			{
				go.gameObject.tag = BL.blockTag;
			}
		}
		
		WordManager.instance.blankWord();
		WordManager.instance.playingWord = false;
		WordManager.instance.isPlayable = false;
		blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
		blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
		ParticleManager.hideParticles();
	}
	
	/// <summary>
	/// Places a highlight at blockCenter, so OnTouchEnd must set blockCenter first. The tint colour
	/// shows the block type. It is written to sharedMaterial, which Unity shares across every
	/// renderer using that material, so all of them change with it.
	/// </summary>
	void highlightBlock ()
	{
		if (blockTag == "blockBoomBoom" || blockTag == "blockBoomRow" || blockTag == "blockBoomColumn")
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(1, 0, 0, 0.2f));
			ParticleManager.spawnBoomParticle(blockCenter);
		}
		else if (blockTag == "blockRight" || blockTag == "blockLeft")
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(0f, 0.488f, 1, 0.2f));
			ParticleManager.spawnParticle(blockCenter, 1.1f);
		}
		else if (blockTag == "blockAdds")
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.39f, 1, 0, 0.2f));
			ParticleManager.spawnParticle(blockCenter, 1.1f);
		}
		else if (blockTag == "blockEnlarge")
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(1f, 0.25f, 1, 0.2f));
			ParticleManager.spawnParticle(blockCenter, 1.1f);
		}
		else if (blockTag == "blockQuake")
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.512f, 0, 1, 0.2f));
			ParticleManager.spawnParticle(blockCenter, 1.1f);
		}
		else if (blockTag == "blockLarge")
		{
			blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockLargeHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(1f, 0.332f, 0f, 0.2f));
		}
		else
		{
			blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
			blockHighlight.transform.position = blockCenter;
			blockHighlight.renderer.sharedMaterial.SetColor("_TintColor", new Color(1f, 0.332f, 0f, 0.2f));
		}
	}

	/// <summary>
	/// Coroutine that explodes the word and then the marked blocks one at a time, 0.15 s apart,
	/// before handing over to waitForFall. It walks blocksPlayed from slot 1 while i is below
	/// growingWord.Length. This block itself is exploded separately after the loop.
	/// </summary>
	IEnumerator destroyBlocks ()
	{
		AudioManager.instance.boomPitchNum = 1;
		
		for (int i = 1; i < WordManager.instance.growingWord.Length; i++)
		{
			spawnSplode("blockOn", WordManager.instance.blocksPlayed[i].transform.position);
			Destroy(WordManager.instance.blocksPlayed[i]);
			yield return new WaitForSeconds(0.15f);
		}

		blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
		blockLargeHighlight.transform.position = new Vector3(0f, -8f, 0f);
		ParticleManager.hideParticles();

		splodePos = transform.position;
		// Moves this block far off the board and out of blockParent instead of destroying it, so
		// the coroutine keeps running while the block no longer shows up in physics queries or in
		// the block count. It is destroyed in waitForFall.
		transform.position = new Vector3(52f, 0f, 0f);
		transform.parent = null;
		
		// A finished word tile (tagged blockBlack once its word is played) explodes in the yellow
		// word colour, and any other block in its own type colour.
		if (gameObject.tag == "blockOn" || gameObject.tag == "blockLast" || gameObject.tag == "blockBlack")
		{
			spawnSplode("blockOn", splodePos);
		}
		else
		{
			spawnSplode(blockTag, splodePos);
		}
		
		yield return new WaitForSeconds(0.15f);

		// Marked blocks explode in the colour of their own type. Entries without a block component
		// are neither exploded nor destroyed here.
		GameObject[] blockDestroys = GameObject.FindGameObjectsWithTag("blockDestroy");
		foreach (GameObject go in blockDestroys)
		{
			BL = (block)go.GetComponent("block");
			if (BL != null)
			{
				if (go.gameObject.tag == "blockOn" || go.gameObject.tag == "blockLast")
				{
					spawnSplode(go.gameObject.tag, go.transform.position);
				}
				else
				{
					spawnSplode(BL.blockTag, go.transform.position);
				}
				Destroy(go);
				yield return new WaitForSeconds(0.15f);
			}
		}
		// Short pause after the last explosion before the floor fall starts.
		yield return new WaitForSeconds(0.1f);
		waitForFall();
	}
	
	/// <summary>
	/// Starts the floor's fall, clears the word state and destroys this parked block, which also
	/// ends the coroutine that called it.
	/// </summary>
	void waitForFall ()
	{		
		FL.startFall(1);
		WordManager.instance.blankWord();
		WordManager.instance.playingWord = false;
		WordManager.instance.isPlayable = false;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Maps a tag to an explosion colour. Any tag not listed gives White, including plain letters,
	/// blockLarge, blockEnlarge and the "block" string passed by rotateStart. Each call also plays
	/// the boom sound, which is why callers set boomPitchNum to 1 before a chain.
	/// </summary>
	public void spawnSplode (string thisTag, Vector3 thisSpawnPos)
    {
		if (thisTag == "blockBlack")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Black");
		}
		else if (thisTag == "blockOn" || thisTag == "blockLast")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Yellow");
		}
		else if (thisTag == "blockRight" || thisTag == "blockLeft")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Blue");
		}
		else if (thisTag == "blockBoomBoom" || thisTag == "blockBoomRow" || thisTag == "blockBoomColumn")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Red");
		}
		else if (thisTag == "blockLetterBoom" || thisTag == "blockLetterRow" || thisTag == "blockLetterColumn")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Orange");
		}
		else if (thisTag == "blockAdds")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Green");
		}
		else if (thisTag == "blockQuake")
		{
			SplodeManager.spawnSplode(thisSpawnPos, "Purple");
		}
		else
		{
			SplodeManager.spawnSplode(thisSpawnPos, "White");
		}
		AudioManager.instance.playBoomSound();
	}
	
	/// <summary>
	/// Marks every block within 0.9 of blockCenter on layers 12 or 13 for destruction, except
	/// untagged ones and letters already in the word. For a letter boom, every block component hit,
	/// this one included, adds its blockPoints as collateral points.
	/// </summary>
	void tagBoom ()
    {
		Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 0.9f, layerMask);
		foreach(Collider thisCollider in hitColliders) 
		{
			if (!thisCollider)
			{
				continue;
			}
			
			if (thisCollider.gameObject.tag != "Untagged" && thisCollider.gameObject.tag != "blockOn" && thisCollider.gameObject.tag != "blockLast")
			{
				thisCollider.renderer.material = blockDestroyMaterial;
				thisCollider.gameObject.tag = "blockDestroy";
			}

			if (blockTag == "blockLetterBoom")
			{
				BL = (block)thisCollider.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		// The sphere also catches this block and gives it the destroy material. A letter boom gets
		// blockOnMaterial back, while an armed boom keeps the destroy look. OnTouchEnd retags this
		// block afterwards.
		if (blockTag != "blockBoomBoom")
		{
        	renderer.material = blockOnMaterial;
		}
	}

	/// <summary>
	/// Casts four 10-unit rays from blockCenter along +x, -x, +z and -z with no layer mask. Every
	/// hit is marked except word letters, so row blocks clear a cross through their level. Unity
	/// raycasts skip a collider that contains the origin, so this block is not hit. A letter row
	/// adds collateral points for each block hit, and black blocks within 0.7 are marked too.
	/// </summary>
	void tagRow ()
	{
		RaycastHit[] RH1s = Physics.RaycastAll(blockCenter, Vector3.right, 10);
		foreach (RaycastHit hit in RH1s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}

			if (blockTag == "blockLetterRow")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		RaycastHit[] RH2s = Physics.RaycastAll(blockCenter, (Vector3.right * -1), 10);
		foreach (RaycastHit hit in RH2s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}

			if (blockTag == "blockLetterRow")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		RaycastHit[] RH3s = Physics.RaycastAll(blockCenter, Vector3.forward, 10);
		foreach (RaycastHit hit in RH3s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}
			
			if (blockTag == "blockLetterRow")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		RaycastHit[] RH4s = Physics.RaycastAll(blockCenter, (Vector3.forward * -1), 10);
		foreach (RaycastHit hit in RH4s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}
			
			if (blockTag == "blockLetterRow")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 0.7f);
		foreach(Collider thisCollider in hitColliders) 
		{
			if (!thisCollider)
			{
				continue;
			}
			
			if (thisCollider.gameObject.tag == "blockBlack")
			{
				thisCollider.renderer.material = blockDestroyMaterial;
				thisCollider.gameObject.tag = "blockDestroy";
			}
		}
	}
	
	/// <summary>
	/// Same pattern as tagRow but along +y and -y, and limited by layerMask, so blocks on layer 14
	/// are not marked.
	/// </summary>
	void tagColumn ()
	{
		RaycastHit[] RH1s = Physics.RaycastAll(blockCenter, Vector3.up, 10, layerMask);
		foreach (RaycastHit hit in RH1s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}
			
			if (blockTag == "blockLetterColumn")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		RaycastHit[] RH2s = Physics.RaycastAll(blockCenter, (Vector3.up * -1), 10, layerMask);
		foreach (RaycastHit hit in RH2s) {
			if (hit.transform.gameObject.tag != "blockOn" && hit.transform.gameObject.tag != "blockLast")
			{
				hit.transform.renderer.material = blockDestroyMaterial;
				hit.transform.gameObject.tag = "blockDestroy";
			}
			
			if (blockTag == "blockLetterColumn")
			{
				BL = (block)hit.transform.GetComponent("block");
				if (BL != null)
				{
					WordManager.instance.addCollateralPoints(BL.blockPoints);
				}
			}
		}
		
		Collider[] hitColliders = Physics.OverlapSphere(blockCenter, 0.7f);
		foreach(Collider thisCollider in hitColliders) 
		{
			if (!thisCollider)
			{
				continue;
			}
			
			if (thisCollider.gameObject.tag == "blockBlack")
			{
				thisCollider.renderer.material = blockDestroyMaterial;
				thisCollider.gameObject.tag = "blockDestroy";
			}
		}
	}
	
	/// <summary>
	/// Picks the point half a cell toward the origin in x and z. For example, a block at (-2, 0, 1)
	/// gives (-1.5, 0, 0.5). Because that block sits at height 0, the point is raised to (-1.5, 1,
	/// 0.5). Every tagged block within 0.5 of it on layers 12 or 13 is marked.
	/// </summary>
	void tagEnlarge ()
	{
		if (transform.position.x <= 0f && transform.position.z <= 0f)
		{
			enlargeCenter = new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z + 0.5f);
		}
		else if (transform.position.x >= 0f && transform.position.z <= 0f)
		{
			enlargeCenter = new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z + 0.5f);
		}
		else if (transform.position.x >= 0f && transform.position.z >= 0f)
		{
			enlargeCenter = new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z - 0.5f);
		}
		else if (transform.position.x <= 0f && transform.position.z >= 0f)
		{
			enlargeCenter = new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z - 0.5f);
		}
		else
		{
			enlargeCenter = new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z + 0.5f);
		}
		
		if (transform.position.y == 0f)
		{
			enlargeCenter = new Vector3(enlargeCenter.x, enlargeCenter.y + 1f, enlargeCenter.z);
		}
		
		Collider[] hitColliders = Physics.OverlapSphere(enlargeCenter, 0.5f, layerMask);
		foreach(Collider thisCollider in hitColliders) 
		{
			if (!thisCollider)
			{
				continue;
			}
			
			if (thisCollider.gameObject.tag != "Untagged")
			{
				thisCollider.renderer.material = blockDestroyMaterial;
				thisCollider.gameObject.tag = "blockDestroy";
			}
		}
	}
	
	/// <summary>
	/// Destroys every marked block, then spawns the large block one unit below enlargeCenter. For
	/// the tagEnlarge example that is height 0. The new block is rotated 270 degrees about x and
	/// parented to blockParent. Anything else tagged in the same sphere is then destroyed, except
	/// blockLarge. Destroy takes effect at the end of the frame, so the second sphere can still
	/// return blocks already queued.
	/// </summary>
	void enlargeBlock ()
	{
        blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
		ParticleManager.hideParticles();

		GameObject[] blockDestroys = GameObject.FindGameObjectsWithTag("blockDestroy");
		foreach (GameObject go in blockDestroys)
		{
			Destroy(go);
		}
		
       	Vector3 thisLargeSpawn = new Vector3(enlargeCenter.x, enlargeCenter.y - 1f, enlargeCenter.z);
		GameObject instancedBlock;
		instancedBlock = (GameObject) Instantiate(BM.blockLarge, thisLargeSpawn, Quaternion.identity);
        instancedBlock.transform.eulerAngles = new Vector3(270f, 0f, 0f);
        instancedBlock.transform.parent = blockParent.transform;
		AudioManager.instance.playEnlargeSound();
		
		Collider[] hitColliders = Physics.OverlapSphere(enlargeCenter, 0.5f, layerMask);
		foreach(Collider thisCollider in hitColliders) 
		{
			if (!thisCollider)
			{
				continue;
			}
			
			if (thisCollider.gameObject.tag != "Untagged" && thisCollider.gameObject.tag != "blockLarge")
			{
				Destroy(thisCollider.gameObject);
			}
		}

		WordManager.instance.blankWord();
		WordManager.instance.playingWord = false;
		WordManager.instance.isPlayable = false;
		Destroy(gameObject);
    }
	
	/// <summary>
	/// Runs the enlarge without a tap. tagEnlarge must run first, because enlargeBlock reads
	/// enlargeCenter and the blockDestroy tags it sets.
	/// </summary>
	public void startEnlarge ()
	{
		tagEnlarge();
		enlargeBlock();
	}
	
	/// <summary>
	/// Scans this block's level with seven rays along +z, at x from -3 to 3, starting at z -5 and
	/// running 10 units, limited by layerMask. Blocks whose x scale is at least 1.5624 are exploded
	/// and destroyed. Every other block hit is moved under rotateParent, made kinematic without
	/// gravity and put on layer 12. Then startRotate gets this block's type and position, and this
	/// block is destroyed.
	/// </summary>
	void rotateStart ()
	{
		for (var y = 0f; y < 7; y++)
		{
			RaycastHit[] mh1s = Physics.RaycastAll(new Vector3(-3f + y, transform.position.y + 0.5f, -5f), Vector3.forward, 10f, layerMask);
			foreach (RaycastHit hit in mh1s) {
				
				if (hit.transform.localScale.x >= 1.5624f)
				{
					if (hit.transform.gameObject.tag == "blockBlack")
					{
						AudioManager.instance.boomPitchNum = 1;
						spawnSplode(hit.transform.gameObject.tag, hit.transform.position);
					}
					else
					{
						AudioManager.instance.boomPitchNum = 1;
						spawnSplode("block", hit.transform.position);
					}
					Destroy(hit.transform.gameObject);
				}
				else
				{
					hit.transform.parent = rotateParent.transform;
					hit.rigidbody.isKinematic = true;
					hit.rigidbody.useGravity = false;
					hit.transform.gameObject.layer = 12;
					// ~FreezePositionY sets every other constraint flag, leaving only vertical
					// movement free.
					hit.rigidbody.constraints = ~RigidbodyConstraints.FreezePositionY;
				}
			}
		}
		
		blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
		
		RP.startRotate(blockTag, transform.position);
		AudioManager.instance.boomPitchNum = 1;
		spawnSplode(blockTag, transform.position);
		AudioManager.instance.playRotateSound();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Parks this block at (52, 0, 0) instead of destroying it, because the Invoke calls that
	/// follow run on this component. A new level is spawned at height 15 and room is cleared in it.
	/// For each block hit at height 9.5 across the board, one whose x scale is at least 1.5624
	/// removes everything within 0.5 of the point 7 above it. Any other removes the first entry of
	/// an upward raycast from its position.
	/// </summary>
	void addBlocks ()
	{
		blockHighlight.transform.position = new Vector3(0f, -8f, 0f);
		ParticleManager.hideParticles();

		splodePos = transform.position;
		transform.position = new Vector3(52f, 0f, 0f);
		AudioManager.instance.boomPitchNum = 1;
		spawnSplode(blockTag, splodePos);
  		
		Vector3 thisLargeSpawn = new Vector3(0, 15f, 0f);
		
		newBlockLevel = (GameObject) Instantiate(BM.blockLevel, thisLargeSpawn, Quaternion.identity);
		
		
		for (var y = 0f; y < 7; y++)
		{
			RaycastHit[] mh1s = Physics.RaycastAll(new Vector3(-3f + y, 9.5f, -5f), Vector3.forward, 10f);
			foreach (RaycastHit hit in mh1s) {
				
				if (hit.transform.localScale.x >= 1.5624f)
				{
					Collider[] hitColliders = Physics.OverlapSphere(new Vector3(hit.transform.position.x, hit.transform.position.y + 7f, hit.transform.position.z), 0.5f);
					foreach(Collider thisCollider in hitColliders) 
					{
						if (!thisCollider)
						{
							continue;
						}
						
						Destroy(thisCollider.gameObject);
					}
				}
				else
				{
					RaycastHit[] mainHits = Physics.RaycastAll(hit.transform.position, Vector3.up, 10f);
					if (mainHits.Length > 0)
					{
						RaycastHit mainHit = mainHits[0];
						Destroy(mainHit.transform.gameObject);
					}
				}
			}
		}
		
		// Invoke finds the method by name, so renaming addBlocksFall breaks this call without a
		// compile error.
		Invoke("addBlocksFall", 0.2f);
	}
	
	/// <summary>
	/// Copies the children into an array before reparenting them, because moving a child out
	/// changes the transform being enumerated. Each block is then released to fall under gravity on
	/// layer 14, outside layerMask, with the smaller collider and soundOn set for one landing
	/// sound.
	/// </summary>
	void addBlocksFall ()
	{
		blockLevelChildren = new GameObject[newBlockLevel.gameObject.transform.childCount];
		
		int i = 0;
		
		foreach (Transform child in newBlockLevel.gameObject.transform)
		{
			blockLevelChildren[i] = child.gameObject;
			i++;
		}

		for (int y = 0; y < blockLevelChildren.Length; y++)
		{

			blockLevelChildren[y].rigidbody.isKinematic = false;
			blockLevelChildren[y].rigidbody.useGravity = true;
			blockLevelChildren[y].layer = 14;
			
			blockLevelChildren[y].transform.parent = blockParent.transform;
			
			BoxCollider blockCollider = blockLevelChildren[y].GetComponent<BoxCollider>();
			blockCollider.size = colliderSmall;
			
			BL = (block)blockLevelChildren[y].GetComponent("block");
			BL.soundOn = true;
		}
		
		// The empty level container is destroyed after its children have moved to blockParent.
		Destroy(newBlockLevel.gameObject);

		// In clear and chill modes the floor recounts its blocks.
		if (FL.isClearMode || FL.isChillMode)
		{
			FL.countBlocks(false, 0);
		}
		// After 3 s, addBlocksReset freezes the fallen blocks.
		Invoke("addBlocksReset", 3f);
	}
	
	/// <summary>
	/// Freezes each added block again on layer 12 and rounds its y to the nearest whole unit, so a
	/// block resting at 2.97 ends at 3. It then restores the default collider, clears the word
	/// state and finally destroys this parked block.
	/// </summary>
	void addBlocksReset ()
	{
		for (int i = 0; i < blockLevelChildren.Length; i++)
		{
			blockLevelChildren[i].rigidbody.isKinematic = true;
			blockLevelChildren[i].rigidbody.useGravity = false;
			blockLevelChildren[i].layer = 12;
			
			blockLevelChildren[i].transform.position = new Vector3(blockLevelChildren[i].transform.position.x, Mathf.Round(blockLevelChildren[i].transform.position.y), blockLevelChildren[i].transform.position.z);
			
			BoxCollider BL = blockLevelChildren[i].GetComponent<BoxCollider>();
			BL.size = colliderDefault;
		}
		WordManager.instance.blankWord();
		WordManager.instance.playingWord = false;
		WordManager.instance.isPlayable = false;
		Destroy(gameObject);
	}
}
