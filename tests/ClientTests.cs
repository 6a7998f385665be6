/*
 * Tests the client side of the plugin's RPC exchange: the plugins it gathers at start and how it
 * reacts to server events. Host writes each routed call as a "[routed -> id] call" line in the
 * captured output. Deliver feeds a line of sender id, name and call back in. The round-trip test
 * uses both to pass the client's requests to a freshly started server, then pass the server's
 * answers to a new client. Events from a sender other than id 1 change no flags.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BepInEx;
using Xunit;
using Plugin = ZalleVan.ZalleVan;

public class ClientTests : HostTest
{
    [Fact]
    public void StartGathersTheLoadedPlugins()
    {
        Client();

        // The plugin finds only itself. Start writes its name to ModDetails.txt and its DLL name
        // to ModInfos.txt, one per line, in the plugin folder.
        Assert.Equal(new[] { "ZalleVan", "ZalleVan.dll" }, Plugin.ClientFoundDLLs);
        Assert.Equal(new[] { "ZalleVan" }, System.IO.File.ReadAllLines(Path.Combine(Paths.PluginPath, "ModDetails.txt")));
        Assert.Equal(new[] { "ZalleVan.dll" }, System.IO.File.ReadAllLines(Path.Combine(Paths.PluginPath, "ModInfos.txt")));
    }

    [Fact]
    public void ASpawnedClientAndTheServerMeetUnderOneName()
    {
        Client();
        string[] sent = Calls(Host.ServerId);
        Assert.Equal(3, sent.Length);

        Server();
        // Listing "steam" as an admin makes the server answer with an admin bypass, which the
        // client later turns into AdminbypassedUser.
        ZNet.instance.m_adminList.Add("steam");
        foreach (string call in sent)
        {
            Host.Deliver($"{Host.ClientId} steam {call}");
        }

        Assert.Contains("Received anti cheat sync request", Output);
        Assert.Contains("Received anti cheat bypass request", Output);
        Assert.Contains("Checking loaded mods from - steam, DLLs: ZalleVan.dll", Output);
        string[] answers = Calls(Host.ClientId);
        Assert.Equal(3, answers.Length);

        Client();
        foreach (string call in answers)
        {
            Host.Deliver($"{Host.ServerId} server {call}");
        }

        Assert.DoesNotContain("no handler", Output);
        Assert.Contains("[ Test Connection Accepted ]", Output);
        Assert.True(Plugin.AdminbypassedUser);
        Assert.True(Plugin.dllSecurity);
    }

    /// <summary>
    /// Takes the call text from each routed line addressed to target, in output order. Multiline
    /// lets ^ and $ match at every line, and TrimEnd drops trailing whitespace.
    /// </summary>
    private string[] Calls(long target) => Regex.Matches(Output, $@"^\[routed -> {target}\] (.*)$", RegexOptions.Multiline).Select(match => match.Groups[1].Value.TrimEnd()).ToArray();

    [Fact]
    public void TheClientTakesTheServersAnswers()
    {
        Client();
        // Sender 9 is not the server, so all three events are ignored and every flag stays false.
        Host.Deliver("9 other ZalleVan_EventAdminBypass");
        Host.Deliver("9 other ZalleVan_EventModBypass");
        Host.Deliver("9 other ZalleVan_EventLoadedDLLS true|Cheat.dll");
        Assert.False(Plugin.AdminbypassedUser || Plugin.ModbypassedUser || Plugin.dllSecurity);

        // The flag before | decides: false leaves dllSecurity unset, while true sets it and stores
        // the name after | in DLLUsed.
        Host.Deliver("1 server ZalleVan_EventLoadedDLLS false|Fine.dll");
        Assert.False(Plugin.dllSecurity);
        Host.Deliver("1 server ZalleVan_EventLoadedDLLS true|Cheat.dll");
        Assert.True(Plugin.dllSecurity);
        Assert.Equal("Cheat.dll", Plugin.DLLUsed);

        // A mismatch sets ConnectionError and also sends the plugin names back to the server as a
        // bad-request message.
        Host.Deliver("1 server ZalleVan_EventDifferentLoadedDLLS true|Jotunn");
        Assert.Contains("do not match the server.", Plugin.ConnectionError);
        Assert.Contains("[routed -> 1] ZalleVan_RequestBadRequestMsgAntiCheat Plugins that do not match the server: Jotunn", Output);

        Host.Deliver("1 server ZalleVan_EventModBypass");
        Assert.True(Plugin.ModbypassedUser);
        Assert.Contains("[chat] [AntiCheat] Mod bypass accepted.", Output);
        // With a mod bypass active, the same mismatch is still recorded, but ConnectionError now
        // notes the bypass.
        Host.Deliver("1 server ZalleVan_EventDifferentLoadedDLLS true|Jotunn");
        Assert.Contains("(mod bypass active)", Plugin.ConnectionError);

        Host.Deliver("1 server ZalleVan_EventAdminBypass");
        Assert.True(Plugin.AdminbypassedUser);
        Assert.Contains("[chat] [AntiCheat] Admin bypass accepted.", Output);

        Host.Deliver("1 server ZalleVan_EventBadRequestMsgAntiCheat Bad request");
        Assert.Contains("[chat] [AntiCheat] [ Bad request ]", Output);
    }
}
