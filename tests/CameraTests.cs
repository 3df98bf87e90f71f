/*
 * Checks how the camera script frames two players, follows one, moves to a boss, shakes and obeys
 * follow triggers. The constructor puts player 1 at the origin and player 2 at (8, 0, 0), builds a
 * camera, sets its speed and boss size, and runs one step, so each test starts framed on both
 * players.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Stage
{
    readonly GameObject player1, player2;
    readonly CameraScript view;
    readonly Camera camera;

    public CameraTests()
    {
        player1 = Build.Object("Player 1", "Player").Activate();
        player2 = Build.Object("Player 2", "Player").Activate();
        player2.transform.position = new Vector3(8, 0, 0);
        camera = Build.Camera();
        view = camera.GetComponent<CameraScript>();
        view.speed = 0.5f;
        view.bossCameraSize = 9;
        Host.Step();
    }

    [Fact]
    public void TwoPlayersAreFramedAtTheirMidpointAndOneIsFollowed()
    {
        // After setup, the camera sits at the midpoint x 4 and z -10, with size 8.
        Assert.Equal(new Vector3(4, 0, -10), camera.transform.position);
        Assert.Equal(8, camera.orthographicSize);
        // Moving player 2 to 12 recentres the camera on the new midpoint at once but leaves the
        // size at 8.
        player2.transform.position = new Vector3(12, 0, 0);
        Host.Step();
        Assert.Equal(new Vector3(6, 0, -10), camera.transform.position);
        Assert.Equal(8, camera.orthographicSize);
        player2.transform.position = new Vector3(2, 0, 0);
        // With the players 2 apart, the size falls 0.1 per step, from 8 to 7.5 in five steps, and
        // settles between 6.39 and 6.5.
        Host.Step(5);
        Assert.Equal(7.5f, camera.orthographicSize, 3);
        Host.Step(20);
        Assert.InRange(camera.orthographicSize, 6.39f, 6.5f);

        Object.Destroy(player1);
        player2.transform.position = new Vector3(5, 0, 0);
        // With one player gone, the size snaps to 6.5. The camera heads from the old midpoint 1 to
        // the remaining player at 5, reaching 3 in two steps.
        Host.Step(2);
        Assert.Equal(6.5f, camera.orthographicSize);
        Assert.Equal(new Vector3(3, 0, -10), camera.transform.position);
        Host.Step(10);
        Assert.Equal(new Vector3(5, 0, -10), camera.transform.position);
    }

    [Fact]
    public void TheBossViewMovesAndGrowsUntilTheBossIsGoneAndAShakeLastsAboutThirtySteps()
    {
        GameObject boss = Build.Object("Boss").Activate();
        boss.transform.position = new Vector3(4, 5, 0);
        view.bossCamera(true, boss);
        // The boss view moves to the boss's x at once, climbs 0.1 in y per step toward the boss,
        // and grows to the boss size of 9.
        Host.Step();
        Assert.Equal(new Vector3(4, 0.1f, -10), camera.transform.position);
        Host.Step(20);
        Assert.Equal(9, camera.orthographicSize, 1);
        Object.Destroy(boss);
        // Once the boss is destroyed, the camera is back on the players' midpoint within three
        // steps.
        Host.Step(3);
        Assert.Equal(new Vector3(4, 0, -10), camera.transform.position);

        view.shakeCamera();
        // A shake ends after 29 to 31 steps, leaves shakeTime at 3 and keeps z at -10.
        int shaken = StepUntil(() => !Private<bool>(view, "shaking"), 40);
        Assert.InRange(shaken, 29, 31);
        Assert.Equal(3, view.shakeTime);
        Assert.Equal(-10, camera.transform.position.z);
    }

    [Fact]
    public void AStopCameraTriggerTurnsFollowingOffOrOn()
    {
        stopCamera Trigger(bool follow) => Build.Object("Camera Trigger").Activate().Add<stopCamera>(s => s.setCameraFollow = follow);
        Collider2D player = player1.AddComponent<BoxCollider2D>();
        // With following off, the camera stays at (4, 0, -10) even though player 2 moves to 20;
        // turning following on recentres it on the new midpoint 10 in one step.
        Trigger(false).gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.False(view.follow);
        player2.transform.position = new Vector3(20, 0, 0);
        Host.Step();
        Assert.Equal(new Vector3(4, 0, -10), camera.transform.position);
        Trigger(true).gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(view.follow);
        Host.Step();
        Assert.Equal(new Vector3(10, 0, -10), camera.transform.position);
    }
}
