/*
 * Tests the mission-level flow: the pixelated intro, destroying nodes to win, Esc and R after a
 * loss, two-player Esc, and the time limit. Every scene load is recorded with its mode, so tests
 * can check the exact order, such as a single hub load followed by the computer menu added on top.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests : Stage
{
    readonly List<string> loaded = new List<string>();

    public MissionTests()
    {
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + " " + mode);
    }

    [Fact]
    public void IntroPixelatesDownThenWinningAndEscReturnToTheNextDaysHub()
    {
        DataTransfer dt = Build.DataTransfer(1, 1);
        GameMaster gameMaster = Build.MissionLevel(new Vector3(5, 0, 0), new Vector3(-5, 0, 0));
        List<int> sizes = new List<int>();
        Host.Step();
        // Records each distinct pixel size during the intro and checks that player 1 stays
        // inactive until the size reaches 1. Sizes are expected to run from 20 down to 1 over
        // about two seconds of fixed steps.
        int frames = StepUntil(() =>
        {
            if (sizes.LastOrDefault() != gameMaster.pixelate.pixelSizeX)
            {
                sizes.Add(gameMaster.pixelate.pixelSizeX);
            }
            Assert.True(gameMaster.pixelate.pixelSizeX == 1 || !gameMaster.player1.activeSelf);
            return gameMaster.player1.activeSelf;
        });
        Assert.Equal(Enumerable.Range(1, 20).Reverse(), sizes);
        Assert.InRange(frames * Time.fixedDeltaTime, 1.9f, 2.3f);
        // Two nodes were placed, so the count starts at 2 and winning needs both destroyed.
        Assert.Equal(2, gameMaster.nodeCount);
        Assert.Equal(Music.BGMMusics[3], MusicSource.clip);
        Assert.True(MusicSource.isPlaying);

        Object.Destroy(GameObject.Find("Node A"));
        Host.Step();
        Assert.Equal(1, gameMaster.nodeCount);
        Assert.Equal(string.Empty, gameMaster.phaseText.text);
        // Within 20 steps of the last node, the win text shows, the screen fades to black and
        // input no longer moves player 1.
        Object.Destroy(GameObject.Find("Node B"));
        Host.Step(20);
        Assert.Equal("Hacking success!\n\nPress Esc or Start to disconnect", gameMaster.phaseText.text);
        Assert.Equal(1, gameMaster.blackScreen.targetAlpha);
        Input.SetAxis("Player 1 KHorizontal", 1);
        Host.Step();
        Assert.Equal(Vector2.zero, gameMaster.player1.GetComponent<Rigidbody2D>().velocity);

        // Esc fades the music and pixelates back up. The day-2 hub loads singly, then the computer
        // menu additively, and the game master is gone.
        Input.SetKey(KeyCode.Escape, true);
        Host.Step(10);
        Assert.True(Music.volume < 1);
        Assert.InRange(gameMaster.pixelate.pixelSizeX, 2, 19);
        StepUntil(() => loaded.Count == 2);
        Assert.Equal(new[] { "Hub Day 2 Single", "Computer_Menu_Scene Additive" }, loaded);
        Assert.Equal("Hub Day 2", SceneManager.GetActiveScene().name);
        Assert.Equal(20, gameMaster.pixelate.pixelSizeX);
        Assert.True(gameMaster == null);
        // The first read returns true and the next returns false, so reading the flag clears it.
        Assert.True(dt.GetFinishedMission());
        Assert.False(dt.GetFinishedMission());
    }

    /// <summary>
    /// Builds a one-node level, waits out the intro, kills player 1 and checks the failure text
    /// that the loss tests start from.
    /// </summary>
    GameMaster LostLevel()
    {
        Build.DataTransfer(1, 1);
        GameMaster gameMaster = Build.MissionLevel(new Vector3(5, 0, 0));
        StepUntil(() => gameMaster.player1.activeSelf);
        Host.Step();
        gameMaster.player1.GetComponent<PlayerScript>().instaKill();
        Host.Step();
        Assert.Equal("Hacking failed!\n\nPress Esc or Start to disconnect\nPress R or Back to retry", gameMaster.phaseText.text);
        return gameMaster;
    }

    [Fact]
    public void AfterALossRReloadsTheLevel()
    {
        LostLevel();
        Input.SetKey(KeyCode.R, true);
        StepUntil(() => loaded.Count > 0);
        Host.Step(50);
        Assert.Equal(new[] { "Level1 Single" }, loaded);
    }

    [Fact]
    public void EscAfterALossGoesBackToThePreviousSceneAndStopsTheMission()
    {
        LostLevel();
        DataTransfer dt = Object.FindObjectOfType<DataTransfer>();
        Input.SetKey(KeyCode.Escape, true);
        StepUntil(() => loaded.Count == 2);
        Assert.Equal("Hub Day 1 Single", loaded[0]);
        // Esc after a loss sets the private stoppedMission flag and leaves the mission unfinished.
        Assert.True(Private<bool>(dt, "stoppedMission"));
        Assert.False(dt.GetFinishedMission());
    }

    [Fact]
    public void EscInALevelSetToTestTwoPlayersStillReturnsToTheHub()
    {
        // The level comes from Level with two players rather than from MissionLevel, yet Esc still
        // loads the day-1 hub first.
        Level(twoPlayers: true);
        Host.Step();
        Input.SetKey(KeyCode.Escape, true);
        StepUntil(() => loaded.Count == 2);
        Assert.Equal("Hub Day 1 Single", loaded[0]);
    }

    [Fact]
    public void TimeLimitAlertsThenCountsDownAndKillsThePlayers()
    {
        Build.DataTransfer(1, 1);
        GameMaster gameMaster = Build.MissionLevel(new Vector3(5, 0, 0));
        // 75.4 seconds is expected to show as 1:15, since the fraction is dropped, once the alert
        // text clears about 3 seconds in.
        gameMaster.hasTimeLimit = true;
        gameMaster.timeLimit = 75.4f;
        StepUntil(() => gameMaster.player1.activeSelf);
        Host.Step();
        Assert.Equal("INTRUDER ALERT!!", gameMaster.timerText.text);
        StepUntil(() => gameMaster.timerText.text != "INTRUDER ALERT!!");
        Assert.InRange(Time.time, 3f, 3.1f);
        Assert.Equal("1:15", gameMaster.timerText.text);

        // With 1.01 seconds left, two steps empty the timer text and shake the camera. On the next
        // step player 1 is destroyed and playerCount drops to 0.
        gameMaster.timeLimit = 1.01f;
        Host.Step(2);
        Assert.Equal(string.Empty, gameMaster.timerText.text);
        Assert.True(Private<bool>(Camera.main.GetComponent<CameraScript>(), "shaking"));
        Host.Step();
        Assert.True(gameMaster.player1 == null);
        Assert.Equal(0, gameMaster.playerCount);
        Assert.StartsWith("Hacking failed!", gameMaster.phaseText.text);
    }
}
