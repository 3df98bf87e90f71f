/*
 * Checks objects that persist across scene loads. The first DataTransfer, the audio manager and
 * SaveStatsFromScene survive a load, while copies built during that load are removed. Calling die
 * lets a later copy become SaveStatsFromScene.Instance. A second test has InGameData hide an
 * unconnected Player 2 and remove the DataTransfer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class KeptObjectsTests : Stage
{
    [Fact]
    public void TheFirstInstancesLiveThroughSceneLoadsAndLaterCopiesGo()
    {
        DataTransfer first = Build.DataTransfer(1, 1);
        SaveStatsFromScene firstStats = Build.Object("Saved Stats").Activate().AddComponent<SaveStatsFromScene>();
        SaveStatsFromScene nextStats = null;
        GameObject audioCopy = null;
        // The handler builds fresh copies on every load, so each load checks that duplicates are
        // removed.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Build.DataTransfer(2, 2);
            audioCopy = Build.Audio();
            nextStats = Build.Object("Saved Stats").Activate().AddComponent<SaveStatsFromScene>();
        };
        SceneManager.LoadScene("Level2");
        Host.Step(2);
        Assert.True(first != null);
        Assert.Equal(first, GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>());
        Assert.Equal(1, Count("Data Transfer"));
        Assert.True(audioCopy == null);
        Assert.Equal(Music.gameObject.transform.root.gameObject, AudioSettingsManager.Instance.gameObject);
        Assert.True(nextStats == null);
        Assert.Equal(firstStats, SaveStatsFromScene.Instance);

        // After die, the first stats object is gone by the next load, and the copy built during
        // that load becomes the instance.
        firstStats.die();
        SceneManager.LoadScene("Level3");
        Host.Step(2);
        Assert.True(firstStats == null);
        Assert.Equal(nextStats, SaveStatsFromScene.Instance);
    }

    [Fact]
    public void InGameDataHidesAnUnconnectedPlayerTwoAndRemovesTheDataTransfer()
    {
        Build.DataTransfer(1, 1);
        GameObject player2 = Build.Object("Player 2", "Player").Activate();
        Build.Object("In Game Data").Activate().AddComponent<InGameData>();
        Host.Step();
        Assert.False(player2.activeSelf);
        Assert.Equal(0, Count("Data Transfer"));
    }
}
