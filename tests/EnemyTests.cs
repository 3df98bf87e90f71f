/*
 * Exercises enemy behaviour in small scenes: tank hit points and doors, the hit-point table for
 * one and two players, spawner limits, activator areas, walls and difficulty scaling. Door and
 * Tank build tagged, configured objects and activate them. Each test first sets up a level, then
 * sends trigger messages or destroys objects directly, and steps the host so destruction and
 * start-up logic take effect before it asserts.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Stage
{
    /// <summary>
    /// Several doors may share one id, which lets a test check that a whole group opens together
    /// while doors with another id stay.
    /// </summary>
    static GameObject Door(int id)
    {
        GameObject door = Build.Object("Door " + id, "Door");
        door.Add<Door>(d => d.id = id);
        return door.Activate();
    }

    /// <summary>
    /// The tank starts at 5 hp. Its destroy handler is given the door id to open, an explosion
    /// effect to spawn and a camera-shake request.
    /// </summary>
    static GameObject Tank(string name, int doorId)
    {
        GameObject tank = Build.Object(name, "Enemy");
        tank.Add<EnemiesScript>(e => { e.monsterName = EnemiesScript.monsters.Tank; e.hp = 5; });
        tank.Add<OnDestroyedScript>(o => { o.doorId = doorId; o.explosionPrefab = Build.Effect("Explosion"); o.cameraShake = true; });
        return tank.Activate();
    }

    [Fact]
    public void TankTakesItsTableHpLosesBulletDamageAndTheLastOneOpensItsDoors()
    {
        Level();
        GameObject firstDoor = Door(1), secondDoor = Door(1), otherDoor = Door(2);
        GameObject tankA = Tank("Tank A", 1), tankB = Tank("Tank B", 1);
        EnemiesScript enemy = tankA.GetComponent<EnemiesScript>();
        // A hit on the first frame is expected to leave hp at 5 and the bullet alive, so damage
        // only counts once the tank has switched to its table hp.
        Collider2D early = PlayerBullet();
        tankA.SendMessage("OnTriggerEnter2D", early);
        Host.Step();
        Assert.Equal(5, enemy.hp);
        Assert.True(early != null);
        // Within 10 steps the tank is expected to take its table hp of 20. The same bullet then
        // takes it to 19 and is removed on the next step.
        StepUntil(() => enemy.hp == 20, 10);
        tankA.SendMessage("OnTriggerEnter2D", early);
        Assert.Equal(19, enemy.hp);
        Host.Step();
        Assert.True(early == null);

        // With hp forced to 1, one bullet destroys the tank, spawns exactly one explosion clone
        // and starts the camera shake. The id-1 doors stay because Tank B still holds that id.
        enemy.hp = 1;
        Collider2D last = PlayerBullet();
        tankA.SendMessage("OnTriggerEnter2D", last);
        Host.Step();
        Assert.True(tankA == null);
        Assert.Equal(1, CountNamed("Explosion(Clone)"));
        Assert.True(Private<bool>(Camera.main.GetComponent<CameraScript>(), "shaking"));
        Assert.True(firstDoor != null && secondDoor != null);

        // Destroying the other tank directly, not by a bullet, still opens both id-1 doors and
        // leaves the id-2 door, so the doors open when the last enemy with that id is gone.
        Object.Destroy(tankB);
        Host.Step();
        Assert.True(firstDoor == null && secondDoor == null);
        Assert.True(otherDoor != null);
    }

    [Fact]
    public void TableHpIsHalfAgainForTwoPlayersAndZeroForAnUnknownName()
    {
        // With two players the Tank table value of 20 becomes 30, half again. A name missing from
        // the table maps to 0.
        Level(twoPlayers: true);
        Host.Step();
        Assert.Equal(30, ExtensionMethods.getEnemyHp("Tank"));
        Assert.Equal(0, ExtensionMethods.getEnemyHp("Nobody"));
    }

    [Fact]
    public void SpawnerStopsAtItsLimitAndSwitchesObjectsOnButZeroMeansNoLimit()
    {
        Level();
        // The enemy and its spawn animation are prefabs. The spawner spawns the first enemy at
        // once and then every 0.2 seconds. It returns the done object so the test can see whether
        // that object was switched on once spawning finished.
        GameObject Spawner(string name, int limit)
        {
            GameObject enemy = Build.Object(name, "Enemy", prefab: true);
            enemy.Add<OnDestroyedScript>();
            GameObject animation = Build.Object(name + " Spawn", prefab: true);
            animation.Add<OneEnemySpawner>(o => o.spawnCooldown = 0.1f);
            GameObject done = Build.Object(name + " Done");
            GameObject spawner = Build.Object(name + " Spawner");
            spawner.Add<EnemySpawner>(s =>
            {
                s.enemyPrefab = enemy;
                s.spawnOneEnemyPrefab = animation;
                s.spawnPoint = spawner.transform;
                s.spawnCooldown = 0.2f;
                s.spawnFirstInstantly = true;
                s.maxSpawnLimit = limit;
                s.activateAfterSpawningDone = new[] { done };
            });
            spawner.Activate();
            return done;
        }
        // A limit of 3 stops at exactly three clones and activates its done object. A limit of 0
        // keeps spawning past three and never activates it.
        GameObject limitedDone = Spawner("Limited", 3), endlessDone = Spawner("Endless", 0);
        Host.Step(100);
        Assert.Equal(3, CountNamed("Limited(Clone)"));
        Assert.True(limitedDone.activeSelf);
        Assert.True(CountNamed("Endless(Clone)") > 3);
        Assert.False(endlessDone.activeSelf);
    }

    [Fact]
    public void ActivatorFiresOnAPlayerOrWithBothPlayersOnTheSecond()
    {
        Level(twoPlayers: true);
        Host.Step();
        Collider2D Player(string name) => Build.Object(name, "Player").Activate().AddComponent<BoxCollider2D>();
        GameObject Activator(bool both, GameObject target)
        {
            GameObject area = Build.Object("Area");
            area.Add<Activator>(a => { a.needBothPlayers = both; a.activates = new[] { target }; });
            return area.Activate();
        }
        GameObject single = Build.Object("Single Target"), pair = Build.Object("Pair Target");
        GameObject singleArea = Activator(false, single), pairArea = Activator(true, pair);
        Collider2D player1 = Player("Player 1"), player2 = Player("Player 2");

        // Player 1 enters both areas. The single area activates its target and removes itself,
        // while the pair area waits until player 2 also enters.
        singleArea.SendMessage("OnTriggerEnter2D", player1);
        pairArea.SendMessage("OnTriggerEnter2D", player1);
        Host.Step();
        Assert.True(single.activeSelf);
        Assert.True(singleArea == null);
        Assert.False(pair.activeSelf);
        pairArea.SendMessage("OnTriggerEnter2D", player2);
        Host.Step();
        Assert.True(pair.activeSelf);
        Assert.True(pairArea == null);
    }

    [Fact]
    public void WallRemovesOnlyPlayerBullets()
    {
        Level();
        // Only the bullet built by PlayerBullet is expected to go. The one tagged EnemyBullet
        // stays after the step.
        GameObject wall = Build.Object("Wall", "Wall").Activate();
        wall.AddComponent<Wall>();
        Collider2D playerBullet = PlayerBullet();
        Collider2D enemyBullet = Build.Object("Enemy Bullet", "EnemyBullet").Activate().AddComponent<BoxCollider2D>();
        wall.SendMessage("OnTriggerEnter2D", playerBullet);
        wall.SendMessage("OnTriggerEnter2D", enemyBullet);
        Host.Step();
        Assert.True(playerBullet == null);
        Assert.True(enemyBullet != null);
    }

    [Fact]
    public void DifficultyUpRaisesEveryEnemyUnderTheParentByHalfRoundedAndKeepsItOverTheTableHp()
    {
        Level();
        GameObject parent = Build.Object("Room");
        EnemiesScript strong = Build.Object("Strong", parent: parent).Add<EnemiesScript>(e => e.hp = 20);
        GameObject hidden = Build.Object("Hidden", parent: parent);
        hidden.SetActive(false);
        EnemiesScript weak = hidden.Add<EnemiesScript>(e => e.hp = 3);
        EnemiesScript tank = Build.Object("Tank", parent: parent).Add<EnemiesScript>(e => e.monsterName = EnemiesScript.monsters.Tank);
        // Called while the parent is still inactive, and the inactive child is raised too: 20
        // becomes 30, and 3 becomes 4 from 3 × 1.5 = 4.5.
        ExtensionMethods.difficultyUp(parent);
        Assert.Equal(30, strong.hp);
        Assert.Equal(4, weak.hp);
        // After activation Strong is still at 30, and the Tank ends at 30, its table 20 raised by
        // half, so the raise holds once the table value is taken.
        parent.Activate();
        Host.Step(10);
        Assert.Equal(30, strong.hp);
        Assert.Equal(30, tank.hp);
    }
}
