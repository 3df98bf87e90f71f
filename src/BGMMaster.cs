/*
 * Plays one background track at a time from BGMMusics on this object's AudioSource, with an
 * optional fade-in, a fade-out and a pause toggle. playSound switches tracks only when the
 * requested index differs from currentAudioClip, so stopSound and the finished fade-out reset that
 * field to let a later playSound load any clip again. FixedUpdate steps the volume while a fade
 * flag is set.
 */
using UnityEngine;

public class BGMMaster : MonoBehaviour
{
    AudioSource audioPlayer;
    /// <summary>
    /// Starts large, so the first playSound call sees a different index and loads its clip.
    /// </summary>
    int currentAudioClip = 999999999;
    public AudioClip[] BGMMusics;
    float audioTime;
    int pausedAudioClip;
    bool paused;
    bool fadeInSwitch;
    bool fadeOutSwitch;
    public float volume;
    public float MaxVolume;
    // Start is called before the first frame update
    void Start()
    {
        audioPlayer = gameObject.GetComponent<AudioSource>();
    }
    void FixedUpdate()
    {
        if (fadeInSwitch)
        {
            if (volume >= MaxVolume)
            {
                fadeInSwitch = false;
            }
            else
            {
                // From 0 with MaxVolume 1 this takes about 100 fixed steps; the check runs before
                // the add, so volume can pass MaxVolume by one step.
                volume += 0.01f;
                audioPlayer.volume = volume;
            }
        }
        if (fadeOutSwitch)
        {

            volume -= 0.015f;
            audioPlayer.volume = volume;
            if (volume <= 0)
            {
                currentAudioClip = 99999999;
                fadeOutSwitch = false;
            }

        }
    }
    public void playSound(int whichBGM, float time, bool fadeIn, float delay)
    {
        if (currentAudioClip != whichBGM) {
            // A new track cancels a running fade-out, which would otherwise keep lowering its
            // volume.
            fadeOutSwitch = false;
            volume = MaxVolume;
            audioPlayer.volume = MaxVolume;
            currentAudioClip = whichBGM;
            audioPlayer.clip = BGMMusics[whichBGM];
            if (fadeIn)
            {
                fadeInSwitch = true;
                volume = 0;
                audioPlayer.volume = volume;

            }
            if(delay == 0)
            {
                audioPlayer.Play();
            }
            else
            {
                audioPlayer.PlayDelayed(delay);
            }
            audioPlayer.time = time;
        }
    }
    public void stopSound()
    {
        audioPlayer.Stop();
        currentAudioClip = 99999999;
    }
    public void fadeOutVolume()
    {
        fadeOutSwitch = true;
    }
    public void pause()
    {
        if (!paused)
        {
            // The first call saves the clip and the playback position before stopping.
            audioTime = audioPlayer.time;
            pausedAudioClip = currentAudioClip;
            stopSound();
            paused = true;
        }
        else
        {
            // stopSound clears currentAudioClip, so the playSound below passes its index check for
            // the same clip and resumes at the saved time.
            stopSound();
            playSound(pausedAudioClip, audioTime, false, 0);
            paused = false;
        }
    }
}
