/*
 * Hooks Player.UseStamina with Harmony; before and after it runs, a zero amount v sets the shared
 * infStam flag.
 */
using HarmonyLib;

namespace Patches;

[HarmonyPatch(typeof(Player), "UseStamina")]
public class StaminaCheck
{
	private static void Prefix(ref float v)
	{
		// Only an exact zero sets the flag, and nothing here ever clears it back to false.
		if (v == 0f)
		{
			ZalleVan.ZalleVan.infStam = true;
		}
	}

	private static void Postfix(ref float v)
	{
		if (v == 0f)
		{
			ZalleVan.ZalleVan.infStam = true;
		}
	}
}
