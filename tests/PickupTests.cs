/*
 * Covers things the player taps: coins dropped by kills, the hat on its stick that gives unlimited
 * ammo, and gun crates dropped from a plane. Kill waits for the kill counter to rise. Crate waits
 * for a crate and fixes its content with SetBox, so the outcome does not rest on a random gun.
 * Break shoots the crate until its collider is off, and TapIcon then taps the gun icon it
 * revealed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : Run
{
    /// <summary>
    /// Defend scores the kill; the result is the last dead zombie in list order.
    /// </summary>
    static ZombieBasic Kill()
    {
        int kills = GUIManager.instance.GUIZombiesKills;
        while (GUIManager.instance.GUIZombiesKills == kills) Defend(0.05f);
        return Zombies.Last(z => z.Died);
    }

    [Fact]
    public void Coins_pop_from_kills_and_a_tap_collects_them()
    {
        StartRun();
        var zombie = Kill();
        var coin = zombie.coin;
        float top = zombie.transform.position.y + 4;
        // The coin rises 4 above the zombie, turns tappable within 0.5 s and then falls. A tap on
        // it collects it without firing a pistol shot, and after flying to the counter it is
        // hidden and reparented to CoinParent.
        Assert.True(WaitFor(() => coin.GetComponent<Collider>().enabled, 0.5f));
        Assert.Equal(top, coin.transform.position.y, 1);
        Driver.Wait(0.3f);
        Assert.True(coin.transform.position.y < top - 0.5f);
        int shots = Lines.Count(l => l.StartsWith("sound PistolShot"));
        var at = coin.transform.position;
        Driver.Tap(at.x, at.y);
        Assert.Contains("sound CoinSound", Lines);
        Assert.Equal(shots, Lines.Count(l => l.StartsWith("sound PistolShot")));
        Driver.Wait(3);
        Assert.Equal(1, GUIManager.instance.GUICoinsNumber);
        Assert.Equal("1", GUIManager.instance.CoinsText.text);
        Assert.False(Shows(coin.gameObject));
        Assert.Same(coin.CoinParent.transform, coin.transform.parent);

        // Starting from 9, the next collected coin makes 10 and reports the coin achievement at
        // 100.
        GUIManager.instance.GUICoinsNumber = 9;
        coin = Kill().coin;
        Driver.Wait(0.8f);
        at = coin.transform.position;
        Driver.Tap(at.x, at.y);
        Driver.Wait(3);
        Assert.Contains("achievement ACHIEVEMENT_ID_COINS_10 100", Lines);

        // A zombie back from its pool while its last coin flies to the counter pops a coin from itself.
        zombie = Kill();
        coin = zombie.coin;
        Driver.Wait(1.6f);
        at = coin.transform.position;
        Driver.Tap(at.x, at.y);
        // Spawning the same type pulls this zombie back from its pool while its collected coin is
        // still flying; the final 11 is 9 plus the two tapped coins.
        EnemiesManager.instance.Spawn(new Vector3(-2, -2.2f, 0), 1, zombie.type);
        while (!zombie.Died) Defend(0.05f);
        Assert.Equal(zombie.transform.position.x, zombie.coin.transform.position.x, 0);
        Driver.Wait(3);
        Assert.Equal(11, GUIManager.instance.GUICoinsNumber);
    }

    [Fact]
    public void Hat_shows_on_its_stick_and_tapped_gives_ten_seconds_of_unlimited_ammo()
    {
        StartRun();
        var hat = BackgroundManager.instance.Hat;
        // The hat's timer starts between 20 and 120. The hat first shows with its stick left of x
        // = -10 and is tapped once it passes x = -7.
        Assert.InRange(hat.timer, 20, 120);
        while (!Shows(hat.gameObject))
        {
            Defend(0.1f);
            Assert.False(Over);
        }
        Assert.True(hat.Stick.transform.position.x < -10);
        while (hat.transform.position.x < -7) Defend(0.1f);
        var at = hat.transform.position;
        Driver.Tap(at.x, at.y);
        Assert.Contains("sound HatSound", Lines);
        Driver.Wait(2);
        // Two seconds after the tap the hat sits on PlayerHead at local (0.44, -0.05), and
        // HatIndicator replaces the Magazine.
        Assert.Same(hat.PlayerHead.transform, hat.transform.parent);
        Assert.Equal(new Vector3(0.44f, -0.05f, 0).ToString(), new Vector3(hat.transform.localPosition.x, hat.transform.localPosition.y, 0).ToString());
        Assert.True(Shows(Find("HatIndicator")));
        Assert.False(Shows(Find("Magazine")));
        int magazine = MyPlayer.instance.magazine;
        // At 7.7 s the magazine is still unchanged despite the shooting; by 10.2 s unlimited ammo
        // has ended.
        Defend(7.7f);
        Assert.True(MyPlayer.instance.infinitAmo);
        Assert.Equal(magazine, MyPlayer.instance.magazine);
        Defend(2.5f);
        Assert.False(MyPlayer.instance.infinitAmo);
        Assert.False(Shows(Find("HatIndicator")));
        Assert.True(Shows(Find("Magazine")));
        Driver.Wait(2);
        // Afterwards the hat returns to its stick hidden, with its timer rearmed between 18 and
        // 120.
        Assert.Same(hat.Stick.transform, hat.transform.parent);
        Assert.False(Shows(hat.gameObject));
        Assert.InRange(hat.timer, 18, 120);
    }

    static GunBox Crate(GunsType type)
    {
        while (!Engine.SceneObjects.Any(o => o.name == "Crate(Clone)"))
        {
            Defend(0.1f);
            Assert.False(Over);
        }
        // The first crate in scene order is used; SetBox overrides whatever it was carrying.
        var box = Engine.SceneObjects.First(o => o.name == "Crate(Clone)").GetComponent<GunBox>();
        box.SetBox(type, StartLayerName.Special1);
        return box;
    }

    static void Break(GunBox box)
    {
        while (box.GetComponent<Collider>().enabled)
        {
            var at = box.transform.position;
            Assert.True(at.x < 9);
            // Holds fire while the crate is left of x = 0, during a reload, or while a living
            // zombie is right of a point 1.5 units left of the crate; if the crate passes x = 9
            // the test fails.
            if (at.x < 0 || MyPlayer.instance.reloading || Zombies.Any(z => !z.Died && z.transform.position.x > at.x - 1.5f)) Defend(0.1f);
            else
            {
                // Aims 0.3 above the crate's center and passes the current scroll speed to
                // ShootAt.
                ShootAt(at + new Vector3(0, 0.3f, 0), BackgroundManager.instance.scrollSpeed);
                Driver.Wait(0.1f);
            }
        }
    }

    static void TapIcon(GunBox box)
    {
        var at = box.GunSprite.transform.position;
        Driver.Tap(at.x, at.y);
    }

    [Fact]
    public void Airdropped_crate_breaks_under_shots_and_its_icon_equips_the_gun()
    {
        StartRun();
        var box = Crate(GunsType.Shootgun);
        Assert.Contains("sound PlaneSound", Lines);
        var plane = Find("Plane").transform;
        Assert.True(plane.position.x > -12);
        Driver.Wait(0.5f);
        // Position taken after the crate has dropped for 0.5 s; after breaking it has moved right,
        // two BoxHit sounds came before one BoxDestroyed, and the gun3 icon shows.
        float x = box.transform.position.x;
        Assert.False(Shows(box.GunSprite.gameObject));
        Break(box);
        Assert.Equal(2, Count("sound BoxHit"));
        Assert.Equal(1, Count("sound BoxDestroyed"));
        Assert.True(box.transform.position.x > x);
        Assert.Equal("boxDestroyed", box.BoxSprite.spriteName);
        Assert.True(Shows(box.GunSprite.gameObject));
        Assert.Equal("gun3", box.GunSprite.spriteName);
        TapIcon(box);
        Assert.Contains("sound GunCollected", Lines);
        var player = MyPlayer.instance;
        // The shotgun sets the hand sprite and position, turns autofire off and loads 15 rounds;
        // the icon then hides.
        Assert.Equal(GunsType.Shootgun, player.gunEquiped);
        Assert.Equal("reka_prawaShootgun", player.ShooterHand.spriteName);
        Assert.False(player.autofire);
        Assert.Equal(15, player.magazine);
        Assert.Equal(player.HandPositionShootgun.ToString(), player.ShooterHand.transform.localPosition.ToString());
        Assert.False(Shows(box.GunSprite.gameObject));
        while (box) Defend(0.1f);
        // The loop above ends when the crate object is destroyed, which happens at x between 10
        // and 10.1.
        Assert.InRange(box.transform.position.x, 10, 10.1f);
    }

    [Fact]
    public void Automatic_gun_fires_while_held_once_per_its_delay()
    {
        StartRun();
        var box = Crate(GunsType.TommyGun);
        Break(box);
        TapIcon(box);
        while (Zombies.Any(z => !z.Died && z.transform.position.x > -6)) Defend(0.1f);
        // Waits until no living zombie is right of x = -6. Holding the press for one second then
        // fires 6 to 8 TommyShots, each using one round, and no shot follows the release.
        int magazine = MyPlayer.instance.magazine, before = Count("sound TommyShot");
        Driver.Press(0, 4);
        Driver.Wait(1);
        int shots = Count("sound TommyShot") - before;
        Assert.InRange(shots, 6, 8);
        Assert.Equal(magazine - shots, MyPlayer.instance.magazine);
        Driver.Release();
        Driver.Wait(0.5f);
        Assert.Equal(before + shots, Count("sound TommyShot"));
    }

    [Fact]
    public void Wipler_from_a_crate_clears_every_zombie_out()
    {
        StartRun();
        var box = Crate(GunsType.Wipler);
        Break(box);
        // A wipler goes to WiplerButton's count and leaves the pistol equipped.
        Assert.Equal("wipler_icon", box.GunSprite.spriteName);
        TapIcon(box);
        Assert.Equal(1, WiplerButton.instance.Wiplers);
        Assert.Equal("1", WiplerButton.instance.WiplersText.text);
        Assert.Equal(GunsType.Pistol, MyPlayer.instance.gunEquiped);
        Assert.True(WaitFor(() => Zombies.Count(z => !z.Died) >= 2, 20));
        var out_ = Zombies.Where(z => !z.Died).ToList();
        int shots = Lines.Count(l => l.StartsWith("sound PistolShot"));
        // The button at (7.5, -4.2) kills every zombie alive, clears the attackers, shows Zaorane
        // for less than 2 s and fires no pistol shot.
        Driver.Tap(7.5f, -4.2f);
        Assert.All(out_, z => Assert.True(z.Died && z.anim.GetInteger("State") == 4));
        Assert.Empty(EnemiesManager.instance.Attackers);
        Assert.Equal("0", WiplerButton.instance.WiplersText.text);
        Assert.True(Shows(Find("Zaorane")));
        Assert.Equal(shots, Lines.Count(l => l.StartsWith("sound PistolShot")));
        Driver.Wait(2);
        Assert.False(Shows(Find("Zaorane")));

        // With the count at 0, the same tap does nothing.
        Driver.Tap(7.5f, -4.2f);
        Assert.Equal(0, WiplerButton.instance.Wiplers);
        Assert.False(Shows(Find("Zaorane")));
        Assert.Equal(shots, Lines.Count(l => l.StartsWith("sound PistolShot")));
    }
}
