/*
 * Creates the plugin's list files under the BepInEx root with default contents when they are
 * missing, then loads them into shared static lists on ZalleVan. BanlistCreate, WhitelistCreate
 * and GreyListCreate each assign ZalleVan.ListDLL from their own file, so whichever of them runs
 * last decides its contents. Banlist and whitelist setup also load the non-comment lines of the
 * BanlistFileName file into ZalleVan.WebhookLink. GetModList separately records every plugin
 * BepInEx loaded, both in memory and in two text files in the plugin folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BepInEx;
using UnityEngine;
using UnityEngine.Rendering;

namespace ZalleVan;

/// <summary>
/// Holds only static members; being abstract keeps it from being instantiated.
/// </summary>
public abstract class FileHandler
{
    /// <summary>
    /// Default text for the modbypass file, written only when that file is absent, by both
    /// BanlistCreate and WhitelistCreate.
    /// </summary>
    private const string ModbypassDefault = "# Modbypass is a essential anticheat function that allows modded users, like server owners to join and still be protected by ZalleVan! If you want more control over this, add 'System' below." +
                                            "# Enabling this will allow the dlls you use normally, to run, and run obfuscated. These obfuscated dlls also dont flag as harmful. Only recommended if you know the risks of disabling this." +
                                            "\nSystem" +
                                            "# To add system back, remove the '#' in front of it and save.";

    /// <summary>
    /// Header lines shared by the default banned, whitelist and greylist files, so the three
    /// defaults carry the same notes.
    /// </summary>
    private const string ListNoEmptyLines = "# No empty lines needed, empty lines cause too many issues with the anti anticheat.";
    private const string ListNoUseInDlls = "# Don't use in any dlls.";
    private const string ListBypassNote = "# Not an anti-cheat bypass. Just something wack people do after they find a rat or a way to bypass, to allow it to exist again.";

    /// <summary>
    /// Default contents of the BanlistFileName file: two comment lines plus DefaultWebhookEntry, a
    /// placeholder that is stripped again after reading.
    /// </summary>
    private const string WebhookFileHeader = "# This file contains all of the banned modded dlls.# Theres dlls that don't relate to cheats, although they were banned due to being used by mod menu developers.!";
    private const string WebhookFileNote = "# Any dlls placed after a '#' is purely manual and not required.";
    private const string DefaultWebhookEntry = "BanlistDllHere";

    /// <summary>
    /// Writes any missing default files, then fills ListDLL from the banned file and WebhookLink
    /// from the BanlistFileName file; existing files are never overwritten.
    /// </summary>
    public static void BanlistCreate()
    {
        // Proceeds only when Unity reports no graphics device, as in a headless process; otherwise
        // no file is created or read and the shared lists keep whatever they held before.
        if (SystemInfo.graphicsDeviceType != GraphicsDeviceType.Null)
        {
            return;
        }

        if (!File.Exists(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.ModbypassFileName))
        {
            File.WriteAllText(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.ModbypassFileName, ModbypassDefault, Encoding.UTF8);
        }

        // Check if the banned file exists, and if not, create it with default contents
        if (!File.Exists(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.BannedFileName))
        {
            // Entries are joined with the platform newline, one per line, so each becomes a
            // separate element when read back with ReadAllLines.
            File.WriteAllText(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.BannedFileName, string.Join(Environment.NewLine, new[]
            {
                "# This file contains all of the banned modded dlls. The #'s are just comments. To add dlls that i didn't find, please contact me in discord! (GitHub is delayed alot).",
                "# Theres dlls that don't relate to cheats, but were banned before from admin.",
                ListNoEmptyLines,
                ListNoUseInDlls,
                ListBypassNote,
                "AziBuilding",
                "AnitAim",
                "Assimilated",
                "ASTEALHERE",
                "Automaton",
                "BanMeteor",
                "BingBong",
                "Clockwork",
                "Clockwork.dll",
                "DecompFix",
                "DestroyEverything",
                "DestroyEverything.dll",
                "DRMHelper",
                "DrMagicule",
                "EpicLance",
                "EquipMultipleSets",
                "ET.JZHax",
                "ET.JZHaxS",
                "Falcore",
                "Fendal",
                "FrogMeteor",
                "FrogMeteor.dll",
                "fuck",
                "HaxKit",
                "Heartbeat",
                "HiddenMods",
                "Holla",
                "HollaHud",
                "InfHealth",
                "IsraeliPotato",
                "ItemTaker",
                "Jotunn",
                "KGUI",
                "LocalHaxer",
                "MagicPlant",
                "matcash",
                "Meteor"
            }), Encoding.UTF8);
        }

        // This path is built without the directory separator used for the other files, and the
        // same expression is used when reading it back below.
        if (!File.Exists(Paths.BepInExRootPath + ZalleVan.BanlistFileName))
        {
            File.WriteAllText(Paths.BepInExRootPath + ZalleVan.BanlistFileName, string.Join(Environment.NewLine, new[] { WebhookFileHeader, WebhookFileNote, DefaultWebhookEntry }), Encoding.UTF8);
        }

        // Lines are only trimmed, not filtered, so comment lines starting with '#' and blank lines
        // end up in ListDLL along with the names.
        ZalleVan.ListDLL = File.ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.BannedFileName).Select(x => x.Trim()).ToList();
        // Unlike ListDLL, this list drops empty lines and lines starting with '#'; with the
        // default file this leaves only the placeholder, which the next step removes.
        ZalleVan.WebhookLink = File.ReadAllLines(Paths.BepInExRootPath + ZalleVan.BanlistFileName).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
        // List.Remove deletes just the first match, so if the placeholder appears on several
        // lines, the later copies stay in the list.
        if (ZalleVan.WebhookLink.Contains(DefaultWebhookEntry))
        {
            ZalleVan.WebhookLink.Remove(DefaultWebhookEntry);
        }
    }

    /// <summary>
    /// Same sequence as BanlistCreate, but ListDLL is loaded from the whitelist file, replacing
    /// anything BanlistCreate put there.
    /// </summary>
    public static void WhitelistCreate()
    {
        // Same headless-only guard as in BanlistCreate.
        if (SystemInfo.graphicsDeviceType != GraphicsDeviceType.Null)
        {
            return;
        }

        if (!File.Exists(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.ModbypassFileName))
        {
            File.WriteAllText(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.ModbypassFileName, ModbypassDefault, Encoding.UTF8);
        }

        // Check if the whitelist file exists, and if not, create it with default contents
        if (!File.Exists(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.WhitelistFileName))
        {
            // As with the banned list, every line including comments is later loaded into ListDLL;
            // entries that repeat simply appear more than once in the list.
            File.WriteAllText(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.WhitelistFileName, string.Join(Environment.NewLine, new[]
            {
                "# This block contains a list of DLLs that are allowed to run on any server with this ZalleVan.dll. To add a DLL of you choice, just use a # below a DLL, or previous line of code.",
                "# We try ensuring these checks have low confidence, or no chance of causing false positives. (Though we rarley do idk)",
                ListNoEmptyLines,
                ListNoUseInDlls,
                ListBypassNote,
                "bepinex",
                "bepinex.dll",
                "BepInExAnalyzerFix",
                "BetterKeyboard",
                "BetterKeyboard.dll",
                "BetterPortals",
                "configurationmanager",
                "Detours",
                "Detours.dll",
                "edhvalheim",
                "emp-2",
                "EquipmentandQuickSlots",
                "Gizmo",
                "GuidePoint",
                "GuidePoint.dll",
                "Itmager",
                "Jewelcrafting",
                "Jewelcrafting.dll",
                "Jotunn",
                "Magicranks",
                "MMHUD",
                "MMHUD.dll",
                "MonoMod.RuntimeDetour",
                "MonoMod.RuntimeDetour.dll",
                "MonoMod.Utils",
                "MonoMod.Utils.dll",
                "MultipleSE47",
                "multiusequickslot",
                "PartyHUD",
                "PartyHUD.dll",
                "planetary_terrain",
                "planetary_terrain.dll",
                "QuickSlot",
                "rplh-valheim",
                "SeriousStealing",
                "Valheim#Stuff",
                "ValheimItemBalancing.dll",
                "ValheimStatistics",
                "valheimitembalancing",
                "# ZalleVan.dll can't flag on anything by itself. Patr",
                "zallevan",
                "aziantihaxlog",
                "fjong-warpcontrol",
                "ipodamage",
                "MassiveRadar",
                "SCC_System",
                "ServerCharactersCollection",
                "valheim_plus",
                "RobinMods",
                "Robin",
                "WarpTheWorld",
                "Valheim#Stuff",
                "bepinex",
                "BepInExAnalyzerFix",
                "BetterKeyboard",
                "BetterKeyboard.dll",
                "BetterPortals",
                "configurationmanager",
                "Detours",
                "Detours.dll",
                "edhvalheim",
                "emp-2",
                "EquipmentandQuickSlots",
                "Gizmo",
                "GuidePoint",
                "GuidePoint.dll",
                "Itmager",
                "Jewelcrafting",
                "Jewelcrafting.dll",
                "Jotunn",
                "Magicranks",
                "MMHUD",
                "MMHUD.dll",
                "MonoMod.RuntimeDetour",
                "MonoMod.RuntimeDetour.dll",
                "MonoMod.Utils"
            }), Encoding.UTF8);
        }

        // Creates the BanlistFileName file only if BanlistCreate has not already done so.
        if (!File.Exists(Paths.BepInExRootPath + ZalleVan.BanlistFileName))
        {
            File.WriteAllText(Paths.BepInExRootPath + ZalleVan.BanlistFileName, string.Join(Environment.NewLine, new[] { WebhookFileHeader, WebhookFileNote, DefaultWebhookEntry }), Encoding.UTF8);
        }

        // Overwrites ListDLL, so calling this after BanlistCreate discards the banned names from
        // memory.
        ZalleVan.ListDLL = File.ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.WhitelistFileName).Select(x => x.Trim()).ToList();
        // Reloads WebhookLink with the same filtering as in BanlistCreate.
        ZalleVan.WebhookLink = File.ReadAllLines(Paths.BepInExRootPath + ZalleVan.BanlistFileName).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
        if (ZalleVan.WebhookLink.Contains(DefaultWebhookEntry))
        {
            ZalleVan.WebhookLink.Remove(DefaultWebhookEntry);
        }
    }

    /// <summary>
    /// Ensures the greylist and BanlistFileName files exist and loads ListDLL from the greylist;
    /// unlike the other two, it neither writes the modbypass file nor reloads WebhookLink.
    /// </summary>
    public static void GreyListCreate()
    {
        // Same headless-only guard as the other list creators.
        if (SystemInfo.graphicsDeviceType != GraphicsDeviceType.Null)
        {
            return;
        }

        // Check if the greylist file exists, and if not, create it with default contents
        if (!File.Exists(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.GreyListFileName))
        {
            // No encoding is passed here, so File.WriteAllText uses UTF-8 without a byte-order
            // mark, while the other files are written with Encoding.UTF8, which adds one;
            // ReadAllLines reads either form.
            File.WriteAllText(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.GreyListFileName, string.Join(Environment.NewLine, new[]
            {
                "# This is internal while i learn more th modding community.",
                ListNoEmptyLines,
                ListNoUseInDlls
            }));
        }

        // Written only when missing; this method never reads the file back.
        if (!File.Exists(Paths.BepInExRootPath + ZalleVan.BanlistFileName))
        {
            File.WriteAllText(Paths.BepInExRootPath + ZalleVan.BanlistFileName, string.Join(Environment.NewLine, new[] { WebhookFileHeader, WebhookFileNote, DefaultWebhookEntry }), Encoding.UTF8);
        }

        // Replaces ListDLL again, so after this call it holds only the greylist lines, comments
        // included.
        ZalleVan.ListDLL = File.ReadAllLines(Paths.BepInExRootPath + Path.DirectorySeparatorChar + ZalleVan.GreyListFileName).Select(x => x.Trim()).ToList();
    }

    /// <summary>
    /// Appends two names per loaded plugin to ClientFoundDLLs, its metadata name and its file name,
    /// and appends the same values to ModDetails.txt and ModInfos.txt; nothing is cleared first, so
    /// repeated calls add duplicates to both the list and the files.
    /// </summary>
    public static void GetModList()
    {
        foreach (var pluginInfo in BepInEx.Bootstrap.Chainloader.PluginInfos.Values)
        {
            ZalleVan.ClientFoundDLLs.Add(pluginInfo.Metadata.Name);
            // Stripping the plugin-folder prefix and then taking the file name yields only the
            // last path part, e.g. a Location of plugins/Foo/Foo.dll gives "Foo.dll".
            ZalleVan.ClientFoundDLLs.Add(Path.GetFileName(pluginInfo.Location.Replace(Paths.PluginPath + Path.DirectorySeparatorChar, "")));
            // Both files are reopened in append mode for every plugin and closed by the using
            // blocks, so each line is flushed before the next plugin is handled.
            using (StreamWriter detailsWriter = File.AppendText(Paths.PluginPath + Path.DirectorySeparatorChar + "ModDetails.txt"))
            {
                detailsWriter.WriteLine(pluginInfo.Metadata.Name);
                // Nested inside the first writer, so both files are open at the same time for each
                // plugin.
                using (StreamWriter infoWriter = File.AppendText(Paths.PluginPath + Path.DirectorySeparatorChar + "ModInfos.txt"))
                {
                    infoWriter.WriteLine(Path.GetFileName(pluginInfo.Location.Replace(Paths.PluginPath + Path.DirectorySeparatorChar, "")));
                }
            }
        }
    }
}
