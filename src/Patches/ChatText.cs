/*
 * Runs after Chat.InputText and inspects the text still in the chat input box. When that text
 * begins with one of a fixed set of command prefixes, and the local user is neither an admin
 * bypass user nor a mod bypass user with ModCanBypassConsole enabled, it logs the world name,
 * player position and text, then sets the shared ZalleVan.ConnectionError string.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace Patches;

[HarmonyPatch(typeof(Chat), "InputText")]
public abstract class ChatText
{
    [HarmonyPostfix]
    private static void Postfix()
    {
        if (Chat.instance == null || Chat.instance.m_input == null || string.IsNullOrEmpty(Chat.instance.m_input.text))
        {
            return;
        }

        // StartsWith is case-sensitive, so "Help" does not match, and "/mf" already matches
        // anything starting "/mfc".
        if(!(Chat.instance.m_input.text.StartsWith("devcommands") ||
           Chat.instance.m_input.text.StartsWith("help") ||
           Chat.instance.m_input.text.StartsWith("/devcommands") ||
           Chat.instance.m_input.text.StartsWith("/help") ||
           Chat.instance.m_input.text.StartsWith("/console") ||
           Chat.instance.m_input.text.StartsWith("/debug") ||
           Chat.instance.m_input.text.StartsWith("/mfc") ||
           Chat.instance.m_input.text.StartsWith("/yay") ||
           Chat.instance.m_input.text.StartsWith("/mf") ||
           Chat.instance.m_input.text.StartsWith("/sg") ||
           Chat.instance.m_input.text.StartsWith("chatdev") ||
           Chat.instance.m_input.text.StartsWith("chatccw")))
        {
            return;
        }

        if (ZalleVan.ZalleVan.AdminbypassedUser)
        {
            return;
        }
        if (ZalleVan.ZalleVan.ModbypassedUser && ZalleVan.ZalleVan.ModCanBypassConsole.Value)
        {
            return;
        }

        // Position stays null when there is no local player, so the log line still builds in that
        // case.
        Vector3? Playerpos = Player.m_localPlayer == null ? null : Player.m_localPlayer.transform.position;
        string worldName = ZNet.m_world.m_name;
        Log.LogError($"Player: {worldName} @{Playerpos} is trying to use a command in the chatBox: " + Chat.instance.m_input.text);
        ZalleVan.ZalleVan.ConnectionError = "KNOWN BAD USERS CAN'T JOIN!";
    }
}
