/*
 * Turns this object a quarter turn after startRotate, then re-parents blocks and restarts play.
 * startRotate stores the tag and height, moves touchDead into view and sets the static isRotating.
 * Update turns until the target angle is passed and snaps to it, and then rotateEnd runs.
 */
using UnityEngine;

public class rotateParent : MonoBehaviour {

	GameObject blockParent;
	GameObject floor;
	floor FL;
	string blockTag;
	Vector3 rotatePosition;
	GameObject touchDead;

	/// <summary>
	/// Only layer 12 is hit by the rays in rotateEnd.
	/// </summary>
	int layerMask = 1 << 12;

	public static bool isRotating = false;

	Vector3 posDeadOn = new Vector3(0, 1.62f, -14.5f);
	Vector3 posDeadOff = new Vector3(10, 1.62f, -14.5f);

	void Start () {
		blockParent = GameObject.FindWithTag("blockParent");
		touchDead = GameObject.Find("cameraParent/touchDead");

		floor = GameObject.FindGameObjectWithTag("floor");
		FL = (floor)floor.GetComponent("floor");
	
	
	}
	
	void Update () {
		if(isRotating == true){
			// The object starts at 180 degrees, the angle rotateEnd resets to. blockRight turns
			// down to 90 and blockLeft turns up to 270, each at 90 degrees per second.
			if(transform.localEulerAngles.y >= 90 && blockTag == "blockRight"){
				transform.Rotate(Vector3.up * -90 * Time.deltaTime);
			}
			else if(transform.localEulerAngles.y <= 270 && blockTag == "blockLeft"){
				transform.Rotate(Vector3.up * 90 * Time.deltaTime);
			}
			else{
				if(blockTag == "blockRight"){
					transform.eulerAngles = new Vector3(0,90,0);
				}
				else if(blockTag =="blockLeft"){
					transform.eulerAngles = new Vector3(0,270,0);
				}
				isRotating = false;
				rotateEnd();
			}
		}
	
	}

	public void startRotate(string thisBlockTag, Vector3 thisRotatePos){
		touchDead.transform.localPosition = posDeadOn;
		rotatePosition = thisRotatePos;
		blockTag = thisBlockTag;
		isRotating = true;

	}
	void rotateEnd(){

		// Seven rays at x -3 to 3, half a unit above the rotate height, run forward from z -5 for
		// 10 units. Each layer-12 object hit is moved under blockParent before this parent is
		// reset to 180 degrees.
		for(float i = 0; i < 7; i++){
			foreach (RaycastHit hit in Physics.RaycastAll(new Vector3(-3+i, rotatePosition.y+0.5f, -5), Vector3.forward, 10, layerMask)) {
				hit.transform.parent = blockParent.transform;

			}
		}
		touchDead.transform.localPosition = posDeadOff;
		transform.eulerAngles = new Vector3(0, 180, 0);
		ParticleManager.hideParticles();
		FL.startFall(0);
		WordManager.instance.blankWord();
		WordManager.instance.playingWord = false;
		WordManager.instance.isPlayable = false;
	}
	
}
