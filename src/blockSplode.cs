/*
 * Plays a colored particle burst from the object's first child and then parks the object:
 * startSplode chooses a particle material by color name and starts emission, and chained Invoke
 * calls stop emission after 2 seconds, wait 2 more, then 0.5 more before moving the object to
 * startPos, 4.5 seconds in all.
 */
using UnityEngine;

public class blockSplode : MonoBehaviour {

	GameObject[] subCubes			= new GameObject[1];
	
	int i;											
	ParticleEmitter particleEmit;

	Material blockSplodeMaterial;
	public Material blockSplodeWhite;
	public Material blockSplodeBlack;
	public Material blockSplodeBlue;
	public Material blockSplodeGreen;
	public Material blockSplodeOrange;
	public Material blockSplodePurple;
	public Material blockSplodeRed;
	public Material blockSplodeYellow;
	
	Material particleBlockMaterial;
	public Material particleBlockWhite;
	public Material particleBlockBlack;
	public Material particleBlockBlue;
	public Material particleBlockGreen;
	public Material particleBlockOrange;
	public Material particleBlockPurple;
	public Material particleBlockRed;
	public Material particleBlockYellow;

	Vector3 startPos				    = new Vector3(0,-15,0);

	void Start () {
		
		// Fills subCubes with the direct children in order; the emitter is read from the first of
		// them.
		foreach (Transform t in transform) {
			subCubes[i] = t.gameObject;
			i++;
		}
		
		particleEmit 					= subCubes[0].GetComponent<ParticleEmitter>();									
									
		
	}
	
	/// <summary>
	/// A name matching none of the eight colors keeps the material from the previous call, which is
	/// null before any match.
	/// </summary>
	public void startSplode (string splodeColor) {
		
		//particle material----------------------------------------------------------
		if (splodeColor == "White") {
			particleBlockMaterial = particleBlockWhite;
		} else if (splodeColor == "Black") {
			particleBlockMaterial = particleBlockBlack;
		} else if (splodeColor == "Blue") {
			particleBlockMaterial = particleBlockBlue;
		} else if (splodeColor == "Green") {
			particleBlockMaterial = particleBlockGreen;
		} else if (splodeColor == "Orange") {
			particleBlockMaterial = particleBlockOrange;
		} else if (splodeColor == "Purple") {
			particleBlockMaterial = particleBlockPurple;
		} else if (splodeColor == "Red") {
			particleBlockMaterial = particleBlockRed;
		} else if (splodeColor == "Yellow") {
			particleBlockMaterial = particleBlockYellow;
		}
		
		
		subCubes[0].renderer.material	= particleBlockMaterial;
		
		//particle start
		particleEmit.emit				= true;
		// Invoke delays run on scaled time, so at a time scale of 1.5 the 4.5 second chain takes 3
		// real seconds.
		Invoke("particleOff", 2);
	
	}
	
	void particleOff() {
		particleEmit.emit				= false;
		Invoke("fadeSplodes", 2);
	}
	
	void fadeSplodes() {
		Invoke("resetSplode", 0.5f);
	}
	
	void resetSplode() {
		transform.position				= startPos;
	}
	
}
