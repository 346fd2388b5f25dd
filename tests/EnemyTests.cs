/*
 * Checks the enemy side of a run: zombies taken from pools walk up to the player and drain life,
 * difficulty steps shorten spawn delays down to fixed floors, and EnemiesManager and BulletManager
 * reuse pooled objects. The pool tests read the cache lists directly and count AllEnemies or scene
 * objects, which tells a reused object from a newly made one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Run
{
    [Fact]
    public void Zombies_spawn_from_the_pools_walk_up_attack_and_drain_life()
    {
        StartRun();
        // Counted before the first spawn: an unchanged count afterwards shows the zombie came from
        // a pool, not from a new instance.
        int all = EnemiesManager.instance.AllEnemies.Count;
        Assert.True(WaitFor(() => Zombies.Count > 0, 3));
        var zombie = Zombies[0];
        Assert.Equal(all, EnemiesManager.instance.AllEnemies.Count);
        Assert.True(Shows(zombie.gameObject));
        // Zombies enter at x = -10 and stop 2 units left of the player, where both animators
        // switch to State 1 and scrolling stops.
        Assert.Equal(-10, zombie.transform.position.x, 0);
        Assert.True(WaitFor(() => zombie.attacking, 10));
        Assert.Equal(MyPlayer.instance.transform.position.x - 2, zombie.transform.position.x, 0);
        Assert.Contains(zombie, EnemiesManager.instance.Attackers);
        Assert.Equal(1, zombie.anim.GetInteger("State"));
        Assert.Equal(1, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.Equal(0, BackgroundManager.instance.scrollSpeed);
        float life = MyPlayer.instance.life;
        Driver.Wait(1);
        // One second of attack drains 8 life; the bar width is life times 2.97, truncated, so life
        // 92 gives 273.24 and a width of 273.
        Assert.Equal(life - 8, MyPlayer.instance.life, 1);
        Assert.Equal((int)(MyPlayer.instance.life * 2.97f), GUIManager.instance.LifeBarUp.dimensions.x);
        while (EnemiesManager.instance.Attackers.Count > 0) Defend(0.1f);
        // Once no attacker is left, the player walks again (State 2) and the scroll returns to 2.
        Driver.Wait(0.1f);
        Assert.Equal(2, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.Equal(2, BackgroundManager.instance.scrollSpeed);
    }

    [Fact]
    public void Difficulty_rises_every_step_of_distance_by_one_percent_down_to_the_floors()
    {
        StartRun();
        var points = EnemiesManager.instance.SpawnPoints;
        // The first levelup comes at distance 10, and each step multiplies the delays by 0.99: 3
        // becomes 2.97, 6 becomes 5.94 and 8 becomes 7.92.
        Assert.True(WaitFor(() => Lines.Contains("levelup"), 10));
        Assert.Equal(10, BackgroundManager.instance.distance, 0);
        Assert.Equal(3 * 0.99f, points[0].minRandomDelay, 4);
        Assert.Equal(6 * 0.99f, points[0].maxRandomDelay, 4);
        Assert.Equal(8 * 0.99f, points[1].maxRandomDelay, 4);
        // A hundred more steps would take 3 to about 3 × 0.99^101 ≈ 1.09, so the exact values
        // asserted next show each delay stopping at its floor.
        for (int i = 0; i < 100; i++) EnemiesManager.instance.DifficultyUp();
        Assert.Equal(1.5f, points[0].minRandomDelay);
        Assert.Equal(3, points[0].maxRandomDelay);
        Assert.Equal(2, points[1].minRandomDelay);
        Assert.Equal(4, points[1].maxRandomDelay);
    }

    [Fact]
    public void Zombie_pools_take_from_the_end_make_new_when_empty_and_keep_only_what_fits()
    {
        Start(1);
        var manager = EnemiesManager.instance;
        var cache = manager.zombie3Cache;
        var last = cache[cache.Count - 1];
        // Zombird takes the last entry of zombie3Cache, and layer argument 2 gives the renderer
        // the Enemies2 sorting layer.
        manager.Spawn(new Vector3(-10, -2, 0), 2, EnemyType.Zombird);
        Assert.Same(last, manager.spawnedEnemies[0]);
        Assert.Equal("Enemies2", last.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(5, cache.Count);
        // Normal zombies take from the same cache: five spawns empty it and the sixth makes a new
        // zombie, raising AllEnemies from 24 to 25.
        for (int i = 0; i < 6; i++) manager.Spawn(new Vector3(-10, -2, 0), 1, EnemyType.Normal);
        Assert.Empty(cache);
        Assert.Equal(25, manager.AllEnemies.Count);
        var made = manager.spawnedEnemies[6];
        Assert.Equal(EnemyType.Normal, made.type);
        Assert.True(made.enabled && Shows(made.gameObject));

        // A returned zombie goes to the front of the cache while Spawn takes from the end. Once
        // the cache is back at 6, a further return is not pooled: AllEnemies falls to 24 and the
        // object is destroyed within about a second.
        manager.DestroyEnemy(last, last.type);
        Assert.Equal(last, cache[0]);
        for (int i = 1; i < 6; i++) manager.DestroyEnemy(manager.spawnedEnemies[0], EnemyType.Normal);
        Assert.Equal(6, cache.Count);
        manager.DestroyEnemy(made, EnemyType.Normal);
        Assert.Equal(6, cache.Count);
        Assert.Equal(24, manager.AllEnemies.Count);
        Driver.Wait(1.1f);
        Assert.False(made);
        Assert.Empty(manager.spawnedEnemies);

        manager.Spawn(new Vector3(-10, -2, 0), 1, EnemyType.Shaggy);
        manager.Spawn(new Vector3(-10, -2, 0), 1, EnemyType.Musle);
        manager.Spawn(new Vector3(-10, -2, 0), 1, EnemyType.Croul);
        Assert.Equal(new[] { EnemyType.Shaggy, EnemyType.Musle, EnemyType.Croul }, manager.spawnedEnemies.Select(z => z.type));
        Assert.Equal(5, manager.zombie1Cache.Count);
        Assert.Equal(5, manager.zombie4Cache.Count);
    }

    [Fact]
    public void Bullet_pool_takes_from_the_end_makes_new_when_empty_and_keeps_five_idle()
    {
        // The bullet cache starts with ten: one shot leaves nine, nine more empty it, and an
        // eleventh shot makes a new bullet. After 5.1 s idle the pool keeps five and destroys the
        // rest.
        StartRun();
        var manager = BulletManager.instance;
        var last = manager.bulletsCache[manager.bulletsCache.Count - 1];
        manager.Shoot(Vector3.zero, Vector3.up, 100, 2);
        Assert.True(last.activated);
        Assert.Equal(2, last.m_damage);
        Assert.Equal(9, manager.bulletsCache.Count);
        for (int i = 0; i < 9; i++) manager.Shoot(Vector3.zero, Vector3.up, 100, 1);
        Assert.Empty(manager.bulletsCache);
        manager.Shoot(Vector3.zero, Vector3.up, 100, 3);
        var made = Engine.SceneObjects.Select(o => o.GetComponent<Bullet>()).Last(b => b);
        Assert.True(made.activated);
        Assert.Equal(3, made.m_damage);
        Assert.Empty(manager.bulletsCache);

        Driver.Wait(5.1f);
        Assert.Equal(5, manager.bulletsCache.Count);
        Assert.Equal(5, manager.m_bulletsInCache);
        Driver.Wait(1);
        Assert.Equal(5, Engine.SceneObjects.Count(o => o.GetComponent<Bullet>()));
        Assert.False(made);
    }
}
