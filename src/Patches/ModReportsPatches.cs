using BepInEx.Bootstrap;
using BepInEx.Configuration;
using HarmonyLib;
using ZalleVan;

namespace Patches;

#region ACM Reporting Patches

/// <summary>
/// This class patches Minimap.ExploreAll to block map exploration unless the user is an admin or a bypassed moderator allowed to explore the map.
/// </summary>
[HarmonyPatch(typeof(Minimap), nameof(Minimap.ExploreAll))]
public class ExploreMapChecks
{
    /// <summary>
    /// This method is a prefix for Minimap.ExploreAll that cancels the original method unless the user is allowed to explore the map.
    /// </summary>
    /// <param name="__instance">The instance of Minimap use ExploreAll on.</param>
    /// <returns>False to cancel the original method, True to allow the original method execute.</returns>
    private static bool Prefix(Minimap __instance)
    {
        if (ZalleVan.ZalleVan.AdminbypassedUser)
        {
            return true;
        }
        if (ZalleVan.ZalleVan.ModbypassedUser)
        {
            if (ZalleVan.ZalleVan.ModCanExploreMap is { Value: true })
            {
                return true;
            }
        }
        ZalleVan.ZalleVan.ForceMapControl = true;
        ZalleVan.ZalleVan.ConnectionError = ZalleVan.ZalleVan.Strings.MapExploreError;
        return false;
    }
}
#endregion

#region Anti Damage Patches

/// <summary>
/// This class patches the WearNTear.Damage method and blocks executing the original method when the damage is too high and the user is not allowed to bypass it.
/// </summary>
[HarmonyPatch(typeof(WearNTear), nameof(WearNTear.Damage))]
public class ACWNT_RPCDamage
{
    /// <summary>
    /// This method is a prefix for WearNTear.Damage that logs and cancels the original method execution when the damage is too high and the user is not allowed to bypass it.
    /// </summary>
    /// <param name="__instance"></param>
    /// <param name="hit"></param>
    /// <returns></returns>
    private static bool Prefix(WearNTear __instance, HitData hit)
    {
        if (Player.m_localPlayer == null)
        {
            return true;
        }
        if (ZalleVan.ZalleVan.ModbypassedUser)
        {
            if (ZalleVan.ZalleVan.ModCanBypassDamage != null && ZalleVan.ZalleVan.ModCanBypassDamage.Value)
            {
                return true;
            }
        }
        if (ZalleVan.ZalleVan.AdminbypassedUser)
        {
            return true;
        }
        var playerLocation = Player.m_localPlayer.transform.position;
        var worldName = ZNet.m_world.m_name;
        if (hit.m_damage.GetTotalDamage() > 52000f)
        {
            UnityEngine.Debug.LogError(string.Format(ZalleVan.ZalleVan.Strings.DamageLogFormat, worldName, playerLocation, hit.m_damage.GetTotalDamage(), __instance.GetType().Name));
            ZalleVan.ZalleVan.ConnectionError = ZalleVan.ZalleVan.Strings.DamageError;
            return false;
        }
        return true;
    }
}
/// <summary>
/// This class patches the TreeLog.Damage method and blocks executing the original method when the damage is too high and the user is not allowed to bypass it.
/// </summary>
[HarmonyPatch(typeof(TreeLog), nameof(TreeLog.Damage))]
public class ACTreeLog_RPCDamage
{
    /// <summary>
    /// This method is a prefix for TreeLog.Damage that logs and cancels the original method execution when the damage is too high and the user is not allowed to bypass it.
    /// </summary>
    /// <param name="__instance"></param>
    /// <param name="hit"></param>
    /// <returns></returns>
    private static bool Prefix(ref TreeLog __instance, HitData hit)
    {
        if (Player.m_localPlayer == null)
        {
            return true;
        }
        if (ZalleVan.ZalleVan.ModbypassedUser)
        {
            if (ZalleVan.ZalleVan.ModCanBypassDamage != null && ZalleVan.ZalleVan.ModCanBypassDamage.Value)
            {
                return true;
            }
        }
        if (ZalleVan.ZalleVan.AdminbypassedUser)
        {
            return true;
        }
        var playerLocation = Player.m_localPlayer.transform.position;
        var worldName = ZNet.m_world.m_name;
        if (hit.m_damage.GetTotalDamage() > 52000f)
        {
            UnityEngine.Debug.LogError(string.Format(ZalleVan.ZalleVan.Strings.DamageLogFormat, worldName, playerLocation, hit.m_damage.GetTotalDamage(), __instance.GetType().Name));
            ZalleVan.ZalleVan.ConnectionError = ZalleVan.ZalleVan.Strings.DamageError;
            return false;
        }
        
        return true;
    }
}
#endregion
