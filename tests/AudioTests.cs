/*
 * Checks the music and sound-effect players through the stage's shared audio sources. Music is
 * chosen by clip index and fades in, fades out and pauses; effects are played by index at a scaled
 * volume. Each test builds its objects, advances the host by steps and reads the AudioSource state
 * back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : Stage
{
    [Fact]
    public void MusicStartsByIndexFadesInAndOutAndPauseResumesWhereItStopped()
    {
        GameObject jukebox = Build.Object("Jukebox");
        AudioSource source = jukebox.AddComponent<AudioSource>();
        BGMMaster music = jukebox.Add<BGMMaster>(b => { b.BGMMusics = Build.Clips(3); b.MaxVolume = 1; });
        jukebox.Activate();
        Host.Step();
        // Index 1 from 5 seconds with fading on starts at volume 0, and the 50-step check below
        // shows the fade-in adds 0.01 per step.
        music.playSound(1, 5, true, 0);
        Assert.Equal(music.BGMMusics[1], source.clip);
        Assert.Equal(5, source.time);
        Assert.True(source.isPlaying);
        Assert.Equal(0, source.volume);
        Host.Step(50);
        Assert.Equal(0.5f, source.volume, 3);
        StepUntil(() => music.volume >= 1, 60);
        // Asking again for the clip already playing leaves it where it is, so the time stays 5
        // rather than jumping to 9.
        music.playSound(1, 9, false, 0);
        Assert.Equal(5, source.time);

        float full = source.volume;
        music.fadeOutVolume();
        Host.Step();
        // One step of fade-out takes 0.015 off the volume.
        Assert.Equal(full - 0.015f, source.volume, 3);
        StepUntil(() => source.volume <= 0, 70);
        // Once faded to silence, the same index restarts from the asked time and, with fading off,
        // at full volume.
        music.playSound(1, 2, false, 0);
        Assert.Equal(2, source.time);
        Assert.Equal(1, source.volume);

        source.time = 12.5f;
        // pause toggles, so the second call resumes the same clip at 12.5 s.
        music.pause();
        Assert.False(source.isPlaying);
        music.pause();
        Assert.True(source.isPlaying);
        Assert.Equal(music.BGMMusics[1], source.clip);
        Assert.Equal(12.5f, source.time);
    }

    [Fact]
    public void EffectsPlayByIndexAtTheAskedVolumeTimesTheEffectsVolume()
    {
        AudioClip[] clips = EffectsSource.GetComponent<SFXMaster>().soundEffects;
        EffectsSource.volume = 0.8f;
        // The asked 0.5 times the effects volume of 0.8 is recorded as 0.4, and the call without a
        // volume is recorded at 1.
        ExtensionMethods.playSfx(3, 0.5f);
        ExtensionMethods.playSfx(2);
        Assert.Equal(new[] { (clips[3], 0.4f), (clips[2], 1f) }, EffectsSource.clipsPlayed);
        GameObject enemy = Build.Object("Enemy");
        AudioSource own = enemy.AddComponent<AudioSource>();
        enemy.Add<EnemiesAudio>(e => e.audioPlayer = own);
        enemy.Activate();
        ExtensionMethods.playSfx(4, own, 0.5f);
        ExtensionMethods.playSfx(5, own);
        Assert.Equal(new[] { (clips[4], 0.4f), (clips[5], 1f) }, own.clipsPlayed);
        // The enemy's own source takes the effects volume of 0.8 and keeps it after the effects
        // volume drops to 0.3.
        Host.Step();
        Assert.Equal(0.8f, own.volume);
        EffectsSource.volume = 0.3f;
        Host.Step();
        Assert.Equal(0.8f, own.volume);
    }
}
