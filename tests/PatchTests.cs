/*
 * Calls patched game methods directly on a started client and checks what the plugin's patches
 * decide. Map exploring, damage, chat input and item consumption go through patches that read
 * shared static flags: AdminbypassedUser, ModbypassedUser, and the ModCan and ModCanBypass
 * settings. Tests flip these flags between calls to switch paths. A blocked act leaves its target
 * unchanged and sets ConnectionError to the BadUser text.
 */
using UnityEngine;
using Xunit;
using Plugin = ZalleVan.ZalleVan;

public class PatchTests : HostTest
{
    /// <summary>
    /// Text the plugin puts in ConnectionError when it marks a user.
    /// </summary>
    private const string BadUser = "KNOWN BAD USERS CAN'T JOIN!";

    [Fact]
    public void ExploringTheMapNeedsAnAdminOrAnAllowedModBypass()
    {
        Client();
        Minimap map = new GameObject().AddComponent<Minimap>();

        // With no bypass at all, exploring is blocked and ForceMapControl is set.
        map.ExploreAll();
        Assert.False(map.m_exploredAll);
        Assert.True(Plugin.ForceMapControl);

        // A mod bypass alone is not enough; ModCanExploreMap must also be on before exploring goes
        // through.
        Plugin.ModbypassedUser = true;
        map.ExploreAll();
        Assert.False(map.m_exploredAll);
        Plugin.ModCanExploreMap.Value = true;
        map.ExploreAll();
        Assert.True(map.m_exploredAll);
    }

    [Fact]
    public void DamageOverTheLimitIsBlockedOnEachPatchedType()
    {
        Client();
        // huge is far over the limit in both plain and chop damage; small is well within it.
        HitData huge = new HitData { m_damage = new HitData.DamageTypes { m_damage = 60000f, m_chop = 60000f } };
        HitData small = new HitData { m_damage = new HitData.DamageTypes { m_damage = 10f, m_chop = 10f } };
        GameObject things = new GameObject();
        WearNTear wall = things.AddComponent<WearNTear>();
        TreeLog log = things.AddComponent<TreeLog>();
        TreeBase tree = things.AddComponent<TreeBase>();
        MineRock5 rock = things.AddComponent<MineRock5>();
        Destructible destructible = things.AddComponent<Destructible>();
        Character troll = things.AddComponent<Character>();
        troll.m_nview = things.AddComponent<ZNetView>();
        troll.m_nview.m_owner = false;

        wall.Damage(huge);
        log.Damage(huge);
        tree.Damage(huge);
        rock.Damage(huge);
        destructible.Damage(huge);
        troll.Damage(huge);
        // All six targets keep their starting 100 health, so each patched Damage blocked the huge
        // hit.
        Assert.Equal(new[] { 100f, 100f, 100f, 100f, 100f, 100f }, new[] { wall.m_health, log.m_health, tree.m_health, rock.m_health, destructible.m_health, troll.m_health });
        Assert.Equal(BadUser, Plugin.ConnectionError);
        Assert.Contains("[Error] ", Output);
        Assert.Contains("[ACHAR-DAMAGE]!", Output);

        // Hits within the limit go through as normal: the wall and the tree lose health.
        wall.Damage(small);
        tree.Damage(small);
        Assert.Equal(90f, wall.m_health);
        Assert.Equal(80f, tree.m_health);

        // Huge damage still goes through to the local player, and to the rock once
        // AdminbypassedUser is set; both end below zero health.
        Player.m_localPlayer.Damage(huge);
        Assert.True(Player.m_localPlayer.m_health < 0f);
        Plugin.AdminbypassedUser = true;
        rock.Damage(huge);
        Assert.True(rock.m_health < 0f);
    }

    [Fact]
    public void AChatCommandMarksTheUser()
    {
        Client();
        Chat.m_instance.m_input.text = "hello";
        // Ordinary chat text does not mark the user.
        Chat.m_instance.InputText();
        Assert.Equal("", Plugin.ConnectionError);

        Chat.m_instance.m_input.text = "/devcommands";
        // A command passes for a mod-bypassed user when ModCanBypassConsole allows it.
        Plugin.ModbypassedUser = true;
        Plugin.ModCanBypassConsole.Value = true;
        Chat.m_instance.InputText();
        Assert.Equal("", Plugin.ConnectionError);

        Plugin.ModbypassedUser = false;
        Chat.m_instance.InputText();
        Assert.Equal(BadUser, Plugin.ConnectionError);
        Assert.Contains("is trying to use a command in the chatBox: /devcommands", Output);
        // ConnectionError is reset so the next check shows that a command is still caught when
        // there is no local player.
        Plugin.ConnectionError = "";
        Player.m_localPlayer = null;
        Chat.m_instance.InputText();
        Assert.Equal(BadUser, Plugin.ConnectionError);
    }

    [Fact]
    public void TheOwnerLogsEachConsumedItem()
    {
        Client();
        Inventory inventory = new Inventory();
        // The crafter name contains a newline, which the log drops: it appears as "Brunhild".
        ItemDrop.ItemData mead = new ItemDrop.ItemData { m_shared = new ItemDrop.ItemData.SharedData { m_name = "Mead" }, m_crafterID = 7, m_crafterName = "Bru\nnhild" };
        ItemDrop.ItemData berries = new ItemDrop.ItemData { m_shared = new ItemDrop.ItemData.SharedData { m_name = "Berries" } };

        Player.m_localPlayer.ConsumeItem(inventory, mead);
        Player.m_localPlayer.ConsumeItem(inventory, berries);
        // Once the player no longer owns its view, consuming logs nothing, so "consumed Mead"
        // appears only once.
        Player.m_localPlayer.m_nview.m_owner = false;
        Player.m_localPlayer.ConsumeItem(inventory, mead);

        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "consumed Mead"));
        Assert.Contains("[Player] consumed Mead by Brunhild", Output);
        // An item with no crafter logs just its name, ended by a newline.
        Assert.Contains("[Player] consumed Berries\n", Output);
    }
}
