/*
 * Implements a client-side and server-side anti-cheat plugin that registers server-synchronized
 * settings, applies Harmony patches, and every thousand or so frames with a local player scans
 * running processes and the player's state for cheat indicators. Each hit is reported to the
 * server peer through a routed RPC. The first detection stops further checks, disables player
 * input, schedules a delayed call by name and switches OnGUI to a full-screen overlay whose click
 * quits the game. LateUpdate reads static flags such as dllSecurity, infStam and the two bypass
 * flags. Start creates list files according to the whitelist setting and skips client-only file
 * work on headless instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using Mono.Cecil;
using ServerSync;
using UnityEngine;
using UnityEngine.Rendering;

namespace ZalleVan
{
    [BepInPlugin("ZalleVan", "ZalleVan", "1.4.1")]
    public class ZalleVan : BaseUnityPlugin
    {
        public const string AcVersion = "1.4.1";
        public const int AntiCheatDisconnect = 987654321;
        public const int AntiCheatDisconnect2 = 123456799;
        public const int AntiCheatDisconnect3 = 456789123;

        /// <summary>
        /// Read by nothing in this class; kept as a static list alongside the other DLL lists.
        /// </summary>
        private static readonly List<string> knownPlugins;

        /// <summary>
        /// True after Awake; LateUpdate runs checks only while it is true, and OnGUI draws the
        /// blocking overlay only while it is false.
        /// </summary>
        private static bool checksActive;

        /// <summary>
        /// Chooses between the two overlay texts in GUIBUILDER; set only together with checksActive
        /// being cleared.
        /// </summary>
        private static bool cheatDetected;

        /// <summary>
        /// When true (and the user has no mod bypass), every check cycle reports DLLUsed and bumps
        /// a counter on the player's ZDO.
        /// </summary>
        internal static bool dllSecurity;

        internal static bool dllMismatch;

        /// <summary>
        /// Checked each cycle with no bypass option; any true value is treated as infinite stamina.
        /// </summary>
        internal static bool infStam;

        public static bool PluginsAlreadyLoaded;

        /// <summary>
        /// Skips the whole LateUpdate check cycle, including the process scan.
        /// </summary>
        public static bool AdminbypassedUser;

        /// <summary>
        /// Lets individual checks be skipped, but only those whose matching ModCanBypass setting is
        /// also enabled; the health, stamina, infStam and DLL checks ignore the per-check settings.
        /// </summary>
        public static bool ModbypassedUser;

        public static string Link;

        public static List<string> WebhookLink;

        private static string statusText;

        public static string ConnectionError;

        public static string DLLUsed;

        /// <summary>
        /// Last reason recorded in a cycle; later checks overwrite earlier ones, so the overlay
        /// shows only the final one.
        /// </summary>
        private static string detectionReason;

        public static List<string> ListDLL;

        private static List<string> extraDlls;

        public static readonly List<string> ClientFoundDLLs;

        /// <summary>
        /// Reassigned to the full screen on every OnGUI call, so resolution changes are picked up.
        /// </summary>
        private static Rect windowRect;

        public static readonly string ModbypassFileName;

        public static readonly string BannedFileName;

        public static readonly string WhitelistFileName;

        public static readonly string GreyListFileName;

        /// <summary>
        /// Starts with the directory separator so it can be appended directly to a directory path.
        /// </summary>
        public static readonly string BanlistFileName = Path.DirectorySeparatorChar + "Webhooks.txt";

        public static bool ForceMapControl;

        public static readonly ManualLogSource AcLogger;

        /// <summary>
        /// Counts frames with a local player; starts at 500 in the static constructor, so the first
        /// check runs after 501 such frames and later ones after 1001.
        /// </summary>
        private static int checkCounter;

        /// <summary>
        /// Current and minimum required version are the same string, so ServerSync only accepts
        /// peers reporting exactly that version.
        /// </summary>
        private readonly ConfigSync configSync = new ConfigSync(rx.cJ(5394, rx.m9))
        {
            DisplayName = rx.cJ(5394, rx.m9),
            CurrentVersion = rx.cJ(12132, rx.m9),
            MinimumRequiredVersion = rx.cJ(12132, rx.m9)
        };

        private static ConfigEntry<bool> serverConfigLocked;

        public static ConfigEntry<bool> UseWhitelistInsteadOfBlacklist;

        private static ConfigEntry<int> nexusId;

        public static ConfigEntry<bool> ModCanExploreMap;

        public static ConfigEntry<bool> ModCanBypassDamage;

        public static ConfigEntry<bool> ModCanBypassFlight;

        public static ConfigEntry<bool> ModCanBypassNoCost;

        public static ConfigEntry<bool> ModCanBypassGhostMode;

        public static ConfigEntry<bool> ModCanBypassGodMode;

        public static ConfigEntry<bool> ModCanBypassConsole;

        public static ConfigEntry<bool> ModCanBypassFreeFlyCam;

        public static ConfigEntry<bool> ModCanBypassWeightLimit;

        internal static ZalleVan Instance;

        /// <summary>
        /// Binds every setting before patching, so Harmony patches that read these entries find
        /// them populated.
        /// </summary>
        private void Awake()
        {
            // Registered as the locking entry: while locked, clients cannot change synchronized
            // values locally.
            serverConfigLocked = config(rx.cJ(8490, rx.m9), rx.cJ(8508, rx.m9), true, rx.cJ(8508, rx.m9), synchronizedSetting: true);
            configSync.AddLockingConfigEntry(serverConfigLocked);
            // Not synchronized, so each side keeps its own value; the attributes object hides it
            // from the settings window.
            nexusId = config(rx.cJ(8490, rx.m9), rx.cJ(8550, rx.m9), 1390, new ConfigDescription(rx.cJ(8568, rx.m9), null, new ConfigurationManagerAttributes()), synchronizedSetting: false);
            ModCanExploreMap = config(rx.cJ(8620, rx.m9), rx.cJ(8642, rx.m9), false, new ConfigDescription(rx.cJ(8676, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassDamage = config(rx.cJ(8620, rx.m9), rx.cJ(8846, rx.m9), false, new ConfigDescription(rx.cJ(8884, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassFlight = config(rx.cJ(8620, rx.m9), rx.cJ(9000, rx.m9), false, new ConfigDescription(rx.cJ(9028, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassNoCost = config(rx.cJ(8620, rx.m9), rx.cJ(9132, rx.m9), false, new ConfigDescription(rx.cJ(9160, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassGhostMode = config(rx.cJ(8620, rx.m9), rx.cJ(9262, rx.m9), false, new ConfigDescription(rx.cJ(9296, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassFreeFlyCam = config(rx.cJ(8620, rx.m9), rx.cJ(9404, rx.m9), false, new ConfigDescription(rx.cJ(9446, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassGodMode = config(rx.cJ(8620, rx.m9), rx.cJ(9562, rx.m9), false, new ConfigDescription(rx.cJ(9592, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassConsole = config(rx.cJ(8620, rx.m9), rx.cJ(9696, rx.m9), false, new ConfigDescription(rx.cJ(9760, rx.m9), null, new ConfigurationManagerAttributes()));
            ModCanBypassWeightLimit = config(rx.cJ(8620, rx.m9), rx.cJ(9944, rx.m9), false, new ConfigDescription(rx.cJ(9992, rx.m9), null, new ConfigurationManagerAttributes()));
            // Defaults to true; Start treats a null entry the same as true and sets up the
            // whitelist and greylist files.
            UseWhitelistInsteadOfBlacklist = config(rx.cJ(8490, rx.m9), rx.cJ(10206, rx.m9), true, rx.cJ(10270, rx.m9), synchronizedSetting: true);
            new Harmony(rx.cJ(5394, rx.m9)).PatchAll(Assembly.GetExecutingAssembly());
            // Enables LateUpdate checks and suppresses the overlay in OnGUI.
            checksActive = true;
            UnityEngine.Debug.Log(rx.cJ(10426, rx.m9));
        }

        /// <summary>
        /// Runs after Awake, so UseWhitelistInsteadOfBlacklist is already bound when it is read.
        /// </summary>
        private void Start()
        {
            ConfigEntry<bool> whitelistEntry = UseWhitelistInsteadOfBlacklist;
            if (whitelistEntry != null && !whitelistEntry.Value)
            {
                FileHandler.BanlistCreate();
            }
            else
            {
                FileHandler.WhitelistCreate();
                FileHandler.GreyListCreate();
            }

            // A Null graphics device means no rendering, as on a headless server; only the list
            // files above are created there.
            if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.Null)
            {
                return;
            }

            Directory.CreateDirectory(Paths.PluginPath + rx.cJ(10444, rx.m9));
            File.Delete(Paths.PluginPath + rx.cJ(8346, rx.m9));
            File.Delete(Paths.PluginPath + rx.cJ(8410, rx.m9));
            FileHandler.GetModList();
        }

        /// <summary>
        /// Check cycle order is process scan, then player-state checks, then shutdown if any check
        /// fired; all checks in one cycle run even after an earlier one fires.
        /// </summary>
        private void LateUpdate()
        {
            // Counting only with a local player keeps checks from starting in menus.
            if (Player.m_localPlayer != null)
            {
                checkCounter++;
            }

            // Because the counter rises only with a player present, a cycle always starts in a
            // frame where the player exists.
            if (!checksActive || AdminbypassedUser || checkCounter <= 1000)
            {
                return;
            }

            checkCounter = 0;
            bool detected = false;
            try
            {
                foreach (Process process in Process.GetProcesses())
                {
                    string name;
                    // Reading ProcessName can throw for processes that exit or cannot be queried;
                    // such entries are skipped.
                    try
                    {
                        name = process.ProcessName.ToLower();
                    }
                    catch
                    {
                        continue;
                    }

                    bool isCheatTool = name.Contains(rx.cJ(10474, rx.m9))
                        || name.Contains(rx.cJ(10488, rx.m9))
                        || name.Contains(rx.cJ(10504, rx.m9))
                        || name.Contains(rx.cJ(10520, rx.m9))
                        || name.Contains(rx.cJ(10534, rx.m9))
                        || name.Contains(rx.cJ(10552, rx.m9))
                        || name.Contains(rx.cJ(10572, rx.m9))
                        || name.Contains(rx.cJ(10586, rx.m9))
                        || name.ToLower().Contains(rx.cJ(10596, rx.m9))
                        || name.Contains(rx.cJ(10608, rx.m9))
                        || name.Contains(rx.cJ(10646, rx.m9))
                        || name.Contains(rx.cJ(10700, rx.m9));
                    if (!isCheatTool)
                    {
                        continue;
                    }

                    // Each matching process is killed and reported individually, so several
                    // matches send several RPCs.
                    process.Kill();
                    Msg(rx.cJ(10716, rx.m9) + process.ProcessName);
                    detectionReason = rx.cJ(10762, rx.m9);
                    detected = true;
                }
            }
            catch
            {
            }

            Player player = Player.m_localPlayer;
            if (player != null && !AdminbypassedUser)
            {
                if (dllSecurity && !ModbypassedUser)
                {
                    detectionReason = DLLUsed;
                    Msg(rx.cJ(10790, rx.m9) + DLLUsed);
                    detected = true;
                    // Reads and writes back an integer on the player's ZDO, so the count travels
                    // with the player's network data; for example 2 becomes 3 after this cycle.
                    int count = player.m_nview.GetZDO().GetInt(rx.cJ(10862, rx.m9), 0);
                    player.m_nview.GetZDO().Set(rx.cJ(10862, rx.m9), count + 1);
                }

                // A true boolean under this ZDO key exempts the player from the god mode, fly,
                // ghost and debug-fly checks but not the others.
                if (player.InGodMode() && !player.m_nview.GetZDO().GetBool(rx.cJ(10896, rx.m9), false))
                {
                    if (!ModbypassedUser || !ModCanBypassGodMode.Value)
                    {
                        detectionReason = rx.cJ(10922, rx.m9);
                        Msg(rx.cJ(10942, rx.m9));
                        detected = true;
                    }
                }

                if (player.m_debugFly && !player.m_nview.GetZDO().GetBool(rx.cJ(10896, rx.m9), false))
                {
                    if (!ModbypassedUser || !ModCanBypassFlight.Value)
                    {
                        detectionReason = rx.cJ(10976, rx.m9);
                        Msg(rx.cJ(10986, rx.m9));
                        detected = true;
                    }
                }

                if (player.NoCostCheat())
                {
                    if (!ModbypassedUser || !ModCanBypassNoCost.Value)
                    {
                        detectionReason = rx.cJ(11012, rx.m9);
                        Msg(rx.cJ(11042, rx.m9));
                        detected = true;
                    }
                }

                if (GameCamera.instance.m_freeFly)
                {
                    // Reduces to the same rule as the other checks: report unless the user has a
                    // mod bypass and this setting is on.
                    if (!ModbypassedUser || (ModbypassedUser && !ModCanBypassFreeFlyCam.Value))
                    {
                        detectionReason = rx.cJ(11084, rx.m9);
                        Msg(rx.cJ(11120, rx.m9));
                        detected = true;
                    }
                }

                if (player.m_ghostMode && !player.m_nview.GetZDO().GetBool(rx.cJ(10896, rx.m9), false))
                {
                    if (!ModbypassedUser || !ModCanBypassGhostMode.Value)
                    {
                        detectionReason = rx.cJ(11166, rx.m9);
                        Msg(rx.cJ(11190, rx.m9));
                        detected = true;
                    }
                }

                // Either the computed or the base carry weight above 5000 triggers it; for example
                // a base of 300 with 4800 from effects still counts if GetMaxCarryWeight returns
                // 5100.
                if (player.GetMaxCarryWeight() > 5000f || player.m_maxCarryWeight > 5000f)
                {
                    if (!ModbypassedUser || !ModCanBypassWeightLimit.Value)
                    {
                        detectionReason = rx.cJ(11228, rx.m9);
                        Msg(rx.cJ(11272, rx.m9));
                        detected = true;
                    }
                }

                // Health and stamina limits of 1000 have no bypass setting, so they apply even to
                // mod-bypassed users.
                if (player.GetMaxHealth() > 1000f)
                {
                    detectionReason = rx.cJ(11338, rx.m9);
                    Msg(rx.cJ(11372, rx.m9));
                    detected = true;
                }

                if (player.GetMaxStamina() > 1000f)
                {
                    detectionReason = rx.cJ(11464, rx.m9);
                    Msg(rx.cJ(11372, rx.m9));
                    detected = true;
                }

                if (player.InDebugFlyMode() && !player.m_nview.GetZDO().GetBool(rx.cJ(10896, rx.m9), false))
                {
                    if (!ModbypassedUser || !ModCanBypassFlight.Value)
                    {
                        detectionReason = rx.cJ(11500, rx.m9);
                        Msg(rx.cJ(11516, rx.m9));
                        detected = true;
                    }
                }

                if (infStam)
                {
                    detectionReason = rx.cJ(11552, rx.m9);
                    Msg(rx.cJ(11590, rx.m9));
                    detected = true;
                }
            }

            // Schedules a method of this component by name after two seconds, then stops checks
            // and blocks movement input while the overlay takes over.
            if (player != null & detected)
            {
                Invoke(rx.cJ(11708, rx.m9), 2f);
                checksActive = false;
                cheatDetected = true;
                player.GetComponent<PlayerController>().enabled = false;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = false;
            }

            // The same shutdown steps without touching the player controller.
            if (player == null && detected)
            {
                Invoke(rx.cJ(11708, rx.m9), 2f);
                checksActive = false;
                cheatDetected = true;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = false;
            }
        }

        /// <summary>
        /// Redrawn every GUI event once checks stop; the fixed window id keeps Unity treating it as
        /// the same window across frames.
        /// </summary>
        private void OnGUI()
        {
            if (checksActive)
            {
                return;
            }

            GUI.backgroundColor = Color.black;
            windowRect = new Rect(0f, 0f, Screen.width, Screen.height);
            windowRect = GUI.Window(432712245, windowRect, GUIBUILDER, "");
        }

        /// <summary>
        /// Collects attributes on a Cecil type definition whose type name matches T by full name,
        /// without loading the type; with inherit set it follows BaseType.Resolve() upward until
        /// resolution yields null or a fixed base type name is reached, and that stopping type's
        /// own attributes are not collected.
        /// </summary>
        internal static IEnumerable<CustomAttribute> GetCustomAttributes<T>(TypeDefinition td, bool inherit) where T : Attribute
        {
            Type type = typeof(T);
            List<CustomAttribute> result = new List<CustomAttribute>();
            TypeDefinition typeDefinition = td;
            string baseName;
            do
            {
                // A null td makes Where receive a null source, which throws ArgumentNullException,
                // so callers must pass a definition.
                result.AddRange(Enumerable.Where(typeDefinition != null ? typeDefinition.CustomAttributes : null,
                    attribute => attribute.AttributeType.FullName == type.FullName));
                TypeReference baseType = typeDefinition != null ? typeDefinition.BaseType : null;
                typeDefinition = baseType == null ? null : baseType.Resolve();
                if (!inherit)
                {
                    break;
                }
                baseName = typeDefinition != null ? typeDefinition.FullName : null;
            }
            while (typeDefinition != null && baseName != rx.cJ(11732, rx.m9));
            return result;
        }

        /// <summary>
        /// Blocking GET with gzip decompression that returns the whole body as one string;
        /// exceptions from GetResponse, such as WebException for failed requests, reach the caller.
        /// </summary>
        public static string Fetch()
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(rx.cJ(11762, rx.m9));
            webRequest.AutomaticDecompression = DecompressionMethods.GZip;
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
            using (Stream responseStream = httpWebResponse.GetResponseStream())
            using (StreamReader streamReader = new StreamReader(responseStream))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// The whole window is a single button covering the screen, so any click quits the game.
        /// </summary>
        private void GUIBUILDER(int windowId)
        {
            GUIStyle gUIStyle = new GUIStyle(GUI.skin.label);
            gUIStyle.fontSize = 50;
            gUIStyle.fontStyle = FontStyle.Bold;
            gUIStyle.normal.textColor = Color.red;
            gUIStyle.hover.textColor = Color.red;
            gUIStyle.alignment = TextAnchor.MiddleCenter;

            // Without a detection a fixed message is shown; with one, the reason text has each
            // occurrence of a fixed substring replaced with a line break.
            string text = cheatDetected
                ? rx.cJ(11858, rx.m9) + detectionReason.Replace(rx.cJ(762, rx.m9), Environment.NewLine)
                : rx.cJ(11810, rx.m9);

            if (!GUI.Button(new Rect(0f, 0f, Screen.width, Screen.height), text, gUIStyle))
            {
                return;
            }

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = false;
            Application.Quit();
        }

        private void EXITCLIENT()
        {
            Application.Quit();
        }

        /// <summary>
        /// Sends the message, prefixed with world name and formatted position, plus the operating
        /// system user name to the server peer; does nothing without a local player.
        /// </summary>
        private static void Msg(string s)
        {
            if (Player.m_localPlayer == null)
            {
                return;
            }

            ZPackage zPackage = new ZPackage();
            Player player = Player.m_localPlayer;
            string userName = Environment.UserName;
            Vector3 position = player.transform.position;
            string worldName = ZNet.m_world.m_name;
            string message = rx.cJ(11892, rx.m9) + worldName + string.Format(rx.cJ(11930, rx.m9), position) + s;
            zPackage.Write(message);
            zPackage.Write(userName);
            ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), rx.cJ(11980, rx.m9), new object[] { zPackage });
        }

        /// <summary>
        /// Same RPC as Msg but without world name or position, so the server receives only the
        /// prefixed text and user name.
        /// </summary>
        public static void Msglogger(string s)
        {
            if (Player.m_localPlayer == null)
            {
                return;
            }

            ZPackage zPackage = new ZPackage();
            string userName = Environment.UserName;
            string message = rx.cJ(762, rx.m9) + s;
            zPackage.Write(message);
            zPackage.Write(userName);
            ZRoutedRpc.instance.InvokeRoutedRPC(ZRoutedRpc.instance.GetServerPeerID(), rx.cJ(11980, rx.m9), new object[] { zPackage });
        }

        /// <summary>
        /// Unlike Msg this targets the given peer rather than the server, and writes only the
        /// message, without a user name.
        /// </summary>
        public static void PostToDiscord(string s, long sender)
        {
            ZPackage zPackage = new ZPackage();
            string worldName = ZNet.m_world.m_name;
            string message = rx.cJ(11892, rx.m9) + worldName + s;
            zPackage.Write(message);
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, rx.cJ(12052, rx.m9), new object[] { zPackage });
        }

        /// <summary>
        /// Sends the message unchanged to the given peer under a literal RPC name.
        /// </summary>
        public static void SendBadRequestMsg(string message, long sender)
        {
            ZPackage zPackage = new ZPackage();
            zPackage.Write(message);
            ZRoutedRpc.instance.InvokeRoutedRPC(sender, "ZalleVan_RequestBadRequestMsgAntiCheat", new object[] { zPackage });
        }

        /// <summary>
        /// Binds the entry in the BepInEx config file and registers it with ConfigSync;
        /// synchronizedSetting true makes the server's value override the client's.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
        {
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, description);
            configSync.AddConfigEntry(configEntry).SynchronizedConfig = synchronizedSetting;
            return configEntry;
        }

        /// <summary>
        /// Wraps a plain description string in a ConfigDescription so both overloads share one
        /// registration path.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true)
        {
            return config(group, name, value, new ConfigDescription(description), synchronizedSetting);
        }

        /// <summary>
        /// Reads Screen.width and Screen.height at type initialization, so the initial rect
        /// reflects the screen at that moment; OnGUI replaces it anyway.
        /// </summary>
        static ZalleVan()
        {
            knownPlugins = new List<string>();
            dllSecurity = false;
            dllMismatch = false;
            infStam = false;
            PluginsAlreadyLoaded = false;
            AdminbypassedUser = false;
            ModbypassedUser = false;
            WebhookLink = new List<string>();
            statusText = "";
            ConnectionError = "";
            DLLUsed = rx.cJ(12146, rx.m9);
            detectionReason = "";
            ListDLL = new List<string>();
            extraDlls = new List<string>();
            ClientFoundDLLs = new List<string>();
            windowRect = new Rect(0f, 0f, Screen.width, Screen.height);
            ModbypassFileName = rx.cJ(12158, rx.m9);
            BannedFileName = rx.cJ(12204, rx.m9);
            WhitelistFileName = rx.cJ(12244, rx.m9);
            GreyListFileName = rx.cJ(12294, rx.m9);
            AcLogger = BepInEx.Logging.Logger.CreateLogSource(rx.cJ(5394, rx.m9));
            checkCounter = 500;
        }

        /// <summary>
        /// Reports whether the static Instance reference is null.
        /// </summary>
        internal static bool IsMissing()
        {
            return Instance == null;
        }

        internal static ZalleVan GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The configuration manager plugin reads this field by name; false hides the entry from
        /// its settings window.
        /// </summary>
        private class ConfigurationManagerAttributes
        {
            public bool? Browsable = false;
        }

        internal static class Strings
        {
            internal const string MapExploreError = "KNOWN BAD USERS CAN'T EXPLORE THE MAP!";
            /// <summary>
            /// Placeholders follow the literal text: {0} player, {1} location, {2} damage amount,
            /// {3} the damage kind tag.
            /// </summary>
            internal const string DamageLogFormat = " [{3}-DAMAGE]!\nRequest from player: {0} is @{1}\nwith total damage amount of {2}\n";
            internal const string DamageError = "KNOWN BAD USERS CAN'T JOIN!";
            internal static readonly string SendMessageRpc = rx.cJ(11980, rx.m9);
            internal static readonly string SendChatMessageRpc = rx.cJ(12052, rx.m9);
            internal const string ErrorRpc = "Error";
            internal const string RequestMethod = "POST";
            internal const string RequestContentType = "application/json";
            /// <summary>
            /// Pieces of a JSON embed body; the "\\n" constants are escaped newlines inside the
            /// JSON string, not real line breaks.
            /// </summary>
            internal const string EmbedStart = "{\"embeds\":[{\"title\":\"Anti-cheat report\",\"description\":\"Player: ";
            internal const string EmbedReasonLabel = "\\nReason: ";
            internal const string InfoSeparator = "\\n";
            internal const string EmbedServerLabel = "\\nServer: ";
            internal const string EmbedChatServerLabel = "\\nChat on server: ";
            internal const string EmbedEnd = "\"}]}";
            internal const string NoWebhookConfigured = "No webhook link is configured, the report is only logged.";
            internal const string LogPlayerLabel = "Player: ";
            internal const string LogHostLabel = ", host: ";
            internal const string LogReasonLabel = ", reason: ";
            internal const string LogInfoLabel = ", info: ";
            internal const string LogSeparatorReplacement = " | ";
            /// <summary>
            /// Backslashes must be escaped before quotes, otherwise the backslash added for a quote
            /// would itself be doubled.
            /// </summary>
            internal const string FilterFirstFrom = "\\";
            internal const string FilterFirstTo = "\\\\";
            internal const string FilterSecondFrom = "\"";
            internal const string FilterSecondTo = "\\\"";
            internal const string FilterControlChars = "[\\u0000-\\u001f]";
            internal const string FilterControlCharFormat = "\\u{0:x4}";
        }
    }
}
