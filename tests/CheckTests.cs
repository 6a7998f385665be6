/*
 * Drives a client through the periodic checks after setting one cheat at a time, then reads the
 * verdict from captured output and game state. Cheat turns a name into a change on the local
 * player or camera, or, for "plugins", into a server answer that flags a DLL. RunChecks then
 * advances enough frames for the checks to see that change. A detection shows up as the routed
 * Reported line, the GUI button, a disabled PlayerController and a free cursor. A bypass the
 * server sends beforehand must keep the Reported line out of the output.
 */
using System.Diagnostics;
using System.IO;
using BepInEx.Configuration;
using UnityEngine;
using Xunit;
using Plugin = ZalleVan.ZalleVan;

public class CheckTests : HostTest
{
    /// <summary>
    /// Prefix of the report a detection routes to the server. Tests match it as a substring, so a
    /// detail such as a tool name can follow the trailing space.
    /// </summary>
    private static string Reported => $"[routed -> {Host.ServerId}] {Plugin.Strings.SendMessageRpc} ";

    /// <summary>
    /// Unknown names fall through the switch and change nothing. "nostaminacost" sets no flag; it
    /// calls UseStamina with zero, a method the plugin patches.
    /// </summary>
    private static void Cheat(string cheat)
    {
        Player player = Player.m_localPlayer;
        switch (cheat)
        {
            case "god": player.m_godMode = true; break;
            case "fly": player.m_debugFly = true; break;
            case "nocost": player.m_noPlacementCost = true; break;
            case "freecam": GameCamera.instance.m_freeFly = true; break;
            case "ghost": player.m_ghostMode = true; break;
            case "weight": player.m_maxCarryWeight = 6000f; break;
            case "health": player.m_maxHealth = 2000f; break;
            case "stamina": player.m_maxStamina = 2000f; break;
            case "nostaminacost": player.UseStamina(0f); break;
            // Unlike the other cases, this one is a server event: sender 1 delivers a LoadedDLLS
            // answer with the true flag and a DLL name.
            case "plugins": Host.Deliver("1 server ZalleVan_EventLoadedDLLS true|Cheat.dll"); break;
        }
    }

    /// <summary>
    /// Cheats a mod bypass setting can allow. health, stamina and nostaminacost are added only to
    /// the first theory, as InlineData.
    /// </summary>
    public static readonly TheoryData<string> Bypassable = new TheoryData<string> { "god", "fly", "nocost", "freecam", "ghost", "weight", "plugins" };

    [Theory]
    [MemberData(nameof(Bypassable))]
    [InlineData("health")]
    [InlineData("stamina")]
    [InlineData("nostaminacost")]
    public void ACheatIsReportedAndStopsThePlayer(string cheat)
    {
        Client();
        Cheat(cheat);
        RunChecks();

        Assert.Contains(Reported, Output);
        Assert.Contains("[GUI] button: ", Output);
        Assert.False(Player.m_localPlayer.GetComponent<PlayerController>().enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Only the plugins case also expects the player's ZDO to hold 1 under the key read from
        // rx.cJ.
        if (cheat == "plugins")
        {
            Assert.Equal(1, Player.m_localPlayer.m_nview.GetZDO().GetInt(rx.cJ(10862, rx.m9)));
        }
    }

    [Theory]
    [MemberData(nameof(Bypassable))]
    public void AModBypassedUserPassesWithTheMatchingSetting(string cheat)
    {
        Client();
        Host.Deliver("1 server ZalleVan_EventModBypass");
        // "plugins" has no setting and maps to null, so it must pass on the mod bypass alone.
        ConfigEntry<bool> setting = cheat switch
        {
            "god" => Plugin.ModCanBypassGodMode,
            "fly" => Plugin.ModCanBypassFlight,
            "nocost" => Plugin.ModCanBypassNoCost,
            "freecam" => Plugin.ModCanBypassFreeFlyCam,
            "ghost" => Plugin.ModCanBypassGhostMode,
            "weight" => Plugin.ModCanBypassWeightLimit,
            _ => null
        };
        if (setting != null)
        {
            setting.Value = true;
        }

        Cheat(cheat);
        RunChecks();

        Assert.DoesNotContain(Reported, Output);
    }

    [Fact]
    public void AnAdminPassesEveryCheck()
    {
        Client();
        Host.Deliver("1 server ZalleVan_EventAdminBypass");
        // Mixes cheats that have a mod setting with ones that don't; the admin bypass alone must
        // let all of them pass.
        foreach (string cheat in new[] { "god", "fly", "health", "stamina", "plugins" })
        {
            Cheat(cheat);
        }

        RunChecks();

        Assert.DoesNotContain(Reported, Output);
    }

    [Fact]
    public void ACheatToolIsKilledAndReported()
    {
        Client();
        // The tool is a copy of the system sleep binary running for 60 seconds under a name read
        // from rx.cJ. The checks must end it within the 10-second wait and report it after the
        // prefix.
        string tool = File(rx.cJ(10474, rx.m9));
        System.IO.File.Copy("/bin/sleep", tool);
        using Process process = Process.Start(tool, "60");

        RunChecks();

        Assert.True(process.WaitForExit(10000));
        Assert.Contains(Reported + rx.cJ(11892, rx.m9), Output);
    }

    [Fact]
    public void TheOverlayShowsAfterADetectionAndItsButtonQuits()
    {
        Client();
        // A frame before any cheat shows no overlay, so the GUI line checked later can only come
        // from the detection.
        Host.Frame();
        Assert.DoesNotContain("[GUI]", Output);

        Cheat("health");
        RunChecks();
        Assert.Contains($"[GUI] button: {rx.cJ(11858, rx.m9)}{rx.cJ(11338, rx.m9)}", Output);
        Assert.False(Application.QuitCalled);

        // Queues a click on the overlay button; the next frame handles it, which quits the
        // application and hides the cursor.
        GUI.QueueClick();
        Host.Frame();
        Assert.True(Application.QuitCalled);
        Assert.False(Cursor.visible);
    }
}
