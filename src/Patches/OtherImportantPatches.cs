/*
 * Four Harmony prefixes guard the Damage methods of TreeBase, MineRock5, Destructible and
 * Character against hits whose chop damage exceeds 52000. For such a hit, each lets it through for
 * a mod bypass user when ModCanBypassDamage exists and is true, or for an admin bypass user.
 * Otherwise it logs the world name, player position, chop amount and target, sets the shared
 * ZalleVan.ConnectionError string and returns false. Harmony then skips the original Damage. Hits
 * at or below the limit, or any hit while there is no local player, run the original unchanged.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace Patches;

[HarmonyPatch(typeof(TreeBase), "Damage")]
public class ACTreeBase_RPCDamage
{
    [HarmonyPrefix]
    private static bool Prefix(ref TreeBase __instance, HitData hit)
    {
        // Without a local player there is no position to read, and the transform access below
        // would fail.
        if (Player.m_localPlayer == null)
        {
            return true;
        }

        Vector3 Playerpos = Player.m_localPlayer.transform.position;
        string worldname = ZNet.m_world.m_name;
        if (hit.m_damage.m_chop > 52000)
        {
            // The config entry is null-checked before .Value is read, and this bypass also needs
            // ModbypassedUser.
            if (ZalleVan.ZalleVan.ModCanBypassDamage != null && ZalleVan.ZalleVan.ModCanBypassDamage.Value && ZalleVan.ZalleVan.ModbypassedUser) return true;
            if (ZalleVan.ZalleVan.AdminbypassedUser) return true;
            Log.LogError($" [ATREE-DAMAGE]!\nRequest from player: {worldname} is @{Playerpos}\nwith total chop damage amount of {hit.m_damage.m_chop} in {__instance}\n");
            ZalleVan.ZalleVan.ConnectionError = "KNOWN BAD USERS CAN'T JOIN!";
            return false;
        }

        return true;
    }
}

[HarmonyPatch(typeof(MineRock5), "Damage")]
public class ACMineRock5_RPCDamage
{
    [HarmonyPrefix]
    private static bool Prefix(ref MineRock5 __instance, HitData hit)
    {
        if (Player.m_localPlayer == null)
        {
            return true;
        }

        Vector3 Playerpos = Player.m_localPlayer.transform.position;
        string worldname = ZNet.m_world.m_name;
        // Same limit and bypass order as the TreeBase prefix; only the log tag differs.
        if (hit.m_damage.m_chop > 52000)
        {
            if (ZalleVan.ZalleVan.ModCanBypassDamage != null && ZalleVan.ZalleVan.ModCanBypassDamage.Value && ZalleVan.ZalleVan.ModbypassedUser) return true;
            if (ZalleVan.ZalleVan.AdminbypassedUser) return true;
            Log.LogError($" [AMINEROCK5-DAMAGE]!\nRequest from player: {worldname} is @{Playerpos}\nwith total chop damage amount of {hit.m_damage.m_chop} in {__instance}\n");
            ZalleVan.ZalleVan.ConnectionError = "KNOWN BAD USERS CAN'T JOIN!";
            return false;
        }

        return true;
    }
}

[HarmonyPatch(typeof(Destructible), "Damage")]
public class ACDestructible_RPCDamage
{
    [HarmonyPrefix]
    private static bool Prefix(ref Destructible __instance, HitData hit)
    {
        if (Player.m_localPlayer == null)
        {
            return true;
        }

        Vector3 Playerpos = Player.m_localPlayer.transform.position;
        string worldname = ZNet.m_world.m_name;
        if (hit.m_damage.m_chop > 52000)
        {
            if (ZalleVan.ZalleVan.ModCanBypassDamage != null && ZalleVan.ZalleVan.ModCanBypassDamage.Value && ZalleVan.ZalleVan.ModbypassedUser) return true;
            if (ZalleVan.ZalleVan.AdminbypassedUser) return true;
            Log.LogError($" [ADESTRUCTIBLE-DAMAGE]!\nRequest from player: {worldname} is @{Playerpos}\nwith total chop damage amount of {hit.m_damage.m_chop} in {__instance}\n");
            ZalleVan.ZalleVan.ConnectionError = "KNOWN BAD USERS CAN'T JOIN!";
            return false;
        }

        return true;
    }
}

[HarmonyPatch(typeof(Character), "Damage")]
public class ACCharacter_Damage
{
    [HarmonyPrefix]
    private static bool Prefix(ref Character __instance, HitData hit)
    {
        if (Player.m_localPlayer == null)
        {
            return true;
        }

        Vector3 Playerpos = Player.m_localPlayer.transform.position;
        string worldname = ZNet.m_world.m_name;
        if (hit.m_damage.m_chop > 52000)
        {
            if ((ZalleVan.ZalleVan.ModCanBypassDamage != null) && ZalleVan.ZalleVan.ModCanBypassDamage.Value && ZalleVan.ZalleVan.ModbypassedUser) return true;
            if (ZalleVan.ZalleVan.AdminbypassedUser) return true;
            // Characters get two more exemptions: a hit on the local player itself, or on a
            // character whose network view this client owns, is allowed at any size.
            if (Player.m_localPlayer == __instance) return true;
            if (__instance.m_nview.IsOwner()) return true;
            Log.LogError($" [ACHAR-DAMAGE]!\nRequest from player: {worldname} is @{Playerpos}\nwith total chop damage amount of {hit.m_damage.m_chop} in {__instance}\n");
            ZalleVan.ZalleVan.ConnectionError = "KNOWN BAD USERS CAN'T JOIN!";
            return false;
        }

        return true;
    }
}
