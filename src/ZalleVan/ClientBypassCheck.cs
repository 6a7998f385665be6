/*
 * Handles the client side of the anti-cheat RPC events and keeps the results in static fields on
 * ZalleVan. Most handlers first compare the sender with the server peer's uid, so only the server
 * can change that state. The admin and mod bypass events each set a flag once and post a chat
 * notice. The DLL events read a bool and then a string, and record the plugin list. The mismatch
 * handler then uses the bypass flags, so they only count if they arrive before that event.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZalleVan
{
    [HarmonyPatch]
    public class ClientBypassCheck

    {
        public static void RPC_AdminRequestAntiCheatBypass(long sender, ZPackage pkg)
        {
        }
        public static void RPC_RequestTestConnectionAntiCheat(long sender, ZPackage pkg)
        {
        }
        public static void RPC_ModRequestAntiCheatBypass(long sender, ZPackage pkg)
        {
        }
        public static void RPC_RequestLoadedDLLS(long sender, ZPackage pkg)
        {
        }
        public static void RPC_RequestAntiCheatBypass(long sender, ZPackage pkg)
        {
        }

        public static void RPC_RequestBadRequestMsgAntiCheat(long sender, ZPackage pkg)
        {
        }

        public static void RPC_AdminEventAntiCheatBypass(long sender, ZPackage pkg)
        {
            // Calls from any peer other than the server are ignored, so no other peer can grant
            // the admin bypass.
            if (sender != ZNet.instance.GetServerPeer().m_uid)
            {
                return;
            }
            // Once the flag is set, a repeated event returns here and does not log or post to chat
            // a second time.
            if (ZalleVan.AdminbypassedUser)
            {
                return;
            }
            ZalleVan.AcLogger.LogInfo("[ Admin Bypass Check Accepted ]");
            Chat.m_instance.AddString("[AntiCheat]", "Admin bypass accepted.", Talker.Type.Normal);
            ZalleVan.AdminbypassedUser = true;
            return;
        }

        public static void RPC_EventTestConnectionAntiCheat(long sender, ZPackage pkg)
        {
            // There is no sender check here, so a call from any peer is logged.
            ZalleVan.AcLogger.LogInfo("[ Test Connection Accepted ]");
        }

        public static void RPC_ModEventAntiCheatBypass(long sender, ZPackage pkg)
        {
            if (sender != ZNet.instance.GetServerPeer().m_uid)
            {
                return;
            }
            if (ZalleVan.ModbypassedUser)
            {
                return;
            }
            ZalleVan.AcLogger.LogInfo("[ Mod Bypass Check Accepted ]");
            Chat.m_instance.AddString("[AntiCheat]", "Mod bypass accepted.", Talker.Type.Normal);
            ZalleVan.ModbypassedUser = true;
            return;
        }

        public static void RPC_EventLoadedDLLS(long sender, ZPackage pkg)
        {
            string dLLused;
            // The log line is written before the sender check, so it also appears for calls that
            // are then ignored.
            ZalleVan.AcLogger.LogInfo("[ Loaded DLL Check Received ]");
            if (sender != ZNet.instance.GetServerPeer().m_uid)
            {
                return;
            }
            if (pkg == null)
            {
                return;
            }
            // An empty package returns before the reads, because reading from it would fail.
            if (pkg.Size() <= 0)
            {
                return;
            }
            // The bool is read before the string, so the sender must write them in that order.
            bool flagged = pkg.ReadBool();
            dLLused = pkg.ReadString();
            // A false flag records nothing, and nothing here resets dllSecurity once it has been
            // set.
            if (flagged)
            {
                ZalleVan.dllSecurity = true;
                ZalleVan.DLLUsed = dLLused;
                return;
            }
        }

        public static void RPC_EventDifferentLoadedDLLS(long sender, ZPackage pkg)
        {
            string differentDlls;
            if (sender != ZNet.instance.GetServerPeer().m_uid)
            {
                return;
            }
            if (pkg == null)
            {
                return;
            }
            if (pkg.Size() <= 0)
            {
                return;
            }
            bool different = pkg.ReadBool();
            differentDlls = pkg.ReadString();
            if (!different)
            {
                return;
            }
            // The mismatch and the plugin list are recorded before the bypass checks, so they are
            // stored even when the admin bypass skips the rest.
            ZalleVan.dllMismatch = true;
            ZalleVan.DLLUsed = differentDlls;
            if (ZalleVan.AdminbypassedUser)
            {
                return;
            }
            // With no bypass, the plain error is set. With the mod bypass, the same three steps
            // run but the text says the bypass is active.
            if (!ZalleVan.ModbypassedUser)
            {
                ZalleVan.ConnectionError = "[ AntiCheat ]" + Environment.NewLine + "Your loaded plugins do not match the server.";
                // Commas become line breaks only in the log, so "A.dll,B.dll" is logged on two
                // lines while the message sent keeps the commas.
                ZalleVan.AcLogger.LogError("Plugins that do not match the server:" + Environment.NewLine + ZalleVan.DLLUsed.Replace(",", Environment.NewLine));
                ZalleVan.SendBadRequestMsg("Plugins that do not match the server: " + ZalleVan.DLLUsed, sender);
                return;
            }
            ZalleVan.ConnectionError = "[ AntiCheat ]" + Environment.NewLine + "Your loaded plugins do not match the server (mod bypass active).";
            ZalleVan.AcLogger.LogError("Plugins that do not match the server (mod bypass active):" + Environment.NewLine + ZalleVan.DLLUsed.Replace(",", Environment.NewLine));
            ZalleVan.SendBadRequestMsg("Plugins that do not match the server (mod bypass active): " + ZalleVan.DLLUsed, sender);
        }

        public static void RPC_EventBadRequestMsgAntiCheat(long sender, ZPackage pkg)
        {
            string message;
            if (sender != ZNet.instance.GetServerPeer().m_uid)
            {
                return;
            }
            if (pkg == null)
            {
                return;
            }
            if (pkg.Size() <= 0)
            {
                return;
            }
            message = pkg.ReadString();
            // An empty message is skipped, so no empty bracket line is added to chat.
            if (message != "")
            {
                Chat.m_instance.AddString("[AntiCheat]", "[ " + message + " ]", Talker.Type.Normal);
            }
        }
    }
}
