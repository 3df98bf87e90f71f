/*
 * When a player enters the trigger, saves stats, stops scripts and fades music. It then raises the
 * pixelation size every 0.02 seconds and loads the "Bossu" scene at 20.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class changeScene : MonoBehaviour {
		bool playSpriteThingy;
	Pixelate pixelate;
	float startTime2;
	float startSpeed = 0.02f;
	int pixelCount = 1;
	// Use this for initialization
	void Start () {

		pixelate = FindObjectOfType<Pixelate> ();
		startTime2 = Time.time + startSpeed;

	}
	
	void FixedUpdate () {
	
		if (playSpriteThingy && Time.time > startTime2) {

			// Starting from 1, it takes 19 increments to reach 20, so at least about 0.38 seconds
			// pass before loading.
			pixelCount = pixelCount + 1;
			pixelate.pixelSizeX = pixelCount;
	
			
			startTime2 = Time.time + startSpeed;
		
			if (pixelCount >= 20) {
			
				SceneManager.LoadScene ("Bossu");
			}
		}
	}


	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			playSpriteThingy = true;
			FindObjectOfType<SaveStatsFromScene>().saveStats();
			ExtensionMethods.stopOnDestroyedScripts();
			ExtensionMethods.fadeOutBgm();
		}
	}


}
