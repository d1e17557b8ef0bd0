/*
 * Holds the helpers the other scene tests share, and plays scenes 0 and 1 through Program.Run
 * commands such as click, wait, press, hold, mouse, pick and show. StartScene resets global state
 * and loads a scene. StartGame then clicks a weapon style to leave the paused menu. Assertions
 * read TMP_Text labels, counts of live objects by name or tag, and the text that show prints. They
 * therefore depend on the object names in the built scenes.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of scene 0 and of scene 1's player, shops and pick-ups, played through the scenes
/// that play/ builds with the commands that a player types.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Runs the commands in order and joins their outputs, so one call can act and also return
    /// show's text.
    /// </summary>
    internal static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    /// <summary>
    /// Resets globals before loading. timeScale may be 0 from a paused menu or a lost game, and
    /// QuitRequested may be set by Exit. A fixed seed of 1 makes spawns and waves repeat from run
    /// to run.
    /// </summary>
    internal static void StartScene(int index)
    {
        Time.timeScale = 1;
        Host.QuitRequested = false;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Host.Load(index);
    }

    /// <summary>
    /// Two frames let scene 1 open the weapon menu, the click picks the style, and one more frame
    /// lets play resume before the Player-tagged object is returned.
    /// </summary>
    internal static GameObject StartGame(string style)
    {
        StartScene(1);
        Do("wait 2", "click " + style, "wait 1");
        return GameObject.FindGameObjectWithTag("Player");
    }

    internal static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Single throws unless exactly one live object has the name, so a duplicate label fails the
    /// test instead of being read by mistake.
    /// </summary>
    internal static string Label(string name)
    {
        return Host.Live().Single(g => g.name == name).GetComponent<TMP_Text>().text;
    }

    internal static int Count(string name)
    {
        return Host.Live().Count(g => g.name == name);
    }

    /// <summary>
    /// Three Next clicks must wrap round the character list to Red ant, and Previous must step back
    /// to Fire ant.
    /// </summary>
    [Fact]
    public void BrowsingCharactersWrapsAndShowsOnlyTheSelectedOne()
    {
        StartScene(0);
        Do("click Next", "click Next", "click Next");
        Assert.Contains("character shown: Red ant\n", Do("show"));
        Do("click Previous");
        Assert.Contains("character shown: Fire ant\n", Do("show"));
    }

    /// <summary>
    /// Picking the second character and starting must load build index 1 and spawn exactly one
    /// Black ant clone named in the label.
    /// </summary>
    [Fact]
    public void StartSavesTheChoiceAndScene1SpawnsAndLabelsIt()
    {
        StartScene(0);
        Do("click Next", "click Start", "wait 2");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Black ant", Label("CharacterName"));
        Assert.Equal(1, Count("Black ant(Clone)"));
    }

    /// <summary>
    /// Scene 1 must stay at timeScale 0 until a style is clicked. With Burst, one press of Mouse0
    /// must give two bullets within 5 frames and a third 5 frames later, so a burst spreads its
    /// shots over frames.
    /// </summary>
    [Fact]
    public void TheWeaponMenuPausesUntilAStyleIsPicked()
    {
        StartScene(1);
        Do("wait 2");
        Assert.Equal(0, Time.timeScale);
        Do("click Burst", "wait 1");
        Assert.True(Find<Shootin>().burst);
        Assert.Contains("panels: BurstShop\n", Do("show"));
        Assert.Equal(1, Time.timeScale);
        Do("mouse 400 500", "press Mouse0", "wait 5");
        Assert.Equal(2, Count("PlayerBullet(Clone)"));
        Do("wait 5");
        Assert.Equal(3, Count("PlayerBullet(Clone)"));
    }

    [Fact]
    public void KeysMoveAndTurnThePlayerAndTheShootPointLooksAtThePointer()
    {
        GameObject player = StartGame("Default");
        Do("hold D", "wait 20", "release D", "mouse 400 500", "wait 1");
        Assert.True(player.transform.position.x > 1);
        Assert.True(player.transform.forward.x > 0.99f);
        Assert.True(player.GetComponent<Shootin>().shootpoint.forward.z > 0.9f);
    }

    /// <summary>
    /// With Shotgun, the second press comes one frame after the first and the count must stay at 3.
    /// After the upgrade flag and 150 frames the count must reach 7. An upgraded BigBullet must
    /// scale to 4.5 and set Damage to 8. With Laser, the beam must be on after the second press,
    /// off within 100 more frames, and on again after a new press and 200 frames.
    /// </summary>
    [Fact]
    public void ShotsFollowTheStyleItsCooldownAndBoughtUpgrades()
    {
        StartGame("Shotgun");
        Do("press Mouse0", "wait 1", "press Mouse0", "wait 1");
        Assert.Equal(3, Count("PlayerBullet(Clone)"));
        Assert.Equal(4, Find<Shootin>().Damage);
        Find<Shootin>().updatedshotgun = true;
        Do("wait 150", "press Mouse0", "wait 1");
        Assert.Equal(7, Count("PlayerBullet(Clone)"));

        StartGame("BigBullet");
        Find<Shootin>().updatedbig = true;
        Do("press Mouse0", "wait 1");
        Assert.Equal(4.5f, Host.Live().Single(g => g.name == "PlayerBullet(Clone)").transform.localScale.x, 3);
        Assert.Equal(8, Find<Shootin>().Damage);

        StartGame("Laser");
        Do("press Mouse0", "wait 150", "press Mouse0", "wait 1");
        Assert.Contains("laser on", Do("show"));
        Do("wait 100");
        Assert.DoesNotContain("laser on", Do("show"));
        Do("press Mouse0", "wait 200");
        Assert.Contains("laser on", Do("show"));
    }

    /// <summary>
    /// The first resource must appear within 100 frames, and standing on it must add 0.5. With 3
    /// wood the BurstModule purchase must leave no live Module object, Shootin damage at 4 and the
    /// ant's total damage at 22.
    /// </summary>
    [Fact]
    public void PickUpsAddResourcesAndModules()
    {
        GameObject player = StartGame("Burst");
        Do("wait 100");
        GameObject resource = Host.Live().Single(g => g.tag == "Resource");
        player.transform.position = resource.transform.position;
        Do("wait 2");
        Assert.True(resource == null);
        Assert.Equal(0.5f, player.GetComponent<PlayerController>().ResourceAmount);

        player.transform.position = Vector3.zero;
        Find<ResourcesShop>().wood = 3;
        Do("wait 1", "click BurstModule", "wait 2");
        GameObject module = Host.Live().SingleOrDefault(g => g.tag == "Module");
        Assert.Null(module);
        Assert.Equal(4, player.GetComponent<Shootin>().Damage);
        Assert.Equal(22, player.GetComponent<AntEntity>().GetTotalStats().Damage.Value);
    }

    /// <summary>
    /// One resource must exist after 110 frames and two after 210, each within 7.1 units of the
    /// spawner.
    /// </summary>
    [Fact]
    public void TheResourceSpawnerDropsOneEveryTwoSecondsNearIt()
    {
        StartGame("Default");
        Do("wait 110");
        Assert.Equal(1, Count("Resource(Clone)"));
        Do("wait 100");
        Vector3 spawner = Host.Live().Single(g => g.name == "ResourceSpawner").transform.position;
        Assert.All(Host.Live().Where(g => g.tag == "Resource"), r => Assert.True((r.transform.position - spawner).magnitude < 7.1f));
        Assert.Equal(2, Count("Resource(Clone)"));
    }

    /// <summary>
    /// Starting from 8.5 to trade, the eight purchases must end with 9 wood, 2 stone, 1 diamond and
    /// 0.5 left to trade.
    /// </summary>
    [Fact]
    public void TheResourcesShopTradesOnlyWhatThePlayerHas()
    {
        GameObject player = StartGame("Default");
        player.GetComponent<PlayerController>().ResourceAmount = 8.5f;
        Do("press F", "click BuyDiamonds", "click BuyStone", "click BuyWood", "click BuyDiamonds", "click BuyWood", "click BuyStone", "click BuyWood", "click BuyWood", "wait 1");
        Assert.Equal(("9", "2", "1", "0.5"), (Label("Wood"), Label("Stone"), Label("Diamonds"), Label("ResourcesToTrade")));
    }

    /// <summary>
    /// Without any wood, stone or diamonds the ability click must not upgrade, and the price label
    /// must read Stone:2. With 6, 2 and 1, the ability and the module together must use up exactly
    /// that, leaving all three at 0.
    /// </summary>
    [Fact]
    public void UpgradeShopsSellAbilitiesAndModulesForWoodStoneAndDiamonds()
    {
        GameObject player = StartGame("Default");
        player.transform.position = new Vector3(20, 0, 0);
        Do("press F", "wait 1", "click DefaultAbility");
        Assert.False(player.GetComponent<Shootin>().updateddefaut);
        Assert.Equal("Stone:2", Label("DefaultAbilityStone"));

        ResourcesShop shop = Find<ResourcesShop>();
        (shop.wood, shop.stone, shop.diamonds) = (6, 2, 1);
        Do("wait 1", "click DefaultAbility", "click DefaultModule", "wait 1");
        Assert.True(player.GetComponent<Shootin>().updateddefaut);
        Assert.Equal((0f, 0f, 0f), (shop.wood, shop.stone, shop.diamonds));
        Assert.Equal(3, player.GetComponent<Shootin>().Damage);
        Assert.Equal(21, player.GetComponent<AntEntity>().GetTotalStats().Damage.Value);
    }

    /// <summary>
    /// Holding F on the ShopZone must open ResourcesShop, and walking away with W for 40 frames
    /// must close it. A later press of F must open it again, and Escape must close it.
    /// </summary>
    [Fact]
    public void TheShopZoneOpensOnFAndClosesOnLeaving()
    {
        GameObject player = StartGame("Default");
        player.transform.position = Host.Live().Single(g => g.name == "ShopZone").transform.position;
        Do("hold F", "wait 2", "release F");
        Assert.Contains("ResourcesShop", Do("show"));
        Do("hold W", "wait 40", "release W");
        Assert.DoesNotContain("ResourcesShop", Do("show"));
        Do("press F");
        Assert.Contains("ResourcesShop", Do("show"));
        Do("press Escape");
        Assert.DoesNotContain("ResourcesShop", Do("show"));
    }

    /// <summary>
    /// After moving and 50 settling frames, the camera must sit within 0.2 of the offset (0, 15,
    /// -12) from the player.
    /// </summary>
    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        GameObject player = StartGame("Default");
        Do("hold D", "wait 100", "release D", "wait 50");
        Vector3 offset = Camera.main.transform.position - player.transform.position;
        Assert.True((offset - new Vector3(0, 15, -12)).magnitude < 0.2f);
    }

    /// <summary>
    /// Restart must destroy the old player and bring back the weapon menu. Exit must set
    /// Host.QuitRequested.
    /// </summary>
    [Fact]
    public void RestartReloadsTheSceneAndExitQuits()
    {
        GameObject player = StartGame("Default");
        Do("click Restart", "wait 1");
        Assert.True(player == null);
        Assert.Contains("panels: WeaponMenu\n", Do("show"));
        Do("click Exit");
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// Without a choice the label must show the error. After picking 2 on the placeholder dropdown
    /// and 1 on Dropdown, it must print Dropdown's value first.
    /// </summary>
    [Fact]
    public void TheDropdownSampleShowsBothValuesOrTheError()
    {
        StartScene(0);
        Do("click ShowSelection");
        Assert.Equal("Error: Please make a selection", Label("Selection"));
        Do("pick PlaceholderDropdown 2", "pick Dropdown 1", "click ShowSelection");
        Assert.Equal("Selected values:\n1 - 2", Label("Selection"));
    }
}
