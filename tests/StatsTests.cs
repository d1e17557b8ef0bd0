/*
 * Runs the assembly's tests one at a time because they share static Host, Time and Scenes state.
 * EmptyScene registers scene 99 with a builder that creates nothing, and then loads it. The tests
 * check that module and extension stats add to the totals and come off again, that Data hands out
 * copies, and how cooldowns count down.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StatsTests
{
    /// <summary>
    /// timeScale is reset because an earlier test may have left it at 0.
    /// </summary>
    internal static void EmptyScene()
    {
        Time.timeScale = 1;
        Host.Register(99, () => { });
        Host.Load(99);
    }

    [Fact]
    public void ModulesAndExtensionsAddToTheTotalsAndComeOffAgain()
    {
        EmptyScene();
        GameObject holder = new GameObject("ant");
        AntEntity ant = holder.AddComponent<AntEntity>();
        BaseEntity baseEntity = holder.AddComponent<BaseEntity>();
        Host.Step();
        ant.AddModule("111");
        ant.AddModule("222");
        baseEntity.AddExtension("test_module");

        AntStats total = ant.GetTotalStats();
        Assert.Equal((7.0, 22.0, 12.0), (total.Health.Value, total.Damage.Value, total.Speed.Value));
        Assert.Equal((1.0, 1.0), (baseEntity.GetTotalStats().Health.Value, baseEntity.GetTotalStats().Damage.Value));
        ant.RemoveModule("111");
        baseEntity.RemoveExtension("test_module");
        Assert.Equal(4, ant.GetTotalStats().Health.Value);
        Assert.Equal(0, baseEntity.GetTotalStats().Health.Value);
        // A Stat built with true multiplies, so 2 applied with 3 gives 6. Without the flag it
        // adds, so 2 + 3 = 5.
        Assert.Equal(6, new Stat(2, true).ApplyStat(new Stat(3)).Value);
        Assert.Equal(5, new Stat(2).ApplyStat(new Stat(3)).Value);

        // GetModule and GetExtension must hand out copies: changing the returned objects must
        // leave the stored health and conflict list as they were.
        Module copy = Data.GetModule("111");
        copy.Stats.ReduceHealth(3);
        copy.ConflictIDs.Add("222");
        Assert.Equal(3, Data.GetModule("111").Stats.Health.Value);
        Assert.Empty(Data.GetModule("111").ConflictIDs);
        Extension extension = Data.GetExtension("test_module");
        extension.Stats.ReduceHealth(1);
        Assert.Equal(1, Data.GetExtension("test_module").Stats.Health.Value);
    }

    [Fact]
    public void ModuleAndExtensionWaitOutTheirCooldowns()
    {
        EmptyScene();
        GameObject holder = new GameObject("holder");
        ModuleController module = holder.AddComponent<ModuleController>();
        ExtensionController extension = holder.AddComponent<ExtensionController>();
        module.maxCooldown = 0.1;
        extension.maxCooldown = 0.1;
        Host.Step();

        // After the first use, three steps must bring the cooldown from 0.1 to 0.04, about 0.02
        // per step. A second use while still cooling must not reset it. After three more steps it
        // must be at or below 0, and a use then restarts it at 0.1.
        module.Use();
        extension.Action();
        for (int i = 0; i < 3; i++)
            Host.Step();
        module.Use();
        extension.Action();
        Assert.Equal(0.04, module.Cooldown, 3);
        Assert.Equal(0.04, extension.Cooldown, 3);

        for (int i = 0; i < 3; i++)
            Host.Step();
        Assert.True(module.Cooldown <= 0 && extension.Cooldown <= 0);
        module.Use();
        extension.Action();
        Assert.Equal(0.1, module.Cooldown, 3);
        Assert.Equal(0.1, extension.Cooldown, 3);
    }
}
