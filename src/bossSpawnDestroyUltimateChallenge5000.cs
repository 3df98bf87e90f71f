/*
 * When this object is destroyed, hides both players, moves the camera to its boss spot, plays an
 * effect and activates a follow-up object.
 */
using UnityEngine;

public class bossSpawnDestroyUltimateChallenge5000 : MonoBehaviour {


	public GameObject activateMe;
	public GameObject cameraSpot;

	public GameObject player1;
	public GameObject player2;

	void OnDestroy(){

		if (player1 != null) {
			player1.SetActive (false);
		}
		if (player2 != null) {
			player2.SetActive (false);
		}
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraScript> ().bossCamera (true, cameraSpot);
		ExtensionMethods.playSfx(1);
		activateMe.SetActive (true);
	}

}
