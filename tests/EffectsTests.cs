/*
 * Checks the small scene effects: the disco floor colour cycle, the sprite repeater, the cursor,
 * the FPS counter and the title fading. It also covers self-destroying sparks, the steel-cut spark
 * spawner, and the speed, carry and waypoint platforms. Objects are built, activated, then stepped
 * or sent trigger messages, and each test reads back the transforms, renderers, colliders and
 * recorded state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EffectsTests : Stage
{
    [Fact]
    public void DiscoRepeaterCursorCounterAndFadingDoWhatTheySay()
    {
        GameObject floor = Build.Object("Floor");
        SpriteRenderer floorSprite = floor.AddComponent<SpriteRenderer>();
        // Red starts at 0.5 and moves by 0.1 per step between 0.2 and 0.8.
        floor.Add<DiscoFloor>(d => { d.min = 0.2f; d.current = 0.5f; d.max = 0.8f; d.speed = 0.1f; d.whichColor = DiscoFloor.chosenColor.Red; });
        GameObject wall = Build.Object("Wall Strip");
        wall.transform.localScale = new Vector3(1, 4, 1);
        SpriteRenderer wallSprite = wall.Add<SpriteRenderer>(r => r.sprite = new Sprite());
        wall.AddComponent<SpriteRepeater>();
        Texture2D arrow = new Texture2D();
        Build.Object("Cursor").Add<CursorScript>(c => c.cursorTexture = arrow).gameObject.Activate();
        GameObject title = Build.Object("Title");
        Animator fader = title.AddComponent<Animator>();
        Fading fading = title.Add<Fading>(f => f.startingScene = Build.Object("Start Screen"));
        floor.Activate();
        wall.Activate();
        title.Activate();
        Build.Object("Counter").Activate().AddComponent<FPSCounter>();

        // The first step lowers red to 0.4. Over 30 steps the extremes land in 0.09 to 0.2 and 0.8
        // to 0.91, at most one step past each bound, and green stays 1.
        float[] reds = Enumerable.Range(0, 30).Select(i => { Host.Step(); return floorSprite.color.r; }).ToArray();
        Assert.Equal(0.4f, reds[0], 3);
        Assert.InRange(reds.Min(), 0.09f, 0.2f);
        Assert.InRange(reds.Max(), 0.8f, 0.91f);
        Assert.Equal(1, floorSprite.color.g);

        // A strip 4 high becomes four one-unit children at y -1, -2, -3 and 0, three of them with
        // Wall-tagged colliders, and the strip's own sprite is turned off.
        Assert.Equal(4, wall.transform.childCount);
        Assert.Equal(new[] { -1f, -2f, -3f, 0f }, wall.transform.Cast<Transform>().Select(t => t.position.y));
        Assert.Equal(3, wall.GetComponentsInChildren<BoxCollider2D>().Count(c => c.tag == "Wall"));
        Assert.False(wallSprite.enabled);
        Assert.True(Cursor.visible);
        Assert.Equal(arrow, Cursor.texture);

        Host.Step(100);
        // After 100 steps the counter reads 20.0 ms (50 fps), so each step is 0.02 s.
        Assert.Equal("20.0 ms (50 fps)", GUI.lastLabel);
        // StartGame fades in and shows the start screen; EndGame fades to black and hides it.
        fading.StartGame();
        Assert.Equal("FadeToNothing", fader.state);
        Assert.True(fading.startingScene.activeSelf);
        fading.EndGame();
        Assert.Equal("FadeToBlack", fader.state);
        Assert.False(fading.startingScene.activeSelf);

        // A cursor script with cursorOn false hides the cursor on its first step.
        Build.Object("No Cursor").Add<CursorScript>(c => c.cursorOn = false).gameObject.Activate();
        Host.Step();
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void ShortLivedEffectsGoOnTimeAndSteelSparksOnPlayersShieldsAndWalls()
    {
        // A 0.5 s lifetime is 25 steps of 0.02 s, so the sparks are still there after 24 steps and
        // gone after 26.
        GameObject spark = Build.Object("Spark", prefab: true);
        spark.Add<DestroyLoL>(d => d.dieTime = 0.5f);
        GameObject blade = Build.Object("Blade").Activate();
        blade.Add<CutSteelEffectLOL>(c => c.effect = spark);
        // Five contacts are sent, four entries and a stay on the wall, and four sparks result, so
        // one of these contacts spawns none.
        foreach (string tag in new[] { "Player", "PlayerShield", "Wall", "Enemy" })
        {
            blade.SendMessage("OnTriggerEnter2D", Build.Object(tag, tag).Activate().AddComponent<BoxCollider2D>());
        }
        blade.SendMessage("OnTriggerStay2D", GameObject.Find("Wall").GetComponent<BoxCollider2D>());
        Assert.Equal(4, CountNamed("Spark(Clone)"));
        Host.Step(24);
        Assert.Equal(4, CountNamed("Spark(Clone)"));
        Host.Step(2);
        Assert.Equal(0, CountNamed("Spark(Clone)"));
    }

    [Fact]
    public void PlatformsPushCarryAndStartOnceBothPlayersAreOn()
    {
        GameObject player1 = Build.Object("Player 1", "Player").Activate(), player2 = Build.Object("Player 2", "Player").Activate();
        player2.transform.position = new Vector3(5, 5, 0);
        Collider2D body1 = player1.AddComponent<BoxCollider2D>(), body2 = player2.AddComponent<BoxCollider2D>();
        GameObject speed = Build.Object("Speed Platform");
        BoxCollider2D speedArea = speed.Add<BoxCollider2D>(b => b.isTrigger = true);
        // A right-pushing platform with a top speed of 0.3, set to bring the other player over.
        speed.Add<SpeedPlatform>(s => { s.direction = SpeedPlatform.directions.Right; s.maxSpeed = 0.3f; s.teleportOtherPlayer = true; });
        speed.Activate();
        Host.Step();
        // Two stays move player 1 to 0.15 in x.
        speed.SendMessage("OnTriggerStay2D", body1);
        speed.SendMessage("OnTriggerStay2D", body1);
        Assert.Equal(0.15f, player1.transform.position.x, 4);
        for (int i = 0; i < 10; i++)
        {
            speed.SendMessage("OnTriggerStay2D", body1);
        }
        // After ten more stays, player 2 has been brought from (5, 5) onto player 1's row, between
        // 0.5 and player 1's x.
        Assert.InRange(player2.transform.position.x, 0.5f, player1.transform.position.x);
        Assert.Equal(player1.transform.position.y, player2.transform.position.y, 3);
        // The area stays a trigger until both players have left, and then becomes solid.
        speed.SendMessage("OnTriggerExit2D", body1);
        Assert.True(speedArea.isTrigger);
        speed.SendMessage("OnTriggerExit2D", body2);
        Assert.False(speedArea.isTrigger);

        GameObject lift = Build.Object("Lift").Activate();
        lift.AddComponent<StayOnPlatform>();
        Host.Step();
        // While the player stays on the lift, it keeps the same offset as the lift moves; after
        // exit, the lift moves alone.
        lift.SendMessage("OnTriggerStay2D", body1);
        Vector3 offset = player1.transform.position - lift.transform.position;
        lift.transform.position = new Vector3(3, 3, 0);
        Host.Step();
        Assert.Equal(lift.transform.position + offset, player1.transform.position);
        lift.SendMessage("OnTriggerExit2D", body1);
        lift.transform.position = Vector3.zero;
        Host.Step();
        Assert.Equal(new Vector3(3, 3, 0) + offset, player1.transform.position);

        GameObject platform = Build.Object("Platform", "platform");
        GameObject end = Build.Object("End").Activate();
        end.transform.position = new Vector3(0, 2, 0);
        // Only the top collider starts enabled.
        BoxCollider2D Collider(string name) => Build.Object(name, parent: platform).Add<BoxCollider2D>(b => b.enabled = name == "Top");
        WaypointMovement movement = platform.Add<WaypointMovement>(w => { w.waypoints = new[] { platform.transform, end.transform }; w.BottomCollider = Collider("Bottom").gameObject; w.TopCollider = Collider("Top").gameObject; w.enabled = false; });
        platform.Activate();
        GameObject activator = Build.Object("Platform Activator", "Activator");
        PolygonCollider2D area = activator.AddComponent<PolygonCollider2D>();
        activator.AddComponent<PlatformActivatorScript>();
        activator.Activate();
        player1.AddComponent<PlayerScript>().enabled = false;
        player2.AddComponent<PlayerScript>().enabled = false;
        Host.Step();
        // Player 1 alone on the activator leaves the platform still. Once player 2 is also on, the
        // movement starts and the activator's area is switched off.
        activator.SendMessage("OnTriggerEnter2D", body1);
        player1.SendMessage("OnTriggerStay2D", area);
        activator.SendMessage("OnTriggerStay2D", body1);
        Assert.False(movement.enabled);
        player2.SendMessage("OnTriggerStay2D", area);
        activator.SendMessage("OnTriggerStay2D", body2);
        Assert.True(movement.enabled);
        Assert.False(area.enabled);
        // On its first moving step, the bottom collider comes on and the platform rises 0.1. At
        // that rate, the 2 units to End take 20 steps, and the top collider is off once the
        // platform stands at End.
        Host.Step();
        Assert.True(movement.BottomCollider.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.1f, platform.transform.position.y, 4);
        StepUntil(() => !movement.TopCollider.GetComponent<BoxCollider2D>().enabled, 25);
        Assert.Equal(end.transform.position, platform.transform.position);
    }
}
