/*
 * Reports whether a registry value exists under the current user; any error counts as absent.
 */
using Microsoft.Win32;

namespace ZalleVan;

public abstract class RegTest
{
	public static bool Testreg()
	{
		try
		{
			return Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\LIGHTBULBD\\VEH", "speeduptest", null) != null;
		}
		catch
		{
			return false;
		}
	}
}
