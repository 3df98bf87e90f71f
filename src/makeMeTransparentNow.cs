/*
 * After doIt, the sprite shows fully opaque, then turns transparent once a countdown of 1 drops
 * below zero at howFast per physics step.
 */
using UnityEngine;

public class makeMeTransparentNow : MonoBehaviour {

	public SpriteRenderer sr;
	float countdown = 1;
	public float howFast;
	bool done = true;

	void FixedUpdate(){

		if (!done) {
			// With howFast 0.25, the countdown hits exactly 0 after four steps and drops below
			// zero on the fifth, which hides the sprite.
			countdown -= howFast;
			if (countdown < 0) {
				sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 0);
				done = true;
			}
		}
	}

	public void doIt(){
		done = false;
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
		countdown = 1;
	}
}
