/*
 * On player contact, switches main-camera following off or on, depending on setCameraFollow.
 */
using UnityEngine;

public class stopCamera : MonoBehaviour {

	public bool setCameraFollow;

	void OnTriggerEnter2D(Collider2D col){

		if (col.tag == "Player") {
			if (!setCameraFollow) {
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraScript> ().setFollow (false);
			} else {
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraScript> ().setFollow (true);
			}
		} 
	}
}
