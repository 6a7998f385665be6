using System;
using HarmonyLib;
using Microsoft.Win32;

namespace ZalleVan;

public abstract class RegTest
{
	public static bool Testreg()
	{
		try
		{
			Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\LIGHTBULBD\\VEH", "speeduptest", (object)0);
			return true;
		}
		catch
		{
			return false;
		}
	}
}
[HarmonyPatch]
public class RPC
{
	[HarmonyPatch(typeof(Game), "Start")]
	[HarmonyPrefix]
	public static void GameStart_Prefix()
	{
		if (ZNet.m_isServer)
		{
			return;
		}
		ZalleVan.AcLogger.LogInfo((object)"Client: RPC Created.");
		ZRoutedRpc.instance.Register<ZPackage>("RequestTestConnectionAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestTestConnectionAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("EventTestConnectionAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventTestConnectionAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("RequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("AdminRequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_AdminRequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("AdminEventAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_AdminEventAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ModRequestAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_ModRequestAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("ModEventAntiCheatBypass", new Action<long, ZPackage>(ClientBypassCheck.RPC_ModEventAntiCheatBypass));
		ZRoutedRpc.instance.Register<ZPackage>("EventBadRequestMsgAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventBadRequestMsgAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("RequestBadRequestMsgAntiCheat", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestBadRequestMsgAntiCheat));
		ZRoutedRpc.instance.Register<ZPackage>("RequestLoadedDLLS", new Action<long, ZPackage>(ClientBypassCheck.RPC_RequestLoadedDLLS));
		ZRoutedRpc.instance.Register<ZPackage>("EventLoadedDLLS", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventLoadedDLLS));
		ZRoutedRpc.instance.Register<ZPackage>("EventDifferentLoadedDLLS", new Action<long, ZPackage>(ClientBypassCheck.RPC_EventDifferentLoadedDLLS));
	}

	[HarmonyPatch(typeof(Game), "_RequestRespawn")]
	[HarmonyPostfix]
	public static void PlayerSpawned_Postfix()
	{
		if (ZRoutedRpc.instance == null)
		{
			return;
		}
		ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "RequestTestConnectionAntiCheat", new object[1] { new ZPackage() });
		if (!ZalleVan.AdminbypassedUser || !ZalleVan.ModbypassedUser)
		{
			ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "RequestAntiCheatBypass", new object[1] { new ZPackage() });
		}
		ZPackage val = new ZPackage();
		ZalleVan.AcLogger.LogDebug((object)"Sending info to server: Plugins Loaded");
		val.Write($"Client Detected Plugins: {ZalleVan.ClientFoundDLLs}");
		ZalleVan.PluginsAlreadyLoaded = true;
		ZalleVan.AcLogger.LogDebug((object)"Sending info to server: Client Detected Plugins");
		ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), "RequestLoadedDLLS", new object[1] { val });
	}
}
