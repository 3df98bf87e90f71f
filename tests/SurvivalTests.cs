/*
 * Checks the survival scripts: a wave spawner that pauses while a player is in range, its enabler,
 * the run timer, a random spawner that only uses far spawn points, and the high-score screen that
 * keeps the top three times in PlayerPrefs. Enemies are an Enemy-tagged Runner prefab, brought in
 * through a spawn-animation prefab whose OneEnemySpawner waits 0.1 s. The player is only a
 * Player-tagged object with a box collider. Tests send it to trigger handlers, or destroy it to
 * end a run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : Stage
{
    public SurvivalTests() : base("Survival")
    {
    }

    static GameObject Runner()
    {
        GameObject runner = Build.Object("Runner", "Enemy", prefab: true);
        runner.Add<OnDestroyedScript>();
        return runner;
    }

    static GameObject SpawnAnimation()
    {
        GameObject animation = Build.Object("Runner Spawn", prefab: true);
        animation.Add<OneEnemySpawner>(o => o.spawnCooldown = 0.1f);
        return animation;
    }

    /// <summary>
    /// No PlayerScript is added: only the tag, the position and a collider for trigger messages
    /// matter here.
    /// </summary>
    static Collider2D Player(Vector3 at)
    {
        GameObject player = Build.Object("Player 1", "Player").Activate();
        player.transform.position = at;
        return player.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void AWaveSpawnsWhileNoPlayerIsNearThenGrowsAndTheTimerCounts()
    {
        Collider2D player = Player(Vector3.zero);
        GameObject gate = Build.Object("Gate");
        GameObject spawnerObject = Build.Object("Spawner");
        Build.Object("Range", parent: spawnerObject).Add<CircleCollider2D>();
        SurvivalSpawner spawner = spawnerObject.Add<SurvivalSpawner>(s =>
        {
            s.enemyGameObject = Runner();
            s.spawnOneEnemyPrefab = SpawnAnimation();
            s.spawnPoint = spawnerObject.transform;
            s.maxSpawnInterval = 1;
            s.minSpawnInterval = 0.5f;
            s.spawnIntervalReduction = 0.25f;
            s.spawnMultiplier = 1;
            s.baseSpawnAmount = 2;
            s.activateAfterSpawningDone = new[] { gate };
        });
        GameObject enabler = Build.Object("Enabler");
        enabler.Add<SpawnerEnabler>(e => e.activateDisabledSpawners = new[] { spawnerObject });
        GameObject canvas = Build.Object("Canvas");
        canvas.Add<Canvas>(c => c.worldCamera = Build.Camera());
        Text timerText = Build.Object("Timer Text", parent: canvas).Add<Text>();
        canvas.Activate();
        SurvivalTimer timer = Build.Object("Timer", "Timer").Add<SurvivalTimer>(t => t.timerText = timerText);
        timer.gameObject.Activate();
        TestButtonScript button = Build.Object("Timer Button").Activate().AddComponent<TestButtonScript>();
        spawnerObject.Activate();

        // Before any trigger message the spawner counts no player in range, so the first Runner
        // appears.
        Host.Step(10);
        Assert.Equal(1, CountNamed("Runner(Clone)"));
        Assert.Null(canvas.GetComponent<Canvas>().worldCamera);
        Assert.Equal("0:00:000", timerText.text);
        // While the player stays in range no further Runner spawns, even over 60 frames.
        spawnerObject.SendMessage("OnTriggerStay2D", player);
        Host.Step(60);
        Assert.Equal(1, CountNamed("Runner(Clone)"));
        // Once the player leaves, the wave finishes, the spawner deactivates and the gate opens.
        // The interval drops from 1 to 0.75 (minus 0.25, still above the 0.5 minimum) and the
        // multiplier goes from 1 to 2.
        spawnerObject.SendMessage("OnTriggerExit2D", player);
        StepUntil(() => !spawnerObject.activeSelf, 60);
        Assert.True(gate.activeSelf);
        Assert.Equal(0.75f, spawner.spawnInterval);
        Assert.Equal(2, spawner.spawnMultiplier);
        Host.Step(10);
        Assert.Equal(2, CountNamed("Runner(Clone)"));
        // Re-enabled, the spawner's limit is baseSpawnAmount × spawnMultiplier = 2 × 2 = 4.
        enabler.Activate();
        Host.Step();
        Assert.True(spawnerObject.activeSelf);
        Assert.Equal(4, spawner.currentSpawnLimit);

        // The first toggle starts the timer. 50 frames count one second, so each frame is 0.02 s.
        button.ToggleTimer();
        Host.Step(50);
        Assert.Equal(1, timer.timer, 3);
        button.ToggleTimer();
        // The timer is stopped here, so the step only redraws: 75.4321 s shows as 1:15:432. If it
        // were running, the extra frame would make it 1:15:452.
        timer.timer = 75.4321f;
        Host.Step();
        Assert.Equal("1:15:432", timerText.text);
        // Restarted, then the player is destroyed; from the next frame on the timer stops
        // changing.
        button.ToggleTimer();
        Object.Destroy(player.gameObject);
        Host.Step();
        float counted = timer.timer;
        Host.Step(10);
        Assert.Equal(counted, timer.timer);
    }

    [Fact]
    public void TheRandomSpawnerUsesOnlySpawnersTenUnitsFromThePlayer()
    {
        Player(Vector3.zero);
        Transform near = Build.Object("Near").Activate().transform, far = Build.Object("Far").Activate().transform;
        near.position = new Vector3(3, 0, 0);
        far.position = new Vector3(0, 15, 0);
        RandomSpawnerTest spawner = Build.Object("Random Spawner").Add<RandomSpawnerTest>(r =>
        {
            r.enemiesList = new[] { Runner() };
            r.spawnersList = new[] { near, far };
            r.enemySpawnAmount = 3;
            r.spawnInterval = 5;
            r.spawnAnim = SpawnAnimation();
            r.spawnIncreaseAmountTimer = 60;
            r.spawnIntervalDecrease = 60;
        });
        spawner.gameObject.Activate();
        Host.Step();
        Transform[] spawned = Object.FindObjectsOfType<OneEnemySpawner>().Select(o => o.transform).ToArray();
        Assert.Equal(3, spawned.Length);
        Assert.All(spawned, s => Assert.Equal(far.position, s.position));
        Assert.Equal(5, spawner.spawnTimer);
    }

    /// <summary>
    /// Writes best[i] under TopTime{i}Save before the scores script starts, so it reads them as the
    /// stored top times.
    /// </summary>
    SurvivalHighScores Scores(params float[] best)
    {
        for (int i = 0; i < best.Length; i++)
        {
            PlayerPrefs.SetFloat("TopTime" + i + "Save", best[i]);
        }
        Build.DataTransfer(1, 0);
        Build.Camera();
        GameObject canvas = Build.Object("Canvas");
        canvas.Add<Canvas>();
        Text Label(string name) => Build.Object(name, parent: canvas).Add<Text>();
        GameObject panel = Build.Object("End Panel", parent: canvas);
        panel.SetActive(false);
        SurvivalHighScores scores = Build.Object("Timer", "Timer").Add<SurvivalHighScores>(s =>
        {
            s.top0 = Label("Top 0");
            s.top1 = Label("Top 1");
            s.top2 = Label("Top 2");
            s.endText = Label("End Text");
            s.panel = panel;
        });
        canvas.Activate();
        scores.gameObject.Activate();
        return scores;
    }

    /// <summary>
    /// With stored times 100, 50 and 20, a new time takes its rank, pushes lower ones down and
    /// drops the third. 150 gives 150, 100, 50; 70 gives 100, 70, 50; 30 gives 100, 50, 30; 10
    /// changes nothing.
    /// </summary>
    [Theory]
    [InlineData(150, "New best highscore!", new[] { 150f, 100, 50 })]
    [InlineData(70, "New 2nd best score!", new[] { 100f, 70, 50 })]
    [InlineData(30, "New 3rd best score!", new[] { 100f, 50, 30 })]
    [InlineData(10, "You didn't get a record.", new[] { 100f, 50, 20 })]
    public void WhenNoPlayerIsLeftTheTimeTakesItsPlaceInTheTopThree(float survived, string message, float[] top)
    {
        SurvivalHighScores scores = Scores(100, 50, 20);
        GameObject player = Player(Vector3.zero).gameObject;
        // Five frames of 0.02 s give 0.1 while the player lives, and the end panel stays hidden.
        Host.Step(5);
        Assert.Equal(0.1f, scores.survTimer, 3);
        Assert.False(scores.panel.activeSelf);
        // The frame after the player is destroyed still shows no panel. The time is then set, and
        // the next frame ranks it, writes the message, opens the panel and sets the canvas camera
        // to the main camera.
        Object.Destroy(player);
        Host.Step();
        scores.survTimer = survived;
        Host.Step();
        Assert.Equal(message, scores.endText.text);
        Assert.True(scores.panel.activeSelf);
        Assert.Equal(Camera.main, GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera);
        Assert.Equal(top, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetFloat("TopTime" + i + "Save")));
        // top1 is shown as minutes:seconds:000, so 70 appears as 1:10:000.
        Assert.Equal(string.Format("{0:0}:{1:00}:000", (int)top[1] / 60, (int)top[1] % 60), scores.top1.text);
    }

    [Fact]
    public void ResetClearsTheTimesRetryReloadsAndQuitAsksTheGameMaster()
    {
        SurvivalHighScores scores = Scores(100);
        Host.Step();
        Assert.Equal("1:40:000", scores.top0.text);
        Assert.Equal("--:--:--", scores.top1.text);
        scores.ResetScores();
        Host.Step();
        Assert.Equal("Highscores reset!", scores.endText.text);
        Assert.Equal("--:--:--", scores.top0.text);
        Assert.Equal(0, PlayerPrefs.GetFloat("TopTime0Save"));

        List<string> loaded = new List<string>();
        // Records every later load, so the list below holds the retry and the two quit loads in
        // order.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        scores.RetryButton();
        Host.Step();
        Assert.Equal(new[] { "Survival" }, loaded);

        SurvivalHighScores again = Scores();
        // QuitButton goes through a GameMaster, so one is built in the reloaded scene. Quit loads
        // Hub Day 1 and then Computer_Menu_Scene.
        Build.GameMaster(null).startEffect = false;
        Host.Step();
        again.QuitButton();
        StepUntil(() => loaded.Count == 3, 10);
        Assert.Equal(new[] { "Survival", "Hub Day 1", "Computer_Menu_Scene" }, loaded);
    }
}
