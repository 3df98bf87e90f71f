/*
 * Sets this enemy's audio volume once, at start, to the global sound-effect volume.
 */
using UnityEngine;

public class EnemiesAudio : MonoBehaviour
{
    public AudioSource audioPlayer;

    private void Start()
    {
        audioPlayer.volume = ExtensionMethods.getSfxVolume();
    }

}
