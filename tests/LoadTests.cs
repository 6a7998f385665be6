/*
 * Checks plugin loading: a server start binds the config defaults and patches the game methods,
 * the Mono.Cecil attribute lookup follows base types, and the registry test returns false off
 * Windows. Base, Derived and the two attribute classes are fixtures, read back from this test
 * assembly's own file.
 */
using System.Linq;
using System.Reflection;
using HarmonyLib;
using Mono.Cecil;
using Xunit;
using ZalleVan;
using Plugin = ZalleVan.ZalleVan;

public class LoadTests : HostTest
{
    [Fact]
    public void AwakeBindsTheSettingsAndPatchesTheGame()
    {
        Server();

        Assert.True(Plugin.UseWhitelistInsteadOfBlacklist.Value);
        Assert.False(Plugin.ModCanBypassGodMode.Value);
        // Harmony.GetPatchInfo returns null for a method with no patches, so each non-null result
        // shows a patch is in place.
        MethodBase[] patched =
        {
            AccessTools.Method(typeof(Game), "Start"), AccessTools.Method(typeof(Game), "_RequestRespawn"),
            AccessTools.Method(typeof(ZoneSystem), "Start"), AccessTools.Method(typeof(Chat), "InputText"),
            AccessTools.Method(typeof(Player), "ConsumeItem"), AccessTools.Method(typeof(Player), "UseStamina"),
            AccessTools.Method(typeof(Minimap), "ExploreAll"), AccessTools.Method(typeof(WearNTear), "Damage"),
            AccessTools.Method(typeof(TreeLog), "Damage"), AccessTools.Method(typeof(TreeBase), "Damage"),
            AccessTools.Method(typeof(MineRock5), "Damage"), AccessTools.Method(typeof(Destructible), "Damage"),
            AccessTools.Method(typeof(Character), "Damage")
        };
        Assert.All(patched, method => Assert.NotNull(Harmony.GetPatchInfo(method)));
        // Game.Start is expected to carry exactly two prefixes.
        Assert.Equal(2, Harmony.GetPatchInfo(patched[0]).Prefixes.Count);
    }

    [Fact]
    public void CustomAttributesAreFoundOnATypeAndItsBases()
    {
        // Reads this test assembly's own file so Derived can be inspected as a Cecil
        // TypeDefinition.
        ModuleDefinition module = ModuleDefinition.ReadModule(typeof(LoadTests).Assembly.Location);
        TypeDefinition derived = module.GetType("Derived");

        // Derived and Base each carry one Marker, so the lookup finds 2 with inherit on and 1 with
        // it off. Other sits only on Derived.
        Assert.Equal(2, Plugin.GetCustomAttributes<MarkerAttribute>(derived, true).Count());
        Assert.Single(Plugin.GetCustomAttributes<MarkerAttribute>(derived, false));
        Assert.Single(Plugin.GetCustomAttributes<OtherAttribute>(derived, true));
    }

    [Fact]
    public void TheRegistryTestFailsOffWindows()
    {
        Assert.False(RegTest.Testreg());
    }
}

[Marker]
public class Base
{
}

[Marker]
[Other]
public class Derived : Base
{
}

[System.AttributeUsage(System.AttributeTargets.Class)]
public class MarkerAttribute : System.Attribute
{
}

[System.AttributeUsage(System.AttributeTargets.Class)]
public class OtherAttribute : System.Attribute
{
}
