/*
 * Exercises the first boss from spawn to death. A helper builds the boss with eight shoot points,
 * five damage frames, a spinner, a flashing sprite and templates for cluster bullets, bombs,
 * explosions and discs. The tests then drive it by steps and by trigger messages. They check the
 * spawn, the order of attacks, the damage frames and death, each projectile's flight, the
 * time-stop freeze, the intro sequence, and the diagonal movement with its wall sensors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Stage
{
    /// <summary>
    /// Set by Boss, so bomb and chase checks can measure against its position at (-6, 0, 0).
    /// </summary>
    GameObject player;

    /// <summary>
    /// Builds the level, a player and a fully wired boss, activates the boss and runs one step so
    /// its start-up code has run before any test reads it; spawnEffect chooses whether it begins
    /// with the spawn effect.
    /// </summary>
    Boss1Main Boss(bool spawnEffect)
    {
        Level();
        player = Build.Object("Player 1", "Player").Activate();
        player.transform.position = new Vector3(-6, 0, 0);
        GameObject boss = Build.Object("Boss", "Boss");
        CircleCollider2D bx = boss.Add<CircleCollider2D>();
        GameObject frame = Build.Object("Boss Frame", parent: boss);
        // The boss frame starts hidden, and the spawn test expects the boss to show it once it is
        // ready.
        frame.SetActive(false);
        Transform[] points = Enumerable.Range(0, 8).Select(i =>
        {
            Transform point = Build.Object("Shoot Point " + i, parent: boss).transform;
            // Points 0 to 3 sit at 0, 90, 180 and 270 degrees, and points 4 to 7 add 45 to fall
            // between them; for example, i = 5 gives 495, that is 135 degrees. All eight are two
            // units from the centre.
            point.localPosition = Quaternion.AngleAxis(i * 90 + (i > 3 ? 45 : 0), Vector3.forward) * new Vector3(2, 0, 0);
            return point;
        }).ToArray();
        SpriteRenderer[] frames = Enumerable.Range(0, 5).Select(i => Build.Object("Damage Frame " + i, parent: boss).Add<SpriteRenderer>()).ToArray();
        SpinScript spin = Build.Object("Spinner", parent: boss).Add<SpinScript>(s => s.rotateSpeed = 3);
        SpriteRenderer sprite = boss.Add<SpriteRenderer>();
        FlashSprite flash = boss.Add<FlashSprite>(f => { f.spriteRenderer = sprite; f.flashingTime = 2; f.flashCooldown = 0.2f; });
        AudioSource source = boss.Add<AudioSource>();

        // The tests find the boss's copies of these templates by their "(Clone)" names.
        GameObject bullet = Build.Object("Cluster Bullet", "EnemyBullet", prefab: true);
        bullet.Add<ClusterBullet>(c => c.speed = 0.1f);
        bullet.Add<DestroyLoL>(d => d.dieTime = 2);
        GameObject explosion = Build.Object("Bomb Explosion", prefab: true);
        explosion.Add<SpriteRenderer>();
        explosion.Add<BossBombExplosion>(e => { e.expandSpeed = 0.05f; e.maxExpand = 2; });
        GameObject bomb = Build.Object("Bomb", "EnemyBullet", prefab: true);
        bomb.Add<BossBomb>(b => { b.explosionCooldown = 1; b.speedToTarget = 1; b.explosionPrefab = explosion; });
        GameObject disc = Build.Object("Disc", "Enemy", prefab: true);
        disc.Add<BossDestructoDisc>(d => d.speed = 0.1f);

        Boss1Main main = boss.Add<Boss1Main>(b =>
        {
            b.shootPoint0 = points[0]; b.shootPoint1 = points[1]; b.shootPoint2 = points[2]; b.shootPoint3 = points[3];
            b.shootPoint4 = points[4]; b.shootPoint5 = points[5]; b.shootPoint6 = points[6]; b.shootPoint7 = points[7];
            b.bulletPrefab = bullet;
            b.bombPrefab = bomb;
            b.destructoDiscPrefab = disc;
            b.spawnEffectPrefab = Build.Effect("Boss Spawn");
            b.bossStartCooldown = 2;
            b.maxRotateSpeed = 5;
            b.rotateSpeedUp = 0.5f;
            b.spinCooldown = 1;
            b.phaseCooldown = 9;
            b.betweenPhaseCooldown = 3;
            b.bombCooldown = 0.5f;
            b.chasingBulletCooldown = 1;
            b.shootTowardsCooldown = 0.5f;
            // active lets the attack loop run, and the bomb test clears it to stop further throws.
            b.active = true;
            b.spawnEffect = spawnEffect;
            b.bx = bx;
            b.bossFrame = frame;
            b.damageFrame = frames[0]; b.damageFrame1 = frames[1]; b.damageFrame2 = frames[2]; b.damageFrame3 = frames[3]; b.damageFrame4 = frames[4];
            b.spinObjects = new[] { spin };
            b.flashSprites = new[] { flash };
            b.audioPlayer = source;
        });
        boss.Activate();
        Host.Step();
        return main;
    }

    /// <summary>A boss without the spawn effect, put straight into one attack.</summary>
    Boss1Main Attacking(int phase)
    {
        Boss1Main boss = Boss(spawnEffect: false);
        boss.phase = phase;
        // phaseCooldown2 gets the full phase length, and the time-stop test watches this value
        // count down.
        boss.phaseCooldown2 = boss.phaseCooldown;
        return boss;
    }

    /// <summary>
    /// A TimeStop-tagged collider, used for the trigger messages that freeze and release boss
    /// objects.
    /// </summary>
    static Collider2D TimeStop() => Build.Object("Time Stop", "TimeStop").Activate().AddComponent<CircleCollider2D>();

    /// <summary>
    /// hp is set first so each hit is judged from a known value, then the player bullet's collider
    /// is delivered as a trigger entry.
    /// </summary>
    static void Hit(Boss1Main boss, float hpBefore)
    {
        Collider2D bullet = PlayerBullet();
        boss.hp = hpBefore;
        boss.gameObject.SendMessage("OnTriggerEnter2D", bullet);
    }

    /// <summary>
    /// A damage frame counts as darkened when its red is 24/255 and its green is 0.
    /// </summary>
    static bool Dark(SpriteRenderer frame) => frame.color.r == 24 / 255f && frame.color.g == 0;

    [Fact]
    public void SpawnsThenPicksAttacksAndDarkensItsFramesAsItsHpFallsToDeath()
    {
        // With the spawn effect, the boss starts at 900 hp with its collider off and one spawn
        // effect clone; the collider comes on between 66 and 75 steps after that.
        Boss1Main boss = Boss(spawnEffect: true);
        Assert.Equal(900, boss.hp);
        Assert.False(boss.bx.enabled);
        Assert.Equal(1, CountNamed("Boss Spawn(Clone)"));
        Host.Step(65);
        Assert.False(boss.bx.enabled);
        StepUntil(() => boss.bx.enabled, 10);
        Assert.True(boss.bossFrame.activeSelf);
        // Turning on the boss also puts the camera script into its private boss mode.
        Assert.True(Private<bool>(Camera.main.GetComponent<CameraScript>(), "bossTime"));

        List<int> attacks = new List<int>();
        // Over 4000 steps, every change to a non-zero phase is logged as one attack; phase 0 is
        // left out of the log.
        for (int i = 0; i < 4000; i++)
        {
            int phase = boss.phase, discs = CountNamed("Disc(Clone)");
            Host.Step();
            if (boss.phase != phase && boss.phase != 0)
            {
                attacks.Add(boss.phase);
                // Entering phase 3 or 4 adds exactly one disc on that step, while phases 1 and 2
                // add none.
                Assert.Equal(boss.phase >= 3 ? discs + 1 : discs, CountNamed("Disc(Clone)"));
            }
        }
        Assert.True(attacks.Count > 10);
        Assert.All(attacks, a => Assert.InRange(a, 1, 4));
        // All four attacks occur and none falls outside 1 to 4. Zip with the list shifted by one
        // pairs neighbours, showing that no attack follows itself directly.
        Assert.Equal(new[] { 1, 2, 3, 4 }, attacks.Distinct().OrderBy(a => a));
        Assert.DoesNotContain(attacks.Zip(attacks.Skip(1)), pair => pair.First == pair.Second);

        // Each Hit starts from a chosen hp. From 676, one bullet darkens frame 1 and starts the
        // flash; from 451, frame 2 goes dark while frame 3 stays lit.
        Hit(boss, 676);
        Assert.True(Dark(boss.damageFrame1));
        Assert.True(boss.flashSprites[0].flash);
        Hit(boss, 451);
        Assert.True(Dark(boss.damageFrame2));
        Assert.False(Dark(boss.damageFrame3));
        // From 181, the hit darkens frame 3 and moves the boss to phase 6, in which it closes in
        // on the player over the next 20 steps.
        Hit(boss, 181);
        Assert.True(Dark(boss.damageFrame3));
        Assert.Equal(6, boss.phase);
        float distance = Vector3.Distance(boss.transform.position, player.transform.position);
        Host.Step(20);
        Assert.True(Vector3.Distance(boss.transform.position, player.transform.position) < distance);

        // A hit at 1 hp kills it: the last frame goes dark, attacks stop, the collider turns off
        // and the spinner stops.
        Hit(boss, 1);
        Assert.True(Dark(boss.damageFrame4));
        Assert.False(boss.active);
        Assert.False(boss.bx.enabled);
        Assert.Equal(0, boss.spinObjects[0].rotateSpeed);
    }

    [Fact]
    public void ClusterBulletsFlyOutwardTowardTheirShootPoints()
    {
        // Phase 1 fires four cluster bullets on its first step.
        Boss1Main boss = Attacking(1);
        Host.Step();
        ClusterBullet[] bullets = Object.FindObjectsOfType<ClusterBullet>();
        Assert.Equal(4, bullets.Length);
        Vector3[] start = bullets.Select(b => b.transform.position).ToArray();
        // At speed 0.1, each bullet covers 1 unit in 10 steps, moving away from the boss centre.
        Host.Step(10);
        for (int i = 0; i < bullets.Length; i++)
        {
            Vector2 moved = bullets[i].transform.position - start[i];
            Assert.Equal(1, moved.magnitude, 3);
            Assert.True(Vector3.Distance(bullets[i].transform.position, boss.transform.position) > 0.9f);
        }
        // Rounding each bullet's angle around the origin to tenths of a radian shows that the four
        // went in four different directions.
        Assert.Equal(4, bullets.Select(b => Mathf.RoundToInt(Mathf.Atan2(b.transform.position.y, b.transform.position.x) * 10)).Distinct().Count());
    }

    [Fact]
    public void BombsReachTheirTargetAndBecomeAnExplosionThatGrowsAndGoes()
    {
        // Attack 2 throws bombs, and clearing active right after stops new throws while the picked
        // bomb is followed.
        Boss1Main boss = Attacking(2);
        Host.Step();
        boss.active = false;
        // The bomb aimed at the player's position is picked. By seven steps it sits on that spot,
        // and within ten more it is destroyed, leaving an explosion there.
        BossBomb bomb = Object.FindObjectsOfType<BossBomb>().First(b => b.target == player.transform.position);
        Host.Step(7);
        Assert.Equal(player.transform.position, bomb.transform.position);
        StepUntil(() => bomb == null, 10);
        BossBombExplosion explosion = Object.FindObjectsOfType<BossBombExplosion>().First(e => e.transform.position == player.transform.position);
        Host.Step(5);
        float scale = explosion.transform.localScale.x;
        Host.Step(5);
        // The explosion's scale grows between steps 5 and 10, and the explosion is removed within
        // 100 steps.
        Assert.True(explosion.transform.localScale.x > scale);
        StepUntil(() => explosion == null, 100);
    }

    [Fact]
    public void ATimeStopFreezesTheBossItsBulletsAndBombsUntilItLeaves()
    {
        Boss1Main boss = Attacking(1);
        Host.Step();
        ClusterBullet bullet = Object.FindObjectOfType<ClusterBullet>();
        // A bomb is also spawned at the origin with a target straight up, so a second moving
        // projectile can be frozen.
        GameObject bomb = Object.Instantiate(boss.bombPrefab, Vector3.zero, Quaternion.identity);
        bomb.GetComponent<BossBomb>().target = new Vector3(0, 9, 0);
        Host.Step();
        Collider2D timeStop = TimeStop();
        GameObject[] frozen = { boss.gameObject, bullet.gameObject, bomb };
        foreach (GameObject g in frozen)
        {
            // Each of the three objects gets the time-stop collider as a staying contact, and 20
            // steps later the attack countdown, the bullet and the bomb have not changed.
            g.SendMessage("OnTriggerStay2D", timeStop);
        }
        float countdown = boss.phaseCooldown2;
        Vector3 bulletAt = bullet.transform.position, bombAt = bomb.transform.position;
        Host.Step(20);
        Assert.Equal(countdown, boss.phaseCooldown2);
        Assert.Equal(bulletAt, bullet.transform.position);
        Assert.Equal(bombAt, bomb.transform.position);
        foreach (GameObject g in frozen)
        {
            // Leaving the time stop lets all three move again within one step.
            g.SendMessage("OnTriggerExit2D", timeStop);
        }
        Host.Step();
        Assert.True(boss.phaseCooldown2 < countdown);
        Assert.NotEqual(bulletAt, bullet.transform.position);
        Assert.NotEqual(bombAt, bomb.transform.position);
    }

    [Fact]
    public void TheIntroGrowsInBringsThePlayerAndTheBossAndHandsTheCameraToTheBoss()
    {
        // The intro runs through ScaleDisco; player 2 is never activated and the test expects it
        // to stay inactive.
        Level();
        GameObject player1 = Build.Object("Player 1", "Player"), player2 = Build.Object("Player 2", "Player");
        GameObject spot = Build.Object("Player Spot").Activate();
        spot.transform.position = new Vector3(3, 4, 0);
        GameObject boss = Build.Object("Boss"), black = Build.Object("Black Screen").Activate(), debris = Build.Object("Debris").Activate();
        GameObject disco = Build.Object("Disco");
        SpriteRenderer discoSprite = disco.Add<SpriteRenderer>();
        disco.Add<ScaleDisco>(s =>
        {
            s.sr = discoSprite; s.maxSize = 1; s.speed = 0.1f; s.fadeSpeed = 0.1f; s.colorChangeSpeed = 0.1f;
            s.destroyThisToo = debris; s.blackScreen = black; s.bosslol = boss;
            s.player1 = player1; s.player2 = player2; s.player1Position = spot.transform; s.player2Position = spot.transform;
        });
        disco.Activate();
        // Within 15 steps, the disco shows the boss, places player 1 on the spot at (3, 4, 0),
        // hides the black screen and switches the music to clip 2.
        StepUntil(() => boss.activeSelf, 15);
        Assert.True(player1.activeSelf);
        Assert.False(player2.activeSelf);
        Assert.Equal(spot.transform.position, player1.transform.position);
        Assert.False(black.activeSelf);
        Assert.Equal(Music.BGMMusics[2], MusicSource.clip);
        // Debris goes one step after the boss appears, and the disco object itself goes within 15
        // more.
        Host.Step();
        Assert.True(debris == null);
        StepUntil(() => disco == null, 15);

        GameObject arena = Build.Object("Arena"), curtain = Build.Object("Curtain");
        GameObject shown = Build.Object("Spawn Animation");
        SpriteRenderer shownSprite = shown.Add<SpriteRenderer>(r => r.color = new Color(1, 1, 1, 0));
        // At speed 0.5, the spawn animation keeps its sprite transparent and shows the curtain for
        // 20 steps, turns fully opaque on step 21, and activates the arena only on step 41.
        shown.Add<bossSpawnAnim5000>(a => { a.activateThis = arena; a.blackScreen = curtain; a.speed = 0.5f; a.sr = shownSprite; });
        GameObject challenge = Build.Object("Challenge");
        challenge.Add<bossSpawnDestroyUltimateChallenge5000>(c => { c.activateMe = arena; c.cameraSpot = spot; c.player1 = player1; });
        shown.Activate();
        challenge.Activate();
        Host.Step(20);
        Assert.True(curtain.activeSelf);
        Assert.Equal(0, shownSprite.color.a);
        Host.Step();
        Assert.Equal(1, shownSprite.color.a);
        Host.Step(19);
        Assert.False(arena.activeSelf);
        Host.Step();
        Assert.True(arena.activeSelf);

        // With the arena hidden again, destroying the challenge object leads on the next step to
        // player 1 hidden, the arena reactivated, the camera in boss mode and sound effect 1
        // played.
        arena.SetActive(false);
        Object.Destroy(challenge);
        Host.Step();
        Assert.False(player1.activeSelf);
        Assert.True(arena.activeSelf);
        Assert.True(Private<bool>(Camera.main.GetComponent<CameraScript>(), "bossTime"));
        Assert.Equal(EffectsSource.GetComponent<SFXMaster>().soundEffects[1], EffectsSource.clipsPlayed.Last().clip);
    }

    [Fact]
    public void TheBossMovesDiagonallyAndItsSensorsTurnItAtWalls()
    {
        GameObject boss = Build.Object("Boss");
        // Starting at the origin, the boss moves 0.1 down and 0.1 left per step, so 10 steps reach
        // (-1, -1, 0).
        BossMove move = boss.Add<BossMove>(m => { m.active = true; m.speed = 0.1f; });
        ChangeDirection sensor = Build.Object("Left Sensor", parent: boss).Add<ChangeDirection>(c => { c.direction = ChangeDirection.directions.Right; c.bossScript = move; });
        boss.Activate();
        Host.Step(10);
        Assert.Equal(new Vector3(-1, -1, 0), boss.transform.position);
        Collider2D wall = Build.Object("Wall", "Wall").Activate().AddComponent<BoxCollider2D>();
        // The left sensor touching a wall turns the boss rightward while it keeps moving down; its
        // speed may rise but stays within 0.1 to 0.2.
        sensor.gameObject.SendMessage("OnTriggerEnter2D", wall);
        Assert.InRange(move.speed, 0.1f, 0.2f);
        Vector3 before = boss.transform.position;
        Host.Step();
        Vector3 step = boss.transform.position - before;
        Assert.Equal(move.speed, step.x, 4);
        Assert.Equal(-move.speed, step.y, 4);
    }
}
