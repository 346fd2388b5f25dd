/*
 * Drives a run until the boss arrives, then checks its whole life: the walk-in that halts
 * scrolling, the timed shield, open and attack phases, head-shot damage, the lobbed ball, death
 * and the run-out, and coming back at the next distance. ComeIn must run first in each test,
 * because it sets the boss field that ShootHead and Kill read. Phase timings are measured with
 * Until from the realtime at which the boss leaves SceneEnter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Run
{
    /// <summary>
    /// Null until ComeIn finds the object named Boss.
    /// </summary>
    Boss boss;

    /// <summary>
    /// Starts a run and steps Defend in 0.1 s slices until the boss is in SceneEnter, failing if
    /// the run ends first.
    /// </summary>
    void ComeIn()
    {
        StartRun();
        boss = Find("Boss").GetComponent<Boss>();
        while (boss.bossState != BossState.SceneEnter)
        {
            Defend(0.1f);
            Assert.False(Over);
        }
    }

    /// <summary>
    /// Turns an absolute realtime deadline into the span Defend takes; with start at 100 s,
    /// Until(start + 2.5f) called at 101 s defends for 1.5 s.
    /// </summary>
    void Until(float time) => Defend(time - Time.realtimeSinceStartup);

    /// <summary>One shot at the boss's head, shielded or open, well inside the phase and with no zombie or earlier shot in the way; the damage it dealt.</summary>
    float ShootHead(bool shielded)
    {
        // Ready requires the wanted shield state, an AttackTimer of at least 1, no reload, no
        // living zombie right of x = -2.5 and no active bullet past the boss, so the health drop
        // measured below comes from this one shot.
        bool Ready() => boss.blocked == shielded && boss.AttackTimer >= 1 && !MyPlayer.instance.reloading
            && !Zombies.Any(z => !z.Died && z.transform.position.x > -2.5f)
            && !Engine.SceneObjects.Any(o => o.GetComponent<Bullet>() is Bullet b && b.activated && b.transform.position.x > boss.transform.position.x);
        // If the boss is already dead the wait ends at once; the shot still fires and the result
        // is normally 0, which the death checks rely on.
        while (boss.healt > 0 && !Ready())
        {
            Defend(0.1f);
            Assert.False(Over);
        }
        float health = boss.healt;
        ShootAt(boss.bodyParts[0].transform.position);
        // 0.3 s lets the bullet reach the head before health is read again.
        Driver.Wait(0.3f);
        return health - boss.healt;
    }

    void Kill()
    {
        while (boss.healt > 0)
        {
            ShootHead(false);
            Assert.False(Over);
        }
    }

    [Fact]
    public void Boss_walks_in_holds_the_scroll_cycles_its_phases_and_dies_under_open_hits()
    {
        ComeIn();
        Assert.True(BackgroundManager.instance.distance > 120);
        Assert.Equal(3, boss.anim.GetInteger("State"));
        while (boss.bossState == BossState.SceneEnter) Defend(0.1f);
        // The walk-in is over; start is the origin of every phase time below.
        float start = Time.realtimeSinceStartup;
        Assert.True(boss.transform.position.x > -4);
        Driver.Wait(0.1f);
        Assert.Equal(0, BackgroundManager.instance.scrollSpeed);
        Assert.True(MyPlayer.instance.bossFight);

        // Expected timeline from start: open at 2.5 s, shielded with State 1 by 6 s, open again by
        // 12 s, State 2 at 15.5 s, then attacking and blocked at 16.1 s.
        Until(start + 2.5f);
        Assert.False(boss.blocked);
        Until(start + 6);
        Assert.True(boss.blocked);
        Assert.Equal(1, boss.anim.GetInteger("State"));
        Assert.Contains("sound BossShield", Lines);
        Assert.Equal(0, ShootHead(true));
        Assert.Contains(Engine.SceneObjects, o => o.name == "BossSpark(Clone)");
        Until(start + 12);
        Assert.False(boss.blocked);
        Until(start + 15.5f);
        Assert.Equal(2, boss.anim.GetInteger("State"));
        Until(start + 16.1f);
        Assert.Contains("sound BossAttack", Lines);
        Assert.True(boss.blocked);
        // Even while blocked during its attack, the boss takes 3 from an open head shot.
        Assert.Equal(3, ShootHead(false));
        Assert.Contains("sound BossHit", Lines);

        Kill();
        Assert.Equal(4, boss.anim.GetInteger("State"));
        Assert.Contains("sound BossDie", Lines);
        // Once dead, further shots deal 0, add no kill and play no second BossDie sound.
        int kills = GUIManager.instance.GUIZombiesKills;
        Assert.Equal(0, ShootHead(false));
        Assert.Equal(kills, GUIManager.instance.GUIZombiesKills);
        Assert.Equal(1, Count("sound BossDie"));
        Until(Time.realtimeSinceStartup + 1.6f);
        Assert.Equal(BossState.RunOut, boss.bossState);
        float x = boss.transform.position.x;
        Defend(1);
        Assert.True(boss.transform.position.x < x);
        Assert.False(MyPlayer.instance.bossFight);
    }

    [Fact]
    public void Ball_costs_the_player_ten_life_and_a_bullet_knocks_it_away()
    {
        ComeIn();
        while (boss.bossState != BossState.OnPosition) Defend(0.1f);
        // Life is sampled every frame while the ball flies, so it holds the value from just before
        // the hit; the loop gives the boss up to five lobs to land one.
        var ball = boss.BallBullet;
        var player = MyPlayer.instance;
        float life = 0;
        for (int lob = 0; lob < 5 && !player.PlayerAnimator.GetBool("Hit"); lob++)
        {
            while (!ball.activated) Defend(0.05f);
            while (ball.activated && !player.PlayerAnimator.GetBool("Hit"))
            {
                life = player.life;
                Driver.Wait(1 / 60f);
            }
        }
        Assert.True(player.PlayerAnimator.GetBool("Hit"));
        Assert.Equal(life - 10, player.life, 0);
        Assert.False(ball.activated);

        while (!ball.activated) Defend(0.05f);
        // Each frame the velocity is estimated as displacement over 1/60 s times 60, so the shot
        // leads the ball; the ball must be gone within 4.9 s and cost less than 10 life.
        float thrown = Time.realtimeSinceStartup;
        life = player.life;
        while (ball.activated)
        {
            var at = ball.transform.position;
            Driver.Wait(1 / 60f);
            ShootAt(ball.transform.position, (ball.transform.position - at) * 60);
            Driver.Wait(0.1f);
        }
        Assert.True(Time.realtimeSinceStartup - thrown < 4.9f);
        Assert.True(player.life > life - 10);
        Assert.False(ball.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Next_boss_comes_at_the_next_distance()
    {
        ComeIn();
        while (boss.bossState == BossState.SceneEnter) Defend(0.1f);
        Kill();
        while (boss.bossState != BossState.Disabled) Defend(0.1f);
        // After the kill the next appearance is set at distance 220; the boss must stay disabled
        // up to 219 and then re-enter with its initial health.
        Assert.Equal(220, boss.DistanceEnable);
        while (BackgroundManager.instance.distance < 219)
        {
            Defend(0.1f);
            Assert.False(Over);
            Assert.Equal(BossState.Disabled, boss.bossState);
        }
        while (boss.bossState == BossState.Disabled) Defend(0.1f);
        Assert.Equal(BossState.SceneEnter, boss.bossState);
        Assert.True(BackgroundManager.instance.distance > 220);
        Assert.Equal(boss.initialHealth, boss.healt);
    }
}
