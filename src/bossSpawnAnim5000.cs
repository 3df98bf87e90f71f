/*
 * Shows a black screen at start, then counts cd down from 20 by speed each physics step. Below 10
 * it makes the sprite opaque once; below 0 it activates a target.
 */
using UnityEngine;

public class bossSpawnAnim5000 : MonoBehaviour {

	public GameObject activateThis;
	public GameObject blackScreen;
	public float speed;

	bool activated;

	public SpriteRenderer sr;
	bool doneYes;

	float cd = 20f;

	// Use this for initialization
	void Start () {

		blackScreen.SetActive (true);
	
	}
	
	void FixedUpdate () {
		if (!activated) {
			// With speed 0.5, cd passes below 10 on step 21 and below 0 on step 41.
			cd -= speed;
			if (cd < 10 && !doneYes) {
				sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 1);
				doneYes = true;
			}
			if (cd < 0) {
				activateThis.SetActive (true);
				activated = true;
			}
		}
	}
}
