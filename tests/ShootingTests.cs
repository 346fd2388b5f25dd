/*
 * Tests of the shooting rules, each played through a level: aiming and firing on release, Android
 * touches, reloading, damage per gun and body part, magazine sizes per gun, zombie death and
 * return to the pool, and crawler jumps with kill achievements. Each test starts a run, then
 * waits, taps or presses through Driver and reads state off the MyPlayer, GUIManager and
 * EnemiesManager instances and off the printed Lines. Zombies are shot with ShootAt or Defend from
 * Run, which aim ahead of a moving target and above it for the drop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : Run
{
    /// <summary>
    /// Single throws unless exactly one activated Bullet is in the scene, so this also checks that
    /// one shot was fired; b &amp;&amp; skips objects with no Bullet through UnityEngine.Object's
    /// bool conversion.
    /// </summary>
    static Bullet Flying() => Engine.SceneObjects.Select(o => o.GetComponent<Bullet>()).Single(b => b && b.activated);

    [Fact]
    public void Pressing_aims_the_hand_and_the_pistol_fires_on_release()
    {
        StartRun();
        Driver.Wait(0.5f);
        var hand = MyPlayer.instance.ShooterHand.transform;
        var dir = (new Vector3(0, 4, 0) - new Vector3(hand.position.x, hand.position.y, 0)).normalized;
        Driver.Press(0, 4);
        // up is the angle of dir from +y in degrees, positive to the left: straight up gives 0 and
        // (-1, 0) gives 90. The hand's z must be 141 - up wrapped into 0..360, where the double
        // modulo turns negatives round, so up = 150 gives -9, then 351.
        float up = System.MathF.Atan2(-dir.x, dir.y) * 180 / System.MathF.PI;
        Assert.Equal(((141 - up) % 360 + 360) % 360, hand.localEulerAngles.z, 1);
        Assert.DoesNotContain(Lines, l => l.StartsWith("sound PistolShot"));
        Driver.Release();
        Assert.Single(Lines, l => l.StartsWith("sound PistolShot"));
        // At 30 per round the width is 7 * 30 = 210: eight rounds less the one fired.
        Assert.Equal(210, GUIManager.instance.magazineSprite.dimensions.x);
        var bullet = Flying();
        Assert.Equal(hand.position.ToString(), bullet.transform.position.ToString());
        Assert.Equal(dir.ToString(), bullet.GetComponent<Rigidbody>().velocity.normalized.ToString());

        // These two taps must fire nothing, so the shot count and the magazine width stay as they
        // were after the first shot.
        Driver.Tap(8.2f, 4.4f);
        Driver.Tap(8.2f, 4.4f);
        Driver.Wait(0.2f);
        Assert.Single(Lines, l => l.StartsWith("sound PistolShot"));
        Assert.Equal(210, GUIManager.instance.magazineSprite.dimensions.x);
    }

    [Fact]
    public void Touches_on_android_start_the_run_and_fire_when_the_touch_ends()
    {
        StartRun(android: true);
        Assert.True(MyPlayer.instance.m_controled);
        Driver.Wait(0.5f);
        Driver.Press(0, 4);
        Driver.Wait(0.5f);
        Assert.DoesNotContain(Lines, l => l.StartsWith("sound PistolShot"));
        Driver.Release();
        Assert.Single(Lines, l => l.StartsWith("sound PistolShot"));
        // Eight rounds less the one shot fired on the touch's end.
        Assert.Equal(7, MyPlayer.instance.magazine);
    }

    [Fact]
    public void Empty_pistol_reloads_eight_rounds()
    {
        StartRun();
        Driver.Wait(0.5f);
        for (int i = 0; i < 8; i++)
        {
            Driver.Tap(0, 4);
            Driver.Wait(0.1f);
        }
        // The eighth shot came one 0.1 s wait earlier, so start is about when the magazine
        // emptied; the reload sound is due 1 s later and the reload ends 3.5 s later.
        float start = Time.realtimeSinceStartup - 0.1f;
        Assert.True(MyPlayer.instance.reloading);
        Assert.False(Shows(Find("Hand")));
        Assert.Equal(0, GUIManager.instance.magazineSprite.dimensions.x);
        // A tap during the reload must not fire, so the count stays at 8.
        Driver.Tap(0, 4);
        Assert.Equal(8, Lines.Count(l => l.StartsWith("sound PistolShot")));
        Assert.True(WaitFor(() => Lines.Contains("sound ReloadSound"), 2));
        Assert.Equal(start + 1, Times[Lines.IndexOf("sound ReloadSound")], 1);
        Assert.True(WaitFor(() => !MyPlayer.instance.reloading, 3));
        Assert.Equal(start + 3.5f, Time.realtimeSinceStartup, 1);
        Assert.Equal(8, MyPlayer.instance.magazine);
        Assert.Equal(240, GUIManager.instance.magazineSprite.dimensions.x);
        Assert.True(Shows(Find("Hand")));
    }

    /// <summary>Waits for a zombie of the kind to stand attacking at the player, where its parts are easy to hit.</summary>
    static ZombieBasic Attacker(EnemyType type)
    {
        // WaitFor gives up after 30 s, that is 1800 frames of 1/60 s.
        Assert.True(WaitFor(() => Zombies.Any(z => z.attacking && z.type == type), 30));
        return Zombies.First(z => z.attacking && z.type == type);
    }

    /// <summary>
    /// Colliders 0, 1 and 2 are taken as head, body and legs; the head point is raised 0.15 and the
    /// legs point moved 0.4 right and 0.15 down.
    /// </summary>
    static Vector3 Head(ZombieBasic z) => z.colliders[0].transform.position + new Vector3(0, 0.15f, 0);
    static Vector3 Body(ZombieBasic z) => z.colliders[1].transform.position;
    static Vector3 Legs(ZombieBasic z) => z.colliders[2].transform.position + new Vector3(0.4f, -0.15f, 0);

    [Fact]
    public void Shot_zombies_are_hurt_then_killed_with_their_coin_and_go_back_to_the_pool()
    {
        StartRun();
        var zombie = Attacker(EnemyType.Normal);
        ShootAt(Body(zombie));
        Driver.Wait(0.1f);
        // One pistol hit on the body does 1, so 3 becomes 2; the headshot then does 3 and leaves
        // -1.
        Assert.Equal(2, zombie.healt);
        Assert.True(zombie.anim.GetBool("Hit"));
        Assert.Contains("sound ZombieHit", Lines);
        ShootAt(Head(zombie));
        Driver.Wait(0.1f);
        Assert.Equal(-1, zombie.healt);
        // A headshot kill gives State 3, while the body-shot kill below gives State 4 and leaves
        // the headshot count at 1.
        Assert.Equal(3, zombie.anim.GetInteger("State"));
        Assert.Contains("sound ZombieDie", Lines);
        Assert.Equal(1, GUIManager.instance.GUIHeadshots);
        Assert.Equal(1, GUIManager.instance.GUIZombiesKills);
        Assert.True(Shows(zombie.coin.gameObject));
        Assert.DoesNotContain(zombie, EnemiesManager.instance.Attackers);
        Driver.Wait(1.5f);
        Assert.False(Shows(zombie.gameObject));
        Assert.DoesNotContain(zombie, Zombies);
        Assert.Contains(zombie, EnemiesManager.instance.zombie3Cache);

        var next = Attacker(EnemyType.Normal);
        // Three body hits of 1 take a fresh zombie from 3 to 0.
        for (int i = 0; i < 3; i++)
        {
            ShootAt(Body(next));
            Driver.Wait(0.1f);
        }
        Assert.Equal(4, next.anim.GetInteger("State"));
        Assert.Equal(2, GUIManager.instance.GUIZombiesKills);
        Assert.Equal(1, GUIManager.instance.GUIHeadshots);
    }

    [Fact]
    public void Damage_is_the_gun_s_on_body_and_legs_and_three_times_on_the_head()
    {
        StartRun();
        var zombie = Attacker(EnemyType.Normal);
        // Infinite ammo keeps fifteen shots from emptying a magazine or starting a reload.
        MyPlayer.instance.infinitAmo = true;
        var guns = new[] { (GunsType.Pistol, 1f), (GunsType.TommyGun, 1.5f), (GunsType.Shootgun, 3f), (GunsType.AK47, 2f), (GunsType.UZI, 1f) };
        foreach (var (gun, damage) in guns)
        {
            MyPlayer.instance.gunEquiped = gun;
            foreach (var (part, times) in new[] { (Head(zombie), 3), (Body(zombie), 1), (Legs(zombie), 1) })
            {
                // Health is reset before each shot, so the expected value is 100 - times * damage,
                // e.g. Shootgun on the head: 100 - 3 * 3 = 91.
                zombie.healt = 100;
                ShootAt(part);
                Driver.Wait(0.1f);
                Assert.Equal(100 - times * damage, zombie.healt);
            }
        }
        Assert.True(zombie.anim.GetBool("HitLegs"));
    }

    [Fact]
    public void Magazines_per_gun_and_an_empty_gun_gives_way_to_the_pistol()
    {
        StartRun();
        Driver.Wait(0.5f);
        var player = MyPlayer.instance;
        foreach (var (gun, rounds, sprite) in new[] { (GunsType.AK47, 20, "reka_prawaAK"), (GunsType.Shootgun, 15, "reka_prawaShootgun"), (GunsType.TommyGun, 24, "reka_prawaTommy"), (GunsType.UZI, 20, "reka_prawaUZI") })
        {
            player.SetGun(gun);
            Assert.Equal(rounds, player.magazine);
            Assert.Equal(rounds * 30, GUIManager.instance.magazineSprite.dimensions.x);
            Assert.Equal(sprite, player.ShooterHand.spriteName);
        }
        Assert.Equal(player.HandPositionBasic.ToString(), player.ShooterHand.transform.localPosition.ToString());
        // With one round left, a single press must leave the pistol equipped with a full 8-round
        // magazine, no autofire and no reload.
        player.magazine = 1;
        Driver.Press(0, 4);
        Assert.Equal(GunsType.Pistol, player.gunEquiped);
        Assert.Equal(8, player.magazine);
        Assert.Equal("reka_prawa", player.ShooterHand.spriteName);
        Assert.False(player.autofire);
        Assert.False(player.reloading);

        player.SetGun(GunsType.TommyGun);
        player.Reloaded();
        Assert.Equal(20, player.magazine);
        player.SetGun(GunsType.AK47);
        player.Reloaded();
        Assert.Equal(24, player.magazine);
    }

    [Fact]
    public void Kill_achievements_report_at_their_counts_and_a_crawler_head_hit_resets_its_jump()
    {
        StartRun();
        // Due picks a live crawler that is not attacking, is left of x = 0 and is within 0.5 s of
        // its jump; Defend in short steps keeps the player alive meanwhile.
        bool Due(ZombieCraul c) => !c.Died && !c.attacking && c.transform.position.x < 0 && c.jumpTimer > c.jumpDelay - 0.5f;
        while (!Zombies.OfType<ZombieCraul>().Any(Due)) Defend(0.05f);
        var leaper = Zombies.OfType<ZombieCraul>().First(Due);
        float x = leaper.transform.position.x;
        // The jump fires when the timer runs down, and it must carry the crawler further than
        // jumpDistance.
        Assert.True(WaitFor(() => leaper.jumpTimer < 0.1f, 0.6f));
        Assert.True(leaper.transform.position.x - x > leaper.jumpDistance);
        Assert.Equal(2, leaper.anim.GetInteger("State"));
        Driver.Wait(0.1f);

        // Clear wants a crawler right of -4, under 2 s from its jump, with no live zombie further
        // right, the side Defend treats as nearer, so no other zombie takes the shot.
        bool Clear(ZombieBasic c) => c.type == EnemyType.Croul && c.transform.position.x > -4 && ((ZombieCraul)c).jumpTimer < 2
            && !Zombies.Any(z => !z.Died && z.transform.position.x > c.transform.position.x);
        while (!Zombies.Any(Clear)) Defend(0.1f);
        var crawler = (ZombieCraul)Zombies.First(Clear);
        Assert.True(crawler.jumpTimer > 0);
        // From 9, this kill makes 10 and must report the 10-kill achievement at 100.
        GUIManager.instance.GUIZombiesKills = 9;
        ShootAt(crawler.colliders[0].transform.position, crawler.walkSpeed + BackgroundManager.instance.scrollSpeed);
        Driver.Wait(0.3f);
        Assert.Equal(0, crawler.jumpTimer);
        Assert.Equal(10, GUIManager.instance.GUIZombiesKills);
        Assert.Contains("achievement ACHIEVEMENT_ID_ZOMBIES_10 100", Lines);
        // From 48, two more kills reach 50; Single checks that the achievement is reported once,
        // even if kills pass 50 in the 30 s.
        GUIManager.instance.GUIZombiesKills = 48;
        Defend(30);
        Assert.Single(Lines, l => l == "achievement ACHIEVEMENT_ID_ZOMBIES_50 100");
        // No line printed during the run may start with exception.
        Assert.DoesNotContain(Lines, l => l.StartsWith("exception"));
    }
}
