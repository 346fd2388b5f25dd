/*
 * Checks pausing, game over and a new run, plus a scenery class covering ambient screams, the
 * drifting cloud and gameplay test scene 2. Pause tests read values before and after tapping the
 * button at (8.2, 4.4), showing that time, distance and the cloud stop while paused and go on
 * afterwards. Game over is reached by waiting up to 60 s, so these tests depend on the zombies
 * wearing the player's life down.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : Run
{
    [Fact]
    public void Pause_stops_time_brings_the_curtain_down_and_freezes_the_animations()
    {
        StartRun();
        Driver.Wait(1);
        var curtain = Find("PauseCurtain").transform;
        var cloud = Find("Cloud").transform;
        float distance = BackgroundManager.instance.distance, x = cloud.position.x;
        // Pausing acts at once: the flag is set and timeScale is 0. After one second the curtain
        // is at the origin and every animator is in Playback recorder mode.
        Driver.Tap(8.2f, 4.4f);
        Assert.True(PuseButton.instance.GamePoused);
        Assert.Equal(0, Time.timeScale);
        Driver.Wait(1);
        Assert.Equal(Vector3.zero.ToString(), curtain.position.ToString());
        Assert.True(Shows(Find("PauseText")));
        Assert.Equal(AnimatorRecorderMode.Playback, MyPlayer.instance.PlayerAnimator.recorderMode);
        Assert.All(EnemiesManager.instance.AllEnemies, z => Assert.Equal(AnimatorRecorderMode.Playback, z.anim.recorderMode));
        Assert.Equal(distance, BackgroundManager.instance.distance);
        Assert.Equal(x, cloud.position.x);

        // The second tap resumes play: the curtain goes back to y = 15, recorders return to
        // Offline, and the cloud has gone on at 0.3 units per second.
        Driver.Tap(8.2f, 4.4f);
        Driver.Wait(1);
        Assert.False(PuseButton.instance.GamePoused);
        Assert.Equal(15, curtain.position.y, 2);
        Assert.False(Shows(Find("PauseText")));
        Assert.Equal(AnimatorRecorderMode.Offline, MyPlayer.instance.PlayerAnimator.recorderMode);
        Assert.True(BackgroundManager.instance.distance > distance);
        Assert.Equal(x + 0.3f, cloud.position.x, 1);
        Assert.Equal(new Vector2(240, 60).ToString(), GUIManager.instance.magazineSprite.dimensions.ToString());
    }

    [Fact]
    public void Game_over_shows_the_board_reports_the_scores_and_pauses()
    {
        StartRun();
        Assert.True(WaitFor(() => Over, 60));
        // Realtime of death; the pause must follow about one second later, and the board is at the
        // origin 0.6 s after that.
        float died = Time.realtimeSinceStartup;
        Assert.Equal(4, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.False(Shows(Find("Hand")));
        Assert.True(WaitFor(() => PuseButton.instance.GamePoused, 2));
        Assert.Equal(1, Time.realtimeSinceStartup - died, 1);
        Driver.Wait(0.6f);
        var gui = GUIManager.instance;
        Assert.Equal(Vector3.zero.ToString(), EndGameBoard.instance.transform.position.ToString());
        Assert.Equal(gui.GUIDistance.ToString(), EndGameBoard.instance.Distance.text);
        Assert.Equal(gui.GUICoinsNumber.ToString(), EndGameBoard.instance.Coins.text);
        // Each leaderboard score must be reported exactly once, with the values the HUD holds.
        Assert.Equal(1, Count("score LEADERBOARD_DISTANCE_ID " + gui.GUIDistance));
        Assert.Equal(1, Count("score LEADERBOARD_HEADSHOTS_ID " + gui.GUIHeadshots));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shows(Find("PauseButton")));
    }

    [Fact]
    public void Play_again_loads_a_new_run()
    {
        StartRun();
        // Ten seconds of defending guarantee at least one kill, so the reset of the kill count to
        // 0 is a real change.
        Defend(10);
        Assert.True(GUIManager.instance.GUIZombiesKills > 0);
        Assert.True(WaitFor(() => PuseButton.instance.GamePoused && EndGameBoard.instance.transform.position.y == 0, 60));
        // The board's button reloads level 1 and restores timeScale 1. Half a second later the
        // board is back at y = -12, the counters are zeroed, life is 100, and only one
        // EndGameBoard exists.
        Driver.Tap(0, -2);
        Assert.Contains("load level 1", Lines);
        Assert.Equal(1, Time.timeScale);
        Driver.Wait(0.5f);
        Assert.False(PuseButton.instance.GamePoused);
        Assert.Equal(-12, EndGameBoard.instance.transform.position.y);
        Assert.Equal(0, GUIManager.instance.GUIZombiesKills);
        Assert.Equal(0, GUIManager.instance.GUIDistance);
        Assert.Equal(0, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.Equal(100, MyPlayer.instance.life);
        Assert.Single(Engine.SceneObjects, o => o.name == "EndGameBoard");
        Driver.Tap(0, 0.3f);
        Driver.Wait(1);
        Assert.Equal("Distance: 2m", GUIManager.instance.DistanceText.text);
    }
}

public class SceneryTests : Run
{
    [Fact]
    public void Screams_come_at_random_delays_between_the_min_and_the_max()
    {
        Start(1);
        Driver.Wait(60);
        // Times runs parallel to Lines, so this keeps the time of each scream line: the first
        // comes at about 5 s and each later gap is between 5 and 15.05 s.
        var times = Times.Where((t, i) => Lines[i].StartsWith("sound Scream")).ToList();
        Assert.True(times.Count >= 4);
        Assert.Equal(5, times[0], 1);
        for (int i = 1; i < times.Count; i++) Assert.InRange(times[i] - times[i - 1], 5, 15.05f);
        Assert.True(Lines.Where(l => l.StartsWith("sound Scream")).Distinct().Count() > 1);
    }

    [Fact]
    public void Drift_moves_right_at_its_speed()
    {
        Start(1);
        var cloud = Find("Cloud").transform;
        float x = cloud.position.x;
        Driver.Wait(2);
        // 0.6 units in 2 s is a drift of 0.3 units per second.
        Assert.Equal(x + 0.6f, cloud.position.x, 2);
    }

    [Fact]
    public void Gameplay_test_scene_shoots_where_tapped_and_scrolls_after_4_s()
    {
        Start(2);
        var hand = Find("Hand").transform;
        Driver.Tap(0, 2);
        Assert.Equal(new Vector3(0, 2, 0).ToString(), Find("Crosshair").transform.position.ToString());
        var dir = (new Vector3(0, 2, 0) - hand.position).normalized;
        // up is the aim direction's angle from +y, counterclockwise, in degrees; the hand's z must
        // equal 141 - up wrapped into [0, 360), so aiming straight up gives 141.
        float up = System.MathF.Atan2(-dir.x, dir.y) * 180 / System.MathF.PI;
        Assert.Equal(((141 - up) % 360 + 360) % 360, hand.localEulerAngles.z, 1);
        var bullet = Engine.SceneObjects.Single(o => o.name == "Bullet(Clone)");
        var velocity = bullet.GetComponent<Rigidbody>().velocity;
        Assert.Equal(dir.x, velocity.normalized.x, 1);
        // A zero cross product puts the bullet on the aim line through the hand.
        var off = bullet.transform.position - hand.position;
        Assert.True(off.x < 0);
        Assert.Equal(0, off.x * dir.y - off.y * dir.x, 1);
        var background1 = Find("Background1").transform;
        // The background stays at 0 for the first 3.9 s, reaches 13 to 14 by 10.7 s, and then
        // within 0.6 s wraps to exactly -15.3.
        Driver.Wait(3.9f);
        Assert.Equal(0, background1.position.x);
        Driver.Wait(6.8f);
        Assert.InRange(background1.position.x, 13, 14);
        Assert.True(WaitFor(() => background1.position.x < 0, 0.6f));
        Assert.Equal(-15.3f, background1.position.x);
    }
}
