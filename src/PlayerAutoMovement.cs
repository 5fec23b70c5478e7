/*
 * Moves the player along its spline and pauses at each trigger tagged "SP" to start the next wave.
 * LevelController calls StartMoving to resume once that wave is cleared. The archer material is
 * picked from the selected gun index.
 */
using UnityEngine;

public class PlayerAutoMovement : MonoBehaviour {

	public static PlayerAutoMovement instance;
	public GameObject archerBody;
	public Material[] ArcherTextures;
	public static bool isPlayerMoving;

	// Use this for initialization
	void Start () {
		instance = this;
		isPlayerMoving = true;
		GetComponent<SWS.splineMove> ().StartMove();
		setArcherBody ();
	}
	void setArcherBody(){
		archerBody.GetComponent<MeshRenderer> ().material = ArcherTextures[MainMenuController.currentSelectedGun];
	} 
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider C){
		// The isPlayerMoving check and the Destroy call make each stop point fire only once.
		if (isPlayerMoving && C.gameObject.tag == "SP") {
			LevelController.instance.updateWaveNumber ();
			isPlayerMoving = false;
			GetComponent<SWS.splineMove> ().Pause (0f);
			Destroy (C.gameObject);
		}
	}
	public void StartMoving(){
		isPlayerMoving = true;
		GetComponent<SWS.splineMove> ().Resume();
	}
}
