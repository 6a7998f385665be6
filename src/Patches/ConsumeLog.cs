/*
 * Harmony postfix on Player.ConsumeItem that writes consumed items to the server log, adding the
 * crafter's name when the item has one.
 */
using HarmonyLib;

namespace Patches
{
    [HarmonyPatch(typeof(Player), nameof(Player.ConsumeItem))]
    public static class ConsumeLog
    {
        static void Postfix(Inventory inventory, ItemDrop.ItemData item, Player __instance)
        {
            if (__instance == null) return;
            if (item == null) return;
            if (item.m_shared == null) return;

            // Only the owner of this player's network view logs the event.
            if (!__instance.m_nview.IsOwner()) return;

            // Strips newlines from the crafter name so the entry stays on one line.
            string craftedBy = item.m_crafterID != 0L ? $" by {item.m_crafterName.Replace("\n", "")}" : "";
            ServerLog.Log($"[Player] consumed {item.m_shared.m_name}{craftedBy}");
        }
    }
}
