using UnityEngine;

/// <summary>
/// Swaps the shared material texture between a normal and a paused look.
/// </summary>
public class blockPause : MonoBehaviour {

	public Texture blockTexture;
	public Texture blockPauseTexture;
	

	/// <summary>
	/// Setting the time scale here makes every scene with this object run at 1.5 speed until
	/// something changes it.
	/// </summary>
	void Awake() {
		//set time scale for Panic mode
		Time.timeScale 					= 1.5f;
		
		// original block texture
		renderer.sharedMaterial.mainTexture = blockTexture;
	}
	
	public void pauseOn() {
		renderer.sharedMaterial.mainTexture = blockPauseTexture;
	}
	
	public void pauseOff() {
		renderer.sharedMaterial.mainTexture = blockTexture;
	}
}
