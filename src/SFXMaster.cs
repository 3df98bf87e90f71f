/*
 * Plays sound effects by index from an inspector-filled clip array through this object's
 * AudioSource, optionally at a given volume scale.
 */
using UnityEngine;

public class SFXMaster : MonoBehaviour {
 
	AudioSource audioPlayer;

	public AudioClip[] soundEffects;

	void Start () {
		audioPlayer = gameObject.GetComponent<AudioSource>();
	}

	public void playSfx(int whichSFX) 
	{
		audioPlayer.PlayOneShot(soundEffects[whichSFX]);
	}

	public void playSfx(int whichSFX, float volume) 
	{
		audioPlayer.PlayOneShot(soundEffects[whichSFX], volume);
	}
}
