/*
 * Builds bare objects in the empty scene 99 and advances it with Host.Step. Fields are set by name
 * through Set, which returns the component so that calls chain.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules that need no scene: the turret's aim, the enemy's nearest target and the wave's
/// budget.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// The target is 10 units straight ahead in z, so after one step the shoot point's forward must
    /// equal (0, 0, 1) within 1e-3.
    /// </summary>
    [Fact]
    public void TheTurretAimsAtItsTargetsOffsetFromIt()
    {
        StatsTests.EmptyScene();
        GameObject turret = new GameObject("turret");
        turret.transform.position = new Vector3(10, 0, 10);
        Transform shootPoint = new GameObject("shootPoint").transform;
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 20);
        turret.AddComponent<TurretExtension>().Set("target", target).Set("shootPoint", shootPoint);
        Host.Step();
        Assert.True((shootPoint.forward - Vector3.forward).magnitude < 1e-3f);
    }

    /// <summary>
    /// The decoy is 3 away and the player 6, both inside the notice radius of 10. After five steps
    /// the enemy must target the nearer one, even though only the farther one carries
    /// PlayerController.
    /// </summary>
    [Fact]
    public void AnEnemyTurnsToTheNearestNoticedTarget()
    {
        StatsTests.EmptyScene();
        new GameObject("base").AddComponent<BaseController>();
        GameObject far = new GameObject("player") { tag = "Player" };
        far.transform.position = new Vector3(6, 0, 0);
        far.AddComponent<SphereCollider>();
        far.AddComponent<PlayerController>();
        GameObject near = new GameObject("decoy") { tag = "Player" };
        near.transform.position = new Vector3(0, 0, 3);
        near.AddComponent<SphereCollider>();
        GameObject enemy = new GameObject("enemy");
        enemy.AddComponent<Rigidbody>().useGravity = false;
        EnemyAITest ai = enemy.AddComponent<EnemyAITest>()
            .Set("Health", 5)
            .Set("noticeRangeRadius", 10)
            .Set("TargetTags", new List<string> { "Player" });
        ai.healthtext = new GameObject("label").AddComponent<TMPro.TextMeshProUGUI>();
        for (int i = 0; i < 5; i++)
            Host.Step();
        Assert.Same(near, ai.Target);
    }

    /// <summary>
    /// With one enemy kind costing 1, the budget of 10 must yield ten enemies, counted both queued
    /// and spawned, once a step has moved currWave to 1. At cost 3 the same budget gives 3 enemies,
    /// leaving 10 - 9 = 1, which is below every cost. The 5-second Wait catches GenerateWave never
    /// returning.
    /// </summary>
    [Fact]
    public void AnEmptyFirstWaveMovesOnToTheNextAndABudgetLeftBelowEveryCostEndsTheWave()
    {
        StatsTests.EmptyScene();
        GameObject ant = new GameObject("ant");
        Host.MakePrefab(ant);
        WaveSpawner spawner = new GameObject("spawner").AddComponent<WaveSpawner>();
        spawner.enemies.Add(new Enemy { enemyPrefab = ant, cost = 1 });
        spawner.spawnLocation = new[] { spawner.transform };
        spawner.waveDuration = 1;
        spawner.currentwave = new GameObject("label").AddComponent<TMPro.TextMeshProUGUI>();
        spawner.GenerateWave();
        Host.Step();
        Assert.Equal(1, spawner.currWave);
        Assert.Equal(10, spawner.enemiesToSpawn.Count + spawner.spawnedEnemies.Count);

        spawner.enemies[0].cost = 3;
        Assert.True(System.Threading.Tasks.Task.Run(spawner.GenerateWave).Wait(5000));
        Assert.Equal(3, spawner.enemiesToSpawn.Count);
    }
}
