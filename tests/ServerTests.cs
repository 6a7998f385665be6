/*
 * Tests the server side: the list files written and read at start, answers to bypass requests, the
 * plugin-list check, and cheat reports sent to webhooks. Server() writes the list files into the
 * temp root. Host.Message("Start") runs start again, so changed files or settings are read back.
 * Answers appear in captured output as routed lines to the sender id, or as rpc lines to the peer
 * name.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using Plugin = ZalleVan.ZalleVan;

public class ServerTests : HostTest
{
    [Fact]
    public void StartWritesTheMissingListsAndReadsThemBack()
    {
        // A whitelist that already exists is kept as is, while the mod bypass and grey list files
        // are created. ListDLL is filled from the grey list. The banned list is not written while
        // whitelist mode is on.
        System.IO.File.WriteAllText(File(Plugin.WhitelistFileName), "Kept.dll");
        Server();

        Assert.Equal(new[] { "Kept.dll" }, System.IO.File.ReadAllLines(File(Plugin.WhitelistFileName)));
        Assert.True(System.IO.File.Exists(File(Plugin.ModbypassFileName)));
        Assert.Equal(System.IO.File.ReadAllLines(File(Plugin.GreyListFileName)), Plugin.ListDLL);
        Assert.Empty(Plugin.WebhookLink);
        Assert.False(System.IO.File.Exists(File(Plugin.BannedFileName)));

        // Switching to blacklist mode and restarting writes the banned file, which contains
        // HaxKit, and reads it into ListDLL.
        Plugin.UseWhitelistInsteadOfBlacklist.Value = false;
        Host.Message("Start");
        Assert.Contains("HaxKit", Plugin.ListDLL);
        Assert.Contains("HaxKit", System.IO.File.ReadAllLines(File(Plugin.BannedFileName)));
    }

    [Fact]
    public void ABypassRequestIsAnsweredByWhoAsks()
    {
        Server();
        ZNet.instance.m_adminList.Add("admin");
        // Admins get an admin bypass, names in the mod bypass file get a mod bypass, and anyone
        // else gets no answer.
        System.IO.File.AppendAllText(File(Plugin.ModbypassFileName), "\nmodder");

        Host.Deliver("3 admin ZalleVan_RequestAntiCheatBypass");
        Host.Deliver("4 modder ZalleVan_RequestAntiCheatBypass");
        Host.Deliver("5 stranger ZalleVan_RequestAntiCheatBypass");
        // Calls made straight through HandleRoutedRPC from sender 6, which has no peer, get
        // bad-request replies, as the last two assertions show.
        ZRoutedRpc.instance.HandleRoutedRPC(6, "ZalleVan_RequestAntiCheatBypass", new ZPackage());
        ZRoutedRpc.instance.HandleRoutedRPC(6, "ZalleVan_RequestSyncAntiCheat", new ZPackage());

        Assert.Contains("[routed -> 3] ZalleVan_EventAdminBypass", Output);
        Assert.Contains("[routed -> 4] ZalleVan_EventModBypass", Output);
        Assert.DoesNotContain("[routed -> 5]", Output);
        Assert.Contains("[routed -> 6] ZalleVan_RequestBadRequestMsgAntiCheat Bad request", Output);
        Assert.Contains("[routed -> 6] ZalleVan_RequestBadRequestMsgAntiCheat Sender peer is null", Output);
    }

    [Fact]
    public void ThePluginListIsCheckedAgainstTheServersLists()
    {
        Server();
        System.IO.File.AppendAllText(File(Plugin.GreyListFileName), "\nGrey.dll");
        // Plugin lists travel as names joined by "=". Comment lines starting with # are dropped
        // from the whitelist first, and blank lines appended to the file must not count as
        // required names.
        string whitelist = string.Join("=", System.IO.File.ReadAllLines(File(Plugin.WhitelistFileName)).Where(line => !line.StartsWith("#")));
        System.IO.File.AppendAllText(File(Plugin.WhitelistFileName), "\n\n");

        // The full whitelist plus a grey-listed name passes with no reply. An unknown extra name
        // is sent back flagged true, and no mismatch event is sent.
        Host.Deliver($"3 full ZalleVan_RequestLoadedDLLs {whitelist}=Grey.dll");
        Assert.DoesNotContain("[routed -> 3]", Output);
        Host.Deliver($"4 extra ZalleVan_RequestLoadedDLLs {whitelist}=Cheat.dll");
        Assert.Contains("[routed -> 4] ZalleVan_EventLoadedDLLS true|Cheat.dll", Output);
        Assert.DoesNotContain("[routed -> 4] ZalleVan_EventDifferentLoadedDLLS", Output);
        // Dropping Jotunn from the list gives a mismatch event naming it, and a sync event to that
        // peer.
        Host.Deliver("5 missing ZalleVan_RequestLoadedDLLs " + whitelist.Replace("=Jotunn=", "="));
        Assert.Contains("[routed -> 5] ZalleVan_EventDifferentLoadedDLLS true|Jotunn", Output);
        Assert.Contains("[rpc -> missing] ZalleVan_EventSyncAntiCheat 456789123", Output);
        ZNet.instance.m_adminList.Add("admin");
        // An admin who sends only Jotunn gets no mismatch event.
        Host.Deliver("6 admin ZalleVan_RequestLoadedDLLs Jotunn");
        Assert.DoesNotContain("[routed -> 6] ZalleVan_EventDifferentLoadedDLLS", Output);

        // With the grey list gone and blacklist mode on, only banned names are flagged: HaxKit
        // alone comes back, ended by the newline, and a list of only Fine.dll gets no reply.
        System.IO.File.Delete(File(Plugin.GreyListFileName));
        Plugin.UseWhitelistInsteadOfBlacklist.Value = false;
        Host.Message("Start");
        Host.Deliver("7 banned ZalleVan_RequestLoadedDLLs Fine.dll=HaxKit");
        Assert.Contains("[routed -> 7] ZalleVan_EventLoadedDLLS true|HaxKit\n", Output);
        Host.Deliver("8 clean ZalleVan_RequestLoadedDLLs Fine.dll");
        Assert.DoesNotContain("[routed -> 8]", Output);
    }

    [Fact]
    public void AReportPostsToEachWebhookAndDisconnectsThePlayer()
    {
        Server();
        // Report arguments are info|reason. With no webhook configured, the server logs the notice
        // and the report line but does not disconnect the player.
        Host.Deliver($"3 cheater {Plugin.Strings.SendMessageRpc} near the portal|flying");
        Assert.Contains(Plugin.Strings.NoWebhookConfigured, Output);
        Assert.Contains("Player: cheater, host: cheater, reason: flying, info: near the portal", Output);
        Assert.DoesNotContain("disconnected", Output);

        // Binding port 0 lets the system pick a free port. The probe then releases it so the
        // HttpListener can use it as its prefix.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string link = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/hook/";
        probe.Stop();
        using HttpListener webhook = new HttpListener();
        webhook.Prefixes.Add(link);
        webhook.Start();
        // Blank lines before the link in Webhooks.txt are skipped; the restart makes the server
        // read the file again.
        System.IO.File.AppendAllText(File("Webhooks.txt"), "\n\n" + link);
        Host.Message("Start");

        Host.Deliver($"3 cheater {Plugin.Strings.SendMessageRpc} near the portal|flying \"low\"");
        Assert.Contains("[rpc -> cheater] Error 987654321", Output);
        Assert.Contains("[net] disconnected cheater", Output);
        // The embed description joins the player, reason, host and server name, with the info
        // appended straight after the server name; quotes survive the JSON round trip.
        Assert.Equal("Player: cheater\nReason: flying \"low\"\ncheater\nServer: Example servernear the portal", Received(webhook));

        // A chat report has the same shape but says "Chat on server"; tabs and quotes pass through
        // unchanged.
        Host.Deliver($"4 talker {Plugin.Strings.SendChatMessageRpc} in chat|say \"hi\"\t!");
        Assert.Equal("Player: talker\nReason: say \"hi\"\t!\ntalker\nChat on server: Example serverin chat", Received(webhook));
    }

    /// <summary>
    /// Waits up to 20 seconds for one POST and closes the response so the sender can finish. It
    /// returns the first embed's description from the JSON body.
    /// </summary>
    private static string Received(HttpListener webhook)
    {
        Task<HttpListenerContext> request = webhook.GetContextAsync();
        Assert.True(request.Wait(TimeSpan.FromSeconds(20)));
        using StreamReader body = new StreamReader(request.Result.Request.InputStream);
        string text = body.ReadToEnd();
        Assert.Equal("POST", request.Result.Request.HttpMethod);
        request.Result.Response.Close();
        return JsonDocument.Parse(text).RootElement.GetProperty("embeds")[0].GetProperty("description").GetString();
    }
}
