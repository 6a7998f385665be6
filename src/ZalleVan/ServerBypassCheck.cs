/*
 * Server-side handlers for an anti-cheat exchange in which clients ask over routed RPCs for a
 * sync, a bypass, or a check of their loaded mod files, and each handler answers the sender with a
 * routed event. The mod check splits the client's '='-joined file list and tests it against a
 * whitelist plus greylist, or against a banned list. In whitelist mode it also reports whitelisted
 * names the client did not send. The list files are read from the BepInEx root on every request,
 * so edits take effect without a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;

namespace ZalleVan;

[HarmonyPatch]
public class ServerBypassCheck
{
    /// <summary>
    /// Checks the sender's host name against the server admin list and the bypass file separately,
    /// so a host in both gets both events; each event echoes the caller's package unchanged.
    /// </summary>
    public static void RPC_RequestAntiCheatBypass(long sender, ZPackage pkg)
    {
        // An unknown sender id gets an error reply instead of the bypass checks.
        ZNetPeer peer = ZNet.instance.GetPeer(sender);
        if (peer == null)
        {
            var response = new ZPackage();
            response.Write("Bad request");
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_RequestBadRequestMsgAntiCheat", response);
            return;
        }

        ZalleVan.AcLogger.LogInfo("Received anti cheat bypass request");
        string hostName = peer.m_rpc.m_socket.GetHostName();
        List<string> bypassFile = File
            .ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.ModbypassFileName).ToList();
        if (ZNet.instance.m_adminList.Contains(hostName))
        {
            ZalleVan.AcLogger.LogWarning("Admins DID send ZalleVan status: " + hostName);
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventAdminBypass", pkg);
        }

        if (bypassFile.Contains(hostName))
        {
            ZalleVan.AcLogger.LogWarning("Found bypass file and enable bypass mod: " + hostName);
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventModBypass", pkg);
        }
    }

    /// <summary>
    /// Replies with an empty sync event to any sender that resolves to a known peer.
    /// </summary>
    public static void RPC_RequestSyncAntiCheat(long sender, ZPackage pkg)
    {
        ZalleVan.AcLogger.LogInfo("Received anti cheat sync request");
        ZNetPeer peer = ZNet.instance.GetPeer(sender);
        if (peer == null)
        {
            var response = new ZPackage();
            response.Write("Sender peer is null");
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_RequestBadRequestMsgAntiCheat", response);
            return;
        }

        ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventSyncAntiCheat", new ZPackage());
    }

    public static void RPC_RequestLoadedDLLS(long sender, ZPackage pkg)
    {
        ZalleVan.AcLogger.LogWarning("Received list of loaded mods from client");
        List<string> receivedDLLs = new List<string>();
        List<string> adminLogsDLLs = new List<string>();

        ZNetPeer peer = ZNet.instance.GetPeer(sender);
        if (peer == null)
        {
            return;
        }

        string hostName = peer.m_rpc.GetSocket().GetHostName();
        int size = 40;
        ZPackage zpTransfer = new ZPackage();
        ZPackage response = new ZPackage();
        // The payload is one '='-joined string, e.g. "a.dll=b.dll=cfg.txt" gives dllNames [a.dll,
        // b.dll] and otherFileNames [cfg.txt].
        string[] allReceivedDLLs = pkg.ReadString().Trim().Split('=');
        List<string> allReceivedList = allReceivedDLLs.ToList();
        List<string> dllNames = allReceivedDLLs
            .Where(dllName => dllName.Contains(".dll"))
            .ToList();
        List<string> otherFileNames = allReceivedDLLs
            .Where(dllName => !dllName.Contains(".dll"))
            .ToList();

        // Logs in chunks of 40 names per line, so 95 DLLs produce three lines of 40, 40 and 15.
        for (int i = 0; i < dllNames.Count; i += size)
        {
            var slicedDLLs = dllNames.Skip(i).Take(size);
            ZalleVan.AcLogger.LogWarning("Checking loaded mods from - " + hostName +
                                             ", DLLs: " + string.Join("=", slicedDLLs));
        }

        for (int i = 0; i < otherFileNames.Count; i += size)
        {
            var slicedFiles = otherFileNames.Skip(i).Take(size);
            ZalleVan.AcLogger.LogWarning("Checking loaded mods from - " + hostName +
                                             ", other files: " + string.Join("=", slicedFiles));
        }

        string listFileName = "";
        ConfigEntry<bool> whitelistMode = ZalleVan.UseWhitelistInsteadOfBlacklist;
        // A missing config entry is treated the same as whitelist mode when picking the list file.
        if (whitelistMode is null || whitelistMode.Value)
        {
            listFileName = ZalleVan.WhitelistFileName;
        }
        else
        {
            listFileName = ZalleVan.BannedFileName;
        }

        // Trims entries and drops blank lines and lines starting with '#'.
        List<string> listedDLLs = File.ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + listFileName)
            .Select(l => l.Trim())
            .Where(l => l != "" && !l.StartsWith("#"))
            .ToList();
        // The greylist is only read in whitelist mode; in blacklist mode it is empty.
        List<string> greylistedDLLs = (whitelistMode is null || whitelistMode.Value
                ? File.ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.GreyListFileName)
                : Array.Empty<string>())
            .Select(c => c.Trim())
            .Where(c => !c.StartsWith("#"))
            .ToList();

        // Blacklist mode collects names that are on the list; whitelist mode collects names that
        // are on neither the whitelist nor the greylist. A null config entry skips every name,
        // leaving receivedDLLs empty.
        foreach (string dll in allReceivedList)
        {
            if (ZalleVan.UseWhitelistInsteadOfBlacklist == null)
                continue;

            string trimmed = dll.Trim();
            if (listedDLLs.Contains(trimmed) && !ZalleVan.UseWhitelistInsteadOfBlacklist.Value)
                receivedDLLs.Add(trimmed);
            else if (!listedDLLs.Contains(trimmed) && ZalleVan.UseWhitelistInsteadOfBlacklist.Value &&
                     !greylistedDLLs.Contains(trimmed))
                receivedDLLs.Add(trimmed);
        }

        if (receivedDLLs.Any())
        {
            zpTransfer.Write(true);
            if (ZalleVan.UseWhitelistInsteadOfBlacklist.Value)
            {
                ZalleVan.AcLogger.LogWarning("Checking loaded mods from - " + hostName +
                                                 ", mods not on the whitelist:" + Environment.NewLine +
                                                 string.Join(Environment.NewLine, receivedDLLs));
            }
            else
            {
                ZalleVan.AcLogger.LogWarning("Checking loaded mods from - " + hostName +
                                                 ", mods on the blacklist:" + Environment.NewLine +
                                                 string.Join(Environment.NewLine, receivedDLLs));
            }

            // Only the first 10 flagged names are sent to the client, though all of them are
            // logged.
            zpTransfer.Write(string.Join("=", receivedDLLs.Take(10)));
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventLoadedDLLS", zpTransfer);
        }

        // Whitelist entries absent from the client's list count as missing, e.g. whitelist [a.dll,
        // b.dll] with client "a.dll" marks b.dll.
        if ((whitelistMode is null || whitelistMode.Value) && listedDLLs.Except(allReceivedList).Any())
        {
            foreach (string missingDLL in listedDLLs.Except(allReceivedList).ToList())
            {
                adminLogsDLLs.Add(missingDLL);
            }
        }

        if (!adminLogsDLLs.Any())
            return;

        // Admin peers are exempt from the missing-file report and the follow-up call.
        if (ZNet.instance.m_adminList.Contains(peer.m_rpc.m_socket.GetHostName()))
            return;

        List<string> differentDLLs = new List<string>();
        foreach (string dll in adminLogsDLLs)
        {
            differentDLLs.Add(dll);
        }

        // Writes the flag, then at most 10 names, to the response package.
        response.Write(true);
        ZalleVan.AcLogger.LogError("Checking loaded mods from - " + hostName +
                                       ", Modified/removed DLLs:" + Environment.NewLine +
                                       string.Join(Environment.NewLine, differentDLLs));
        response.Write(string.Join("=", differentDLLs.Take(10)));
        ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventDifferentLoadedDLLS", response);
        // Sends ZalleVan_EventSyncAntiCheat straight over the peer's own RPC rather than the
        // routed channel, passing ZalleVan.AntiCheatDisconnect3.
        peer.m_rpc.Invoke("ZalleVan_EventSyncAntiCheat", new object[] { ZalleVan.AntiCheatDisconnect3 });
    }

    /// <summary>
    /// Answers a known sender with a "Bad request" event; unknown senders get no reply.
    /// </summary>
    public static void RPC_RequestBadRequestMsgAntiCheat(long sender, ZPackage pkg)
    {
        ZNetPeer peer = ZNet.instance.GetPeer(sender);
        if (peer == null)
        {
            return;
        }

        var response = new ZPackage();
        response.Write("Bad request");
        ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_EventBadRequestMsgAntiCheat", response);
    }

    /// <summary>
    /// The event handlers here do nothing on the server; ServerPatch registers them under the
    /// matching event names.
    /// </summary>
    public static void RPC_EventAntiCheatBypass(long sender, ZPackage pkg)
    {
        return;
    }

    public static void RPC_EventSyncAntiCheat(long sender, ZPackage pkg)
    {
        return;
    }

    public static void RPC_EventLoadedDLLS(long sender, ZPackage pkg)
    {
        return;
    }

    public static void RPC_EventDifferentLoadedDLLS(long sender, ZPackage pkg)
    {
        return;
    }

    public static void RPC_EventBadRequestMsgAntiCheat(long sender, ZPackage pkg)
    {
        return;
    }
}
