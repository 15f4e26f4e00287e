/*
 * Checks the enemy behaviours by building small scenes through Play.Start, each with a floor, the
 * player and an EnemyManager, then stepping the Host and asserting on positions, velocities,
 * animator flags, played sounds and destruction. The Enemy helper gives every enemy the same set
 * of components and its settings, and gives the three walking kinds eyes ahead of them and two
 * patrol points. Zone objects carrying ActiveRace or ActiveThwomp are handed the Pecari or Thwomp
 * object they drive. The crow gets its path-following components wired by hand instead.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>An enemy body on the ground with its settings, eyes ahead of it and patrol points.</summary>
    private static T Enemy<T>(string name, float x, float y, EnemyObject stats, Transform parent = null) where T : EnemyMelee, new()
    {
        GameObject enemy = Program.Make(name, x, y, parent);
        enemy.AddComponent<Rigidbody2D>();
        Program.Box<BoxCollider2D>(enemy, 1f, 1f);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        T script = enemy.AddComponent<T>().Set("enemySettings", stats);
        // Only these three kinds get eyes and patrol points: vision1 sits 0.6 and vision2 1 unit
        // along +x as children of the body, while the points, 10 units either side, have no
        // parent, so they stay put as the enemy walks.
        if (typeof(T) == typeof(Tatu) || typeof(T) == typeof(Tucano) || typeof(T) == typeof(Pecari))
            script.Set("vision1", Program.Make("Vision1", x + 0.6f, y, enemy.transform).transform)
                .Set("vision2", Program.Make("Vision2", x + 1f, y, enemy.transform).transform)
                .Set("point1", Program.Make("Point1", x - 10f, y).transform).Set("point2", Program.Make("Point2", x + 10f, y).transform);
        // Set returns the same script, which is why the calls above can be chained.
        return script;
    }

    /// <summary>
    /// Tests pass -30 to keep the player far out of every enemy's reach; PecariScene and the thwomp
    /// and crow tests leave it at 0 so the player is close by.
    /// </summary>
    private static void World(float playerX = 0f)
    {
        Program.Ground(0f, -0.5f, 200f, 1f);
        Program.Player(playerX, 1f);
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
    }

    [Fact]
    public void EnemiesTakeTheirStatsActFromTheManagerAndDie()
    {
        BossMelee boss = null;
        Tatu tatu = null;
        Host host = null;
        // Play.Output returns what the run wrote to the console, and the stub's Debug.Log writes
        // there, so start-up messages can be checked; host is set inside because the outer result
        // is that text.
        string output = Play.Output(() => host = Play.Start(() =>
        {
            World(-30f);
            Transform enemies = new GameObject("Enemies").transform;
            boss = Enemy<BossMelee>("Enemy", 10f, 0.5f, Program.Stats("Boss", 5f, 2f, true), enemies);
            tatu = Enemy<Tatu>("Enemy", 0f, 0.5f, Program.Stats("Tatu", 5f, 2f, true), enemies);
        }));

        Assert.Contains("GRITOOOO!!!", output);
        // Both enemies are created as Enemy, so this shows the object was renamed, here to the
        // name given in its settings.
        Assert.Equal("Boss", boss.name);
        // The second Stats value shows up below as the tatu's speed of 2, so this damage of 1 does
        // not come from it.
        Assert.Equal(1f, boss.GetAttackDamage());
        host.Run(0.5f);
        Assert.Equal(2f, tatu.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(tatu.transform.position.x > 0.8f);

        // Health is the first Stats value, 5: one hit of 3 leaves 2, so the boss survives, and the
        // second takes it below zero.
        boss.LifeHandler(3f);
        host.Run();
        Assert.True(boss != null);
        boss.LifeHandler(3f);
        host.Run();
        // This relies on UnityEngine.Object's overloaded ==, which reports a destroyed object as
        // null even though the local still holds it.
        Assert.True(boss == null);
        // Both share the Enemies parent, so the boss's death leaves its sibling alone; compare the
        // group test below, where a parent of another name goes with the enemy.
        Assert.True(tatu != null);
    }

    [Fact]
    public void ThornsIgnoreDamageAndDestroyedEnemiesAreDropped()
    {
        Thorns thorns = null;
        Tatu tatu = null;
        Host host = Play.Start(() =>
        {
            World(-30f);
            thorns = Enemy<Thorns>("Thorns", 10f, 0.5f, Program.Stats("Thorns", 1f, 0f, true));
            tatu = Enemy<Tatu>("Tatu", 0f, 0.5f, Program.Stats("Tatu", 1f, 2f, true));
        });
        // Play.Get hands back the manager's own list object, so the count read later shows
        // removals made while running.
        List<EnemyMelee> managed = Play.Get<List<EnemyMelee>>(Play.Find<EnemyManager>(), "allEnemiesMelee");
        Assert.Equal(2, managed.Count);

        thorns.LifeHandler(3f);
        tatu.LifeHandler(3f);
        host.Run(2);
        // Thorns survive a hit of 3 despite a health of 1, while the tatu with the same health is
        // destroyed.
        Assert.True(thorns != null);
        Assert.True(tatu == null);
        Assert.Single(managed);
    }

    [Fact]
    public void AnEnemyOutsideTheEnemiesContainerTakesItsWholeGroup()
    {
        Tatu tatu = null;
        GameObject group = null;
        Host host = Play.Start(() =>
        {
            World(-30f);
            group = new GameObject("TatuGroup");
            tatu = Enemy<Tatu>("Tatu", 0f, 0.5f, Program.Stats("Tatu", 1f, 2f, true), group.transform);
        });

        tatu.Die();
        host.Run();
        // The group object itself is destroyed, not only the tatu inside it.
        Assert.True(group == null);
    }

    [Fact]
    public void TatuPatrolsBetweenItsPointsAndCriesNearThePlayer()
    {
        Tatu tatu = null;
        Host host = Play.Start(() =>
        {
            World(-30f);
            tatu = Enemy<Tatu>("Tatu", 0f, 0.5f, Program.Stats("Tatu", 5f, 4f, true));
            tatu.detectionRadius = 5f;
            tatu.soundClip = new AudioClip();
            tatu.audioSource = tatu.GetComponent<AudioSource>();
        });

        // At speed 4 from x 0, 2.4 s covers about 9.6, just short of the patrol point at 10.
        host.Run(2.4f);
        Assert.True(tatu.transform.position.x > 9.5f);
        // Another second takes it past the point at 10, so it has turned back toward -10, facing
        // left with a negative x scale.
        host.Run(1f);
        Assert.True(tatu.GetComponent<Rigidbody2D>().velocity.x < 0f);
        Assert.True(tatu.transform.localScale.x < 0f);
        // With the player at -30 it is far outside the detection radius of 5, so no cry yet.
        Assert.Empty(tatu.audioSource.played);

        // Four units left of the tatu is inside its radius of 5, and one step is enough for the
        // cry.
        Play.Teleport(Play.Player, tatu.transform.position.x - 4f, 1f);
        host.Run();
        Assert.NotEmpty(tatu.audioSource.played);
    }

    [Fact]
    public void TucanoTatuAndPecariTurnAtAWall()
    {
        EnemyMelee[] enemies = null;
        Host host = Play.Start(() =>
        {
            World(-30f);
            foreach (float x in new[] { 0f, 20f, 40f })
                Program.Ground(x + 3f, 1f, 1f, 2f, Program.WallLayer);
            enemies = new EnemyMelee[] { Enemy<Tucano>("Tucano", 0f, 0.5f, Program.Stats("Tucano", 5f, 2f, true)),
                Enemy<Tatu>("Tatu", 20f, 0.5f, Program.Stats("Tatu", 5f, 2f, true)), Enemy<Pecari>("Pecari", 40f, 0.5f, Program.Stats("Pecari", 5f, 2f, true)) };
        });
        // Eyes from behind the body to ahead of it still see the wall for a while after turning.
        for (int i = 0; i < 3; i++)
            Play.Get<Transform>(enemies[i], "vision1").position = new Vector3(i * 20f - 1f, 0.5f);

        host.Run(1.5f);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(enemies[i].GetComponent<Rigidbody2D>().velocity.x < 0f);
            // Each wall stands 3 units ahead of its enemy, so ending below start + 1 while moving
            // left means it turned at the wall and came back.
            Assert.True(enemies[i].transform.position.x < i * 20f + 1f);
        }
    }

    /// <summary>
    /// The race zone is 8 wide around x 3, covering both the player at 0 and the pecari at 6;
    /// alertTime, raceSpeed, raceTime and walkTime are the timings the two pecari tests rely on.
    /// </summary>
    private static (Pecari, GameObject) PecariScene(out Host host)
    {
        Pecari pecari = null;
        host = Play.Start(() =>
        {
            World();
            pecari = Enemy<Pecari>("Pecari", 6f, 0.5f, Program.Stats("Pecari", 5f, 2f, true))
                .Set("alertTime", 0.5f).Set("raceSpeed", 6f).Set("raceTime", 3f).Set("walkTime", 1f);
            GameObject zone = Program.Make("RaceZone", 3f, 1f);
            Program.Box<BoxCollider2D>(zone, 8f, 3f, true);
            zone.AddComponent<ActiveRace>().pecariLogic = pecari.gameObject;
        });
        return (pecari, Play.Player);
    }

    [Fact]
    public void PecariAlertsRacesAtThePlayerThenWalksOff()
    {
        (Pecari pecari, GameObject player) = PecariScene(out Host host);
        Animator animator = pecari.GetComponent<Animator>();
        host.Run(2);
        Assert.True(animator.GetBool("Idle"));

        host.Run(0.7f);
        Assert.True(animator.GetBool("Run"));
        // Below 5 means it ran left from 6, toward the player at 0.
        Assert.True(pecari.transform.position.x < 5f);
        host.Run(0.8f);
        Assert.False(animator.GetBool("Run"));
        // The run is over well before raceTime of 3 s, and the positive velocity is the walk off
        // to the right, away from the player.
        Assert.True(pecari.GetComponent<Rigidbody2D>().velocity.x > 0f);
    }

    [Fact]
    public void PecariIgnoresThePlayerUntilItsWalkEnds()
    {
        (Pecari pecari, GameObject player) = PecariScene(out Host host);
        host.Run(1f);
        // Called directly, as if the player had left the zone; with walkTime 1 the pecari is still
        // not alert 0.6 s later but is again after another second.
        pecari.DeactiveRace();
        host.Run(0.6f);
        Assert.False(Play.Get<bool>(pecari, "inAlert"));
        host.Run(1f);
        Assert.True(Play.Get<bool>(pecari, "inAlert"));
    }

    [Fact]
    public void ThwompFallsOnThePlayerLandsAndClimbsBack()
    {
        Thwomp thwomp = null;
        Host host = Play.Start(() =>
        {
            World();
            thwomp = Enemy<Thwomp>("Thwomp", 0f, 6f, Program.Stats("Thwomp", 5f, 3f, true)).Set("maxTimeToClimb", 1f);
            GameObject zone = Program.Make("ThwompZone", 0f, 2f);
            // The zone reaches down over the player standing at 0 under the thwomp, which starts
            // at y 6.
            Program.Box<BoxCollider2D>(zone, 1f, 4f, true);
            zone.AddComponent<ActiveThwomp>().thwompLogic = thwomp.gameObject;
        });
        Animator animator = thwomp.GetComponent<Animator>();

        host.Run(1f);
        // 0.5 is resting on the floor with its one-unit box, checked to one decimal.
        Assert.Equal(0.5f, thwomp.transform.position.y, 1);
        Assert.True(animator.GetBool("Attack"));
        host.Run(0.6f);
        Assert.True(animator.GetBool("Climb"));
        Assert.True(thwomp.transform.position.y > 1f);
        // Over the next 100 steps MaxOver keeps the highest y seen, so this passes once the thwomp
        // climbs back near its start height of 6.
        Assert.True(Play.MaxOver(host, 100, () => thwomp.transform.position.y) > 5.8f);
    }

    [Fact]
    public void CrowChasesThePlayerInRangeElseFliesHomeAndCries()
    {
        Corvo_AI crow = null;
        Host host = Play.Start(() =>
        {
            World();
            GameObject bird = Program.Make("Corvo", 6f, 3f);
            AIPath path = bird.AddComponent<AIPath>();
            path.maxSpeed = 3f;
            crow = bird.AddComponent<Corvo_AI>();
            crow.aiPath = path;
            crow.aIDestinationSetter = bird.AddComponent<AIDestinationSetter>();
            // Both radii are 8, and the player at (0, 1) is about 6.3 from the crow at (6, 3), so
            // the chase starts at once.
            crow.detectionRadius = crow.distanceDetectTarget = 8f;
            crow.audioSource = bird.AddComponent<AudioSource>();
            crow.soundClip = new AudioClip();
        });

        host.Run(1f);
        Assert.True(crow.transform.position.x < 4f);
        Assert.Equal(1f, crow.transform.localScale.x);
        Assert.NotEmpty(crow.audioSource.played);

        Play.Teleport(Play.Player, 60f, 1f);
        host.Run(2f);
        // With the player at x 60, far past 8, the crow goes back to exactly its start point.
        Assert.Equal(new Vector3(6f, 3f), crow.transform.position);
    }
}
