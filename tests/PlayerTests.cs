/*
 * Drives the player script through a built level and checks its spawn, movement, shooting, hits,
 * death and scene change. The Player helper builds the shared data object, camera, player and game
 * master, and returns the activated script. The optional callback can set upgrade levels before
 * the stats are recomputed. Each test then advances frames with Host.Step or StepUntil and feeds
 * axes, mouse, keys and OnTriggerEnter2D messages. Hits come from an EnemyBullet-tagged collider
 * sent straight to the player's trigger handler, so no physics contact is needed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : Stage
{
    /// <summary>
    /// Set on each Player call so a test can read playerCount after the player dies.
    /// </summary>
    GameMaster gameMaster;

    /// <summary>
    /// levels edits the PlayerStats before UpdatePlayerStats runs, so derived values follow the
    /// chosen levels; when it is null the stats keep what Build.DataTransfer(1, 1) made.
    /// </summary>
    PlayerScript Player(System.Action<PlayerStats> levels = null)
    {
        DataTransfer dt = Build.DataTransfer(1, 1);
        if (levels != null)
        {
            levels(dt.GetPlayerStats());
            dt.GetPlayerStats().UpdatePlayerStats();
        }
        Build.Camera();
        GameObject player = Build.Player("Player 1");
        gameMaster = Build.GameMaster(player);
        // Skips the game master's intro, as Stage.Level does.
        gameMaster.startEffect = false;
        return player.Activate().GetComponent<PlayerScript>();
    }

    /// <summary>
    /// The tests check that a bullet passed in as a hit is gone one frame later.
    /// </summary>
    static Collider2D EnemyBullet() => Build.Object("Enemy Bullet", "EnemyBullet").Activate().AddComponent<BoxCollider2D>();

    [Fact]
    public void AppearsAfterSpawnTimeMovesShootsAndIsHitUntilItDies()
    {
        PlayerScript player = Player();
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        Host.Step();
        Assert.Equal(2, player.getHp());
        Assert.Equal(6, player.playerSpeed);
        Assert.Equal(0, sprite.color.a);
        Assert.False(player.CC2D.enabled);
        Assert.Equal(1, CountNamed("Player Spawn(Clone)"));
        // The player turns active after about half a second; the upper bound allows for the frame
        // that crosses it.
        StepUntil(() => player.active);
        Assert.InRange(Time.time, 0.5f, 0.56f);
        Assert.Equal(1, sprite.color.a);
        Assert.True(player.CC2D.enabled);
        Assert.Equal(player.gameObject, Object.FindObjectOfType<AfterImage>().player);

        // Each keyboard axis moves the player at playerSpeed. With both axes at 1 the speed is
        // still 6 rather than 6√2 ≈ 8.49, so diagonal input is scaled down to unit length.
        Input.SetAxis("Player 1 KHorizontal", 1);
        Host.Step();
        Assert.Equal(new Vector2(6, 0), player.GetComponent<Rigidbody2D>().velocity);
        Input.SetAxis("Player 1 KVertical", 1);
        Host.Step();
        Assert.Equal(6, player.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Input.SetAxis("Player 1 KHorizontal", 0);
        Input.SetAxis("Player 1 KVertical", 0);

        Host.Step(5);
        // Aiming three units straight above the player is why the bullet later flies at (0, 16).
        Input.mousePosition = Build.ScreenPoint(player.transform.position + new Vector3(0, 3, 0));
        Host.Step();
        Input.SetMouseButton(0, true);
        Host.Step();
        // The first bullet appears on the press frame and none follows in the next three. A second
        // one arrives within the four frames after that, so held fire repeats every few frames,
        // not every frame.
        Assert.Equal(1, Count("PlayerBullet"));
        Host.Step(3);
        Assert.Equal(1, Count("PlayerBullet"));
        StepUntil(() => Count("PlayerBullet") == 2, 4);
        Input.SetMouseButton(0, false);
        // Either of the two bullets may be found, so these checks depend on the aim staying the
        // same between shots.
        GameObject bullet = GameObject.FindGameObjectWithTag("PlayerBullet");
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0, velocity.x, 3);
        Assert.Equal(16, velocity.y, 3);
        Assert.Equal(1, bullet.GetComponent<PlayerBullet>().GetDamage());

        Collider2D hit = EnemyBullet();
        // The first hit takes hp from 2 to 1 and swaps the sprite to playerRed.
        player.gameObject.SendMessage("OnTriggerEnter2D", hit);
        Assert.Equal(1, player.getHp());
        Assert.Equal(player.playerRed, sprite.sprite);
        Host.Step();
        Assert.True(hit == null);
        // A hit right after the first leaves hp at 1, because the player cannot be hurt again
        // straight away.
        player.gameObject.SendMessage("OnTriggerEnter2D", EnemyBullet());
        Assert.Equal(1, player.getHp());
        // After 101 frames the sprite is fully opaque again and a hit counts: hp drops from 1 to
        // 0, a death effect spawns, playerCount falls to 0 and the object is destroyed one frame
        // later.
        Host.Step(101);
        Assert.Equal(1, sprite.color.a);
        player.gameObject.SendMessage("OnTriggerEnter2D", EnemyBullet());
        Assert.Equal(0, player.getHp());
        Assert.Equal(1, CountNamed("Player Death(Clone)"));
        Assert.Equal(0, gameMaster.playerCount);
        Host.Step();
        Assert.True(player == null);
    }

    [Fact]
    public void TheRightStickAimsTheControllerPlayerStraightRightToo()
    {
        // With useController set, the right stick turns the player so that transform.right follows
        // the stick: up gives right.y = 1 and right gives right.x = 1.
        PlayerScript player = Player();
        player.useController = true;
        StepUntil(() => player.active);
        Input.SetAxis("Player 1 RJVertical", 1);
        Host.Step();
        Assert.Equal(1, player.transform.right.y, 3);
        Input.SetAxis("Player 1 RJVertical", 0);
        Input.SetAxis("Player 1 RJHorizontal", 1);
        Host.Step();
        Assert.Equal(1, player.transform.right.x, 3);
    }

    /// <summary>
    /// At shield level 0 right-click leaves no uses, the shield does not grow and the hit costs 1
    /// hp (2 to 1). At level 1 the click leaves one use, SlowScale grows the shield and the hit is
    /// blocked, so hp stays 2.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1)]
    [InlineData(1, 1, 2)]
    public void ShieldRisesOnlyWithUsesLeftAndBlocksHits(int shieldLevel, float usesLeft, int hpAfterHit)
    {
        PlayerScript player = Player(stats => stats.BubbleShieldLevel = shieldLevel);
        StepUntil(() => player.active);
        Input.SetMouseButton(1, true);
        Host.Step();
        Assert.Equal(usesLeft, player.getShieldUses());
        Assert.Equal(shieldLevel == 1, player.playerShield.GetComponent<SlowScale>().increase);
        Collider2D hit = EnemyBullet();
        player.gameObject.SendMessage("OnTriggerEnter2D", hit);
        Assert.Equal(hpAfterHit, player.getHp());
        Host.Step();
        Assert.True(hit == null);
    }

    [Fact]
    public void TimeStopFollowsThePlayerWhileUsesLast()
    {
        // SystemFreezeLevel 1 gives one use. F spawns one TimeStop and leaves zero uses. The
        // TimeStop follows the player to (2, 3, 0), and a second F after 60 frames adds nothing.
        PlayerScript player = Player(stats => stats.SystemFreezeLevel = 1);
        StepUntil(() => player.active);
        Press(KeyCode.F);
        Assert.Equal(1, Count("TimeStop"));
        Assert.Equal(0, player.getTimeStopUses());
        player.transform.position = new Vector3(2, 3, 0);
        Host.Step();
        Assert.Equal(player.transform.position, GameObject.FindGameObjectWithTag("TimeStop").transform.position);
        Host.Step(60);
        Press(KeyCode.F);
        Assert.Equal(1, Count("TimeStop"));
    }

    [Fact]
    public void ChangeSceneCarriesTheStatsIntoTheBossSceneWhereAnAbsentPlayerIsRemoved()
    {
        // The player is hit once so that hp 1 has to carry over. The exit trigger loads Bossu, and
        // Pixelate grows meanwhile: 2 to 4 after three frames, 20 once the scene is up. The new
        // player starts at 2 hp and the stats trigger restores 1. Player 2 and the saved-stats
        // holder are then destroyed.
        PlayerScript player = Player();
        Build.Object("Saved Stats").Activate().AddComponent<SaveStatsFromScene>();
        GameObject exit = Build.Object("Exit").Activate();
        exit.AddComponent<changeScene>();
        StepUntil(() => player.active);
        player.gameObject.SendMessage("OnTriggerEnter2D", EnemyBullet());
        Assert.Equal(1, player.getHp());

        PlayerScript[] next = new PlayerScript[2];
        GameObject statsTrigger = null;
        // Subscribed before the exit fires, because the loaded scene has no objects until this
        // handler builds them; next and statsTrigger pass those objects back to the test.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Assert.Equal("Bossu", scene.name);
            Build.Camera();
            next[0] = Build.Player("Player 1").Activate().GetComponent<PlayerScript>();
            next[1] = Build.Player("Player 2").Activate().GetComponent<PlayerScript>();
            Build.Object("Saved Stats").Activate().AddComponent<SaveStatsFromScene>();
            statsTrigger = Build.Object("Stats Trigger").Activate();
            statsTrigger.AddComponent<LoadStatsOnTrigger>();
        };
        exit.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
        Pixelate pixelate = Camera.main.GetComponent<Pixelate>();
        Host.Step(3);
        Assert.InRange(pixelate.pixelSizeX, 2, 4);
        StepUntil(() => next[0] != null, 60);
        Assert.Equal(20, pixelate.pixelSizeX);
        Host.Step();
        Assert.Equal(2, next[0].getHp());
        statsTrigger.SendMessage("OnTriggerEnter2D", next[0].GetComponent<BoxCollider2D>());
        Host.Step();
        Assert.Equal(1, next[0].getHp());
        Assert.True(next[1] == null);
        Assert.True(Object.FindObjectOfType<SaveStatsFromScene>() == null);
    }
}
