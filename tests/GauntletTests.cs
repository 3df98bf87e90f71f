/*
 * Drives gauntlet mode from the briefing through its phases to a win or a loss. Gauntlet builds
 * the whole scene: players, two spawners sharing three grunt prefabs, a boss prefab, a canvas with
 * phase text and a black screen, and the master component wired to them. It records every loaded
 * scene name, so tests can check where Esc or R leads. The fields keep the master and spawners so
 * assertions can read their public state between steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GauntletTests : Stage
{
    readonly List<string> loaded = new List<string>();
    GauntletMain gauntlet;
    GauntletSpawner[] spawners;

    PlayerScript[] Gauntlet(int players)
    {
        // Subscribed before any load so each later scene load is recorded in order.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        Build.DataTransfer(1, 1);
        Build.Camera();
        PlayerScript[] found = Enumerable.Range(1, players).Select(i => Build.Player("Player " + i).Activate().GetComponent<PlayerScript>()).ToArray();
        GameObject[] grunts = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject grunt = Build.Object("Grunt " + i, "Enemy", prefab: true);
            grunt.Add<OnDestroyedScript>();
            return grunt;
        }).ToArray();
        spawners = Enumerable.Range(0, 2).Select(i => Build.Object("Spawner " + i).Activate().Add<GauntletSpawner>(s => { s.id = i; s.enemyPrefabs = grunts; })).ToArray();
        GameObject boss = Build.Object("Gauntlet Boss", "Boss", prefab: true);
        boss.Add<OnDestroyedScript>();
        GameObject canvas = Build.Object("Canvas");
        Text phaseText = Build.Object("Phase Text", parent: canvas).Add<Text>();
        Image black = Build.Object("Black Screen", parent: canvas).Add<Image>();
        canvas.Activate();
        GameObject master = Build.Object("Gauntlet Master", "GauntletMaster");
        gauntlet = master.Add<GauntletMain>(g =>
        {
            g.phaseText = phaseText;
            g.blackScreen = black;
            g.gauntletSpawners = spawners.Select(s => s.gameObject).ToArray();
            g.bossPrefab = boss;
            g.bossSpawnPoint = master.transform;
            g.goScene = "Hub Day 1";
        });
        master.Activate();
        return found;
    }

    [Fact]
    public void PhasesBriefSpawnAndClearUntilTheBossFallsAndTheWinCountsTheHits()
    {
        PlayerScript player = Gauntlet(1)[0];
        // After 140 steps the run is still in phase 0. Phase 1 and its briefing text follow within
        // 15 more steps, and spawning starts only after a further 190 or more steps.
        Host.Step(140);
        Assert.Equal(0, gauntlet.phase);
        StepUntil(() => gauntlet.phaseText.text == "Phase 1\n\nDestroy 10 enemies!", 15);
        Assert.Equal(1, gauntlet.phase);
        Host.Step(190);
        Assert.False(spawners[0].active);
        StepUntil(() => spawners[0].active, 15);
        // When spawning starts, each spawner's enemyId reads 0 and the briefing text is cleared.
        Assert.All(spawners, s => Assert.Equal(0, s.enemyId));
        Assert.Equal(string.Empty, gauntlet.phaseText.text);

        // One enemy bullet hits the player, which the win text later reports as 1 hit.
        player.gameObject.SendMessage("OnTriggerEnter2D", Build.Object("Enemy Bullet", "EnemyBullet").Activate().AddComponent<BoxCollider2D>());
        int destroyed = 0;
        // Destroys enemies as they appear until nine are gone and another is alive, so the tenth
        // kill can be made with a stray bullet present.
        StepUntil(() =>
        {
            if (destroyed == 9 && Count("Enemy") > 0)
            {
                return true;
            }
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy").Take(9 - destroyed))
            {
                Object.Destroy(enemy);
                destroyed++;
            }
            return false;
        });
        // The tenth kill ends phase 1. Every enemy and enemy bullet, the stray included, is
        // cleared and the spawners stop. Phase 2 starts only after a pause of more than 48 steps.
        Build.Object("Stray Bullet", "EnemyBullet").Activate();
        Object.Destroy(GameObject.FindGameObjectWithTag("Enemy"));
        Host.Step();
        Assert.Equal(0, Count("Enemy") + Count("EnemyBullet"));
        Assert.All(spawners, s => Assert.False(s.active));
        Host.Step(48);
        Assert.Equal(1, gauntlet.phase);
        StepUntil(() => gauntlet.phase == 2, 5);
        Host.Step();
        Assert.Equal("Phase 2\n\nDestroy 20 enemies!", gauntlet.phaseText.text);

        // Calls targetDestroyed repeatedly while spawning is active, skipping phases 2 to 5 until
        // the boss appears in phase 6.
        StepUntil(() =>
        {
            while (spawners[0].active && gauntlet.phase < 6)
            {
                gauntlet.targetDestroyed();
            }
            return Count("Boss") == 1;
        });
        Assert.Equal(6, gauntlet.phase);
        Object.Destroy(GameObject.FindGameObjectWithTag("Boss"));
        // Killing the boss freezes time within 60 steps. The fade is set to ignore time scale so
        // the black screen can reach full alpha, and Time.time stays fixed while frozen.
        StepUntil(() => Time.timeScale == 0, 60);
        Assert.Equal("Hacking success!\n\nBut you took 1 hits lol\n\nPress Esc to disconnect\nor R to retry", gauntlet.phaseText.text);
        Assert.Equal(1, gauntlet.blackScreen.targetAlpha);
        Assert.True(gauntlet.blackScreen.fadeIgnoresTimeScale);
        float frozen = Time.time;
        Host.Step(5);
        Assert.Equal(frozen, Time.time);
        // Esc loads the scene named in goScene and restores the time scale to 1.
        Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal(new[] { "Hub Day 1" }, loaded);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheRunIsLostOnlyWhenEveryPlayerIsDownAndRRetries()
    {
        // With two players, the first death leaves the run going. Only the second death shows the
        // failure text and stops the spawners, and R then loads the retry scene.
        PlayerScript[] players = Gauntlet(2);
        Host.Step(400);
        Assert.True(spawners[0].active);
        players[0].instaKill();
        Assert.NotEqual("Hacking failed!\n\nPress Esc to disconnect\nor R to retry", gauntlet.phaseText.text);
        players[1].instaKill();
        Assert.Equal("Hacking failed!\n\nPress Esc to disconnect\nor R to retry", gauntlet.phaseText.text);
        Assert.All(spawners, s => Assert.False(s.active));
        Press(KeyCode.R);
        Host.Step();
        Assert.Equal(new[] { "Talbezo_Scene" }, loaded);
    }
}
