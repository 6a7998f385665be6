/*
 * Hooks Game.Start with a Harmony prefix so that, on a server only, ZRoutedRpc gets handlers for
 * the anti-cheat request names and no-op handlers for the event names. Registration happens before
 * Game.Start runs, so the names exist before any client request can arrive.
 */
using HarmonyLib;

namespace ZalleVan;

[HarmonyPatch]
public class ServerPatch
{
    [HarmonyPrefix]
    [HarmonyPatch(typeof(Game), "Start")]
    public static void Prefix()
    {
        if (!ZNet.m_isServer)
            return;

        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestSyncAntiCheat",
            ServerBypassCheck.RPC_RequestSyncAntiCheat);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestLoadedDLLs",
            ServerBypassCheck.RPC_RequestLoadedDLLS);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestBadRequestMsgAntiCheat",
            ServerBypassCheck.RPC_RequestBadRequestMsgAntiCheat);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestAntiCheatBypass",
            ServerBypassCheck.RPC_RequestAntiCheatBypass);
        
        
        // These event names are answered to clients, but the server registers them too, with
        // handlers that do nothing.
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventAntiCheatBypass",
            ServerBypassCheck.RPC_EventAntiCheatBypass);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventSyncAntiCheat",
            ServerBypassCheck.RPC_EventSyncAntiCheat);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventLoadedDLLS", ServerBypassCheck.RPC_EventLoadedDLLS);
        ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventDifferentLoadedDLLS",
            ServerBypassCheck.RPC_EventDifferentLoadedDLLS);
    }
}
