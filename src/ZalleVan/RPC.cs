/*
 * Harmony hooks that tie the plug-in to the game's start and respawn. Before Game.Start on a
 * client, the prefix registers the ZalleVan routed calls, and each one hands its package to a
 * ClientBypassCheck method; a server registers none of them here. After _RequestRespawn, the
 * postfix sends the server a sync request, a bypass request when one is needed, and the list of
 * DLLs the client found. Registering at start, ahead of the respawn, lets the server's replies
 * find their handlers.
 */
using System;
using HarmonyLib;

namespace ZalleVan;

[HarmonyPatch]
public class RPC
{
	[HarmonyPatch(typeof(Game), "Start")]
	[HarmonyPrefix]
	public static void GameStart_Prefix()
	{
		// A server returns before registering, so on a server these call names get no handler from
		// this method.
		if (ZNet.m_isServer)
		{
			return;
		}
		ZalleVan.AcLogger.LogInfo("Client: RPC Created.");
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestSyncAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestTestConnectionAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventSyncAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventTestConnectionAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_AdminRequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_AdminRequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventAdminBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_AdminEventAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_ModRequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_ModRequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventModBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_ModEventAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventBadRequestMsgAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventBadRequestMsgAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestBadRequestMsgAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestBadRequestMsgAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_RequestLoadedDLLs", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestLoadedDLLS));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventLoadedDLLS", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventLoadedDLLS));
		ZRoutedRpc.instance.Register<ZPackage>("ZalleVan_EventDifferentLoadedDLLS", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventDifferentLoadedDLLS));
	}

	[HarmonyPatch(typeof(Game), "_RequestRespawn")]
	[HarmonyPostfix]
	public static void PlayerSpawned_Postfix()
	{
		// Without the routed-call instance nothing can be sent, so the postfix does nothing.
		if (ZRoutedRpc.instance == null)
		{
			return;
		}
		ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "ZalleVan_RequestSyncAntiCheat", new object[1] { new ZPackage() });
		// The request goes out unless both flags are set; admin true with mod false still sends
		// it.
		if (!ZalleVan.AdminbypassedUser || !ZalleVan.ModbypassedUser)
		{
			ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "ZalleVan_RequestAntiCheatBypass", new object[1] { new ZPackage() });
		}
		ZPackage val = new ZPackage();
		ZalleVan.AcLogger.LogDebug("Sending info to server: Plugins Loaded");
		// The names are joined by '=' into one string, and an empty list gives an empty string.
		val.Write(string.Join("=", ZalleVan.ClientFoundDLLs));
		ZalleVan.PluginsAlreadyLoaded = true;
		ZalleVan.AcLogger.LogDebug("Sending info to server: Client Detected Plugins");
		ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "ZalleVan_RequestLoadedDLLs", new object[1] { val });
	}
}
