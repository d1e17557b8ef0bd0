/*
 * Drives scene 1 through the PlayTests helpers: each test starts a game with a weapon style,
 * advances frames with "wait" commands, then checks labels, live objects, timeScale or component
 * state. Hits are dealt by instantiating a real bullet prefab at the target's position, so
 * whatever that prefab does on contact is what the assertions measure. The NFT test runs a local
 * HttpListener and points the static Scenes.NftUrl at it. The URL is reset in a finally block so
 * it does not carry into later scene loads.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static PlayTests;

/// <summary>
/// Scene 1's fight: hits on the player and the base, enemies, waves, the turret, module info and
/// the NFT board, through the scenes that play/ builds.
/// </summary>
public class FightTests
{
    /// <summary>
    /// Takes the bullet from the enemy prefab at this index in the scene's WaveSpawner list. Only
    /// indexes 0 and 1 are used here.
    /// </summary>
    private static GameObject EnemyBullet(int enemy)
    {
        return Find<WaveSpawner>().enemies[enemy].enemyPrefab.GetComponent<EnemyAITest>().bullet;
    }

    /// <summary>
    /// Spawns one bullet per hit and steps one frame after each, so every copy can reach the target
    /// and be handled before the next appears. With times of 0 nothing happens.
    /// </summary>
    private static void HitWith(GameObject bullet, GameObject target, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Object.Instantiate(bullet, target.transform.position, Quaternion.identity);
            Do("wait 1");
        }
    }

    /// <summary>
    /// Two hits from enemy 1's bullet must leave the label at 6, and 150 idle frames must raise it
    /// to 7. Two more hits must end play with a timeScale of 0.
    /// </summary>
    [Fact]
    public void EnemyBulletsLowerHealthWhichHealsBelow15AndFreezesPlayAt0()
    {
        GameObject player = StartGame("Default");
        HitWith(EnemyBullet(1), player, 2);
        Assert.Equal("Health:6", Label("Health"));
        Do("wait 150");
        Assert.Equal("Health:7", Label("Health"));
        HitWith(EnemyBullet(1), player, 2);
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Each of enemy 0's bullets must take exactly 1 from the AntEntity's Health stat, so nine hits
    /// from 4 give 4 - 9 = -5 while play still runs at timeScale 1. The tenth hit destroys the
    /// player, which the test detects by the destroyed object comparing equal to null.
    /// </summary>
    [Fact]
    public void TheTenthHitDestroysThePlayerWhoseAntEntityTakesTheDamage()
    {
        GameObject player = StartGame("Default");
        HitWith(EnemyBullet(0), player, 9);
        Assert.Equal(4 - 9, player.GetComponent<AntEntity>().Stats.Health.Value);
        Assert.Equal(1, Time.timeScale);
        HitWith(EnemyBullet(0), player, 1);
        Assert.True(player == null);
    }

    /// <summary>
    /// One hit must drop the base label to 35 and consume the bullet, leaving no live EnemyBullet.
    /// After 50 frames healing must show 36, and three more hits must destroy the base.
    /// </summary>
    [Fact]
    public void EnemyBulletsCostTheBaseThreeTimesTheirDamageAndItHealsUntilDestroyed()
    {
        StartGame("Default");
        GameObject baseObject = Find<BaseController>().gameObject;
        HitWith(EnemyBullet(1), baseObject, 1);
        Assert.Equal("Health:35", Label("BaseHealth"));
        Assert.Equal(0, Host.Live().Count(g => g.tag == "EnemyBullet"));
        Do("wait 50");
        Assert.Equal("Health:36", Label("BaseHealth"));
        HitWith(EnemyBullet(1), baseObject, 3);
        Assert.True(baseObject == null);
    }

    /// <summary>
    /// After 5 frames the first spawned enemy already targets the base or the player. Moving the
    /// player 7 units behind it in z must make it switch to the player and fire. Three player
    /// bullets then kill it, which must drop it from spawnedEnemies and give the player 1 resource.
    /// </summary>
    [Fact]
    public void AnEnemyChasesANoticedPlayerShootsAndDiesForAResource()
    {
        GameObject player = StartGame("Default");
        Do("wait 5");
        WaveSpawner waves = Find<WaveSpawner>();
        EnemyAITest enemy = waves.spawnedEnemies[0].GetComponent<EnemyAITest>();
        Assert.Contains(enemy.Target.name, new[] { "Base", "Player" });
        player.transform.position = enemy.transform.position + new Vector3(0, 0, -7);
        Do("wait 60");
        Assert.Same(player, enemy.Target);
        Assert.Contains(Host.Live(), g => g.tag == "EnemyBullet");

        HitWith(player.GetComponent<Shootin>().bullet, enemy.gameObject, 3);
        Assert.True(enemy == null);
        Assert.DoesNotContain(enemy.gameObject, waves.spawnedEnemies);
        Assert.Equal(1, player.GetComponent<PlayerController>().ResourceAmount);
    }

    /// <summary>
    /// Within 160 frames wave 1 must spawn a budget of 10, counting ants as 1 and big ants as 3.
    /// Destroying every spawned enemy must bring wave 2 within 2 frames without YouWon. Setting
    /// currWave to 5 skips ahead, so clearing that wave must put YouWon on the second line of
    /// show's output.
    /// </summary>
    [Fact]
    public void ClearedWavesBringTheNextAndTheFifthShowsTheWinPanel()
    {
        StartGame("Default");
        WaveSpawner waves = Find<WaveSpawner>();
        Do("wait 160");
        Assert.Equal("Current Wave:1", Label("Wave"));
        Assert.Equal(10, waves.spawnedEnemies.Count(e => e.name == "Ant(Clone)") + 3 * waves.spawnedEnemies.Count(e => e.name == "Big ant(Clone)"));
        waves.spawnedEnemies.ForEach(Object.Destroy);
        Do("wait 2");
        Assert.Equal(2, waves.currWave);
        Assert.DoesNotContain("YouWon", Do("show"));

        waves.currWave = 5;
        Do("wait 160");
        waves.spawnedEnemies.ForEach(Object.Destroy);
        Do("wait 2");
        Assert.Contains("YouWon", Do("show").Split('\n')[1]);
    }

    /// <summary>
    /// Moves a big ant to (0, 0, -12). After 60 frames a TurretBullet must be live and the ant's
    /// health label must read 5.
    /// </summary>
    [Fact]
    public void TheTurretShootsAnEnemyInItsRangeForFive()
    {
        StartGame("Default");
        Do("wait 160");
        EnemyAITest enemy = Find<WaveSpawner>().spawnedEnemies.First(e => e.name == "Big ant(Clone)").GetComponent<EnemyAITest>();
        enemy.transform.position = new Vector3(0, 0, -12);
        Do("wait 60");
        Assert.Contains(Host.Live(), g => g.name == "TurretBullet(Clone)");
        Assert.Equal("Health:5", enemy.healthtext.text);
    }

    [Fact]
    public void ModuleInfoLabelsShowTheModulesStats()
    {
        StartGame("Burst");
        Assert.Equal(("Health:0", "Speed:2", "Damage:2"), (Label("BurstModuleHealth"), Label("BurstModuleSpeed"), Label("BurstModuleDamage")));
    }

    [Fact]
    public void TheNftBoardShowsTheImageAtItsUrlOrKeepsItsTexture()
    {
        byte[] image = { 0x89, 0x50, 0x4e, 0x47, 1, 2, 3 };
        HttpListener server = new HttpListener();
        string url = "http://127.0.0.1:" + FreePort() + "/";
        server.Prefixes.Add(url);
        server.Start();
        // Answers exactly one request with the raw test bytes and then closes the response. The
        // task is not awaited; server.Stop in the finally block ends the listener.
        Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            context.Response.OutputStream.Write(image);
            context.Response.Close();
        });
        try
        {
            Scenes.NftUrl = url + "ant.png";
            StartGame("Default");
            // The downloaded bytes must reach the first MeshRenderer's texture unchanged.
            Assert.Equal(image, ((Texture2D)Find<MeshRenderer>().material.mainTexture).bytes);

            // A second FreePort call gives a port where nothing listens, so the download cannot
            // succeed and the texture must stay null.
            Scenes.NftUrl = "http://127.0.0.1:" + FreePort() + "/ant.png";
            StartGame("Default");
            Assert.Null(Find<MeshRenderer>().material.mainTexture);
        }
        finally
        {
            Scenes.NftUrl = null;
            server.Stop();
        }
    }

    /// <summary>
    /// Binding to port 0 makes the OS assign a free loopback port, which is read and then released.
    /// It is only likely to stay free until the caller binds it.
    /// </summary>
    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
