using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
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

        private static readonly List<string> knownPlugins;

        private static bool checksActive;

        private static bool cheatDetected;

        internal static bool cy;

        internal static bool hm;

        internal static bool Fu;

        public static bool PluginsAlreadyLoaded;

        public static bool AdminbypassedUser;

        public static bool ModbypassedUser;

        public static string Link;

        public static List<string> WebhookLink;

        private static string statusText;

        public static string ConnectionError;

        public static string DLLUsed;

        private static string detectionReason;

        public static List<string> ListDLL;

        private static List<string> extraDlls;

        public static readonly List<string> ClientFoundDLLs;

        private static Rect windowRect;

        public static readonly string ModbypassFileName;

        public static readonly string BannedFileName;

        public static readonly string WhitelistFileName;

        public static readonly string GreyListFileName;

        public static readonly string BanlistFileName = Path.DirectorySeparatorChar + "Webhooks.txt";

        public static bool ForceMapControl;

        public static readonly ManualLogSource AcLogger;

        private static int checkCounter;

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

        internal static ZalleVan np;

        private void Awake()
        {
            serverConfigLocked = config(rx.cJ(8490, rx.m9), rx.cJ(8508, rx.m9), true, rx.cJ(8508, rx.m9), synchronizedSetting: true);
            configSync.AddLockingConfigEntry(serverConfigLocked);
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
            UseWhitelistInsteadOfBlacklist = config(rx.cJ(8490, rx.m9), rx.cJ(10206, rx.m9), true, rx.cJ(10270, rx.m9), synchronizedSetting: true);
            VJ8.cJ(YJ1.cJ(YJ1.BJL), rx.cJ(5394, rx.m9), VJ8.mJT);
            checksActive = true;
            VJX.cJ(rx.cJ(10426, rx.m9), VJX.CJn);
        }

        private void Start()
        {
            ConfigEntry<bool> whitelistEntry = UseWhitelistInsteadOfBlacklist;
            if (whitelistEntry != null && !whitelistEntry.Value)
            {
                n4.cJ(n4.EJ5);
            }
            else
            {
                n4.cJ(n4.MJ0);
                n4.cJ(n4.GJy);
            }

            if (hh.cJ(hh.FY) == GraphicsDeviceType.Null)
            {
                return;
            }

            WJQ.cJ(pa.cJ(UU.cJ(UU.oi), rx.cJ(10444, rx.m9), pa.ug), WJQ.IJB);
            PJG.cJ(pa.cJ(UU.cJ(UU.oi), rx.cJ(8346, rx.m9), pa.ug), PJG.kJU);
            PJG.cJ(pa.cJ(UU.cJ(UU.oi), rx.cJ(8410, rx.m9), pa.ug), PJG.kJU);
            n4.cJ(n4.AJC);
        }

        private void LateUpdate()
        {
            if (EJ7.cJ(Player.m_localPlayer, null, EJ7.FJK))
            {
                checkCounter++;
            }

            if (!checksActive || AdminbypassedUser || checkCounter <= 1000)
            {
                return;
            }

            checkCounter = 0;
            bool detected = false;
            try
            {
                foreach (Process process in kJf.cJ(kJf.SJH))
                {
                    string name;
                    try
                    {
                        name = AB.cJ(AB.cJ(process, AB.LJe), AB.yJJ);
                    }
                    catch
                    {
                        continue;
                    }

                    bool isCheatTool = wJv.cJ(name, rx.cJ(10474, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10488, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10504, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10520, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10534, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10552, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10572, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10586, rx.m9), wJv.rJ9)
                        || wJv.cJ(AB.cJ(name, AB.yJJ), rx.cJ(10596, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10608, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10646, rx.m9), wJv.rJ9)
                        || wJv.cJ(name, rx.cJ(10700, rx.m9), wJv.rJ9);
                    if (!isCheatTool)
                    {
                        continue;
                    }

                    Lz.cJ(process, Lz.tJa);
                    PJG.cJ(pa.cJ(rx.cJ(10716, rx.m9), AB.cJ(process, AB.LJe), pa.ug), PJG.jJg);
                    detectionReason = rx.cJ(10762, rx.m9);
                    detected = true;
                }
            }
            catch
            {
            }

            Player player = Player.m_localPlayer;
            if (EJ7.cJ(player, null, EJ7.FJK) && !AdminbypassedUser)
            {
                if (cy && !ModbypassedUser)
                {
                    detectionReason = DLLUsed;
                    PJG.cJ(pa.cJ(rx.cJ(10790, rx.m9), DLLUsed, pa.ug), PJG.jJg);
                    detected = true;
                    int count = TJr.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10862, rx.m9), 0, TJr.sJ6);
                    oJh.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10862, rx.m9), count + 1, oJh.oJY);
                }

                if (uy.cJ(player, uy.LJq) && !bJj.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10896, rx.m9), false, bJj.IJD))
                {
                    if (!ModbypassedUser || !ModCanBypassGodMode.Value)
                    {
                        detectionReason = rx.cJ(10922, rx.m9);
                        PJG.cJ(rx.cJ(10942, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (player.m_debugFly && !bJj.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10896, rx.m9), false, bJj.IJD))
                {
                    if (!ModbypassedUser || !ModCanBypassFlight.Value)
                    {
                        detectionReason = rx.cJ(10976, rx.m9);
                        PJG.cJ(rx.cJ(10986, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (uy.cJ(player, uy.sJl))
                {
                    if (!ModbypassedUser || !ModCanBypassNoCost.Value)
                    {
                        detectionReason = rx.cJ(11012, rx.m9);
                        PJG.cJ(rx.cJ(11042, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (NJI.cJ(NJI.tJt).m_freeFly)
                {
                    if (!ModbypassedUser || (ModbypassedUser && !ModCanBypassFreeFlyCam.Value))
                    {
                        detectionReason = rx.cJ(11084, rx.m9);
                        PJG.cJ(rx.cJ(11120, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (player.m_ghostMode && !bJj.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10896, rx.m9), false, bJj.IJD))
                {
                    if (!ModbypassedUser || !ModCanBypassGhostMode.Value)
                    {
                        detectionReason = rx.cJ(11166, rx.m9);
                        PJG.cJ(rx.cJ(11190, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (cJV.cJ(player, cJV.QJk) > 5000f || player.m_maxCarryWeight > 5000f)
                {
                    if (!ModbypassedUser || !ModCanBypassWeightLimit.Value)
                    {
                        detectionReason = rx.cJ(11228, rx.m9);
                        PJG.cJ(rx.cJ(11272, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (cJV.cJ(player, cJV.kJF) > 1000f)
                {
                    detectionReason = rx.cJ(11338, rx.m9);
                    PJG.cJ(rx.cJ(11372, rx.m9), PJG.jJg);
                    detected = true;
                }

                if (cJV.cJ(player, cJV.GJs) > 1000f)
                {
                    detectionReason = rx.cJ(11464, rx.m9);
                    PJG.cJ(rx.cJ(11372, rx.m9), PJG.jJg);
                    detected = true;
                }

                if (uy.cJ(player, uy.nJO) && !bJj.cJ(cJm.cJ(player.m_nview, cJm.XJW), rx.cJ(10896, rx.m9), false, bJj.IJD))
                {
                    if (!ModbypassedUser || !ModCanBypassFlight.Value)
                    {
                        detectionReason = rx.cJ(11500, rx.m9);
                        PJG.cJ(rx.cJ(11516, rx.m9), PJG.jJg);
                        detected = true;
                    }
                }

                if (Fu)
                {
                    detectionReason = rx.cJ(11552, rx.m9);
                    PJG.cJ(rx.cJ(11590, rx.m9), PJG.jJg);
                    detected = true;
                }
            }

            if (EJ7.cJ(player, null, EJ7.FJK) & detected)
            {
                Invoke(rx.cJ(11708, rx.m9), 2f);
                checksActive = false;
                cheatDetected = true;
                HJZ.cJ(player.GetComponent<PlayerController>(), false, HJZ.JJA);
                PJp.cJ(CursorLockMode.None, PJp.WJo);
                mJR.cJ(false, mJR.qJN);
            }

            if (!EJ7.cJ(player, null, EJ7.FJK) && detected)
            {
                Invoke(rx.cJ(11708, rx.m9), 2f);
                checksActive = false;
                cheatDetected = true;
                PJp.cJ(CursorLockMode.None, PJp.WJo);
                mJR.cJ(false, mJR.qJN);
            }
        }

        private void OnGUI()
        {
            if (checksActive)
            {
                return;
            }

            wJP.cJ(MJS.cJ(MJS.YJc), wJP.cJ3);
            windowRect = new Rect(0f, 0f, DJi.cJ(DJi.KJu), DJi.cJ(DJi.QJd));
            windowRect = GUI.Window(432712245, windowRect, GUIBUILDER, "");
        }

        internal static IEnumerable<CustomAttribute> GetCustomAttributes<T>(TypeDefinition td, bool inherit) where T : Attribute
        {
            Type type = typeof(T);
            List<CustomAttribute> result = new List<CustomAttribute>();
            TypeDefinition typeDefinition = td;
            string baseName;
            do
            {
                result.AddRange(Enumerable.Where(typeDefinition != null ? gJ2.cJ(typeDefinition, gJ2.oJb) : null,
                    attribute => Lr.cJ(AB.cJ(PJz.cJ(attribute, PJz.w4P), AB.p4v), AB.cJ(type, AB.W43), Lr.B6)));
                TypeReference baseType = typeDefinition != null ? PJz.cJ(typeDefinition, PJz.j4M) : null;
                typeDefinition = baseType == null ? null : D4J.cJ(baseType, D4J.z44);
                if (!inherit)
                {
                    break;
                }
                baseName = typeDefinition != null ? AB.cJ(typeDefinition, AB.p4v) : null;
            }
            while (typeDefinition != null && Lr.cJ(baseName, rx.cJ(11732, rx.m9), Lr.Q4x));
            return result;
        }

        public static string Fetch()
        {
            HttpWebRequest webRequest = (HttpWebRequest)D49.cJ(rx.cJ(11762, rx.m9), D49.j41);
            w4L.cJ(webRequest, DecompressionMethods.GZip, w4L.a48);
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)l4T.cJ(webRequest, l4T.Y4X))
            using (Stream responseStream = k4n.cJ(httpWebResponse, k4n.y45))
            using (StreamReader streamReader = new StreamReader(responseStream))
            {
                return AB.cJ(streamReader, AB.L40);
            }
        }

        private void GUIBUILDER(int windowId)
        {
            GUIStyle gUIStyle = new GUIStyle(Q4B.cJ(J4y.cJ(J4y.f4Q), Q4B.r4G));
            W4U.cJ(gUIStyle, 50, W4U.C4C);
            e47.cJ(gUIStyle, FontStyle.Bold, e47.n4K);
            t4a.cJ(e4f.cJ(gUIStyle, e4f.j4H), MJS.cJ(MJS.a4e), t4a.Q4g);
            t4a.cJ(e4f.cJ(gUIStyle, e4f.P4m), MJS.cJ(MJS.a4e), t4a.Q4g);
            k4W.cJ(gUIStyle, TextAnchor.MiddleCenter, k4W.J4r);

            string text = cheatDetected
                ? pa.cJ(rx.cJ(11858, rx.m9), Lf.cJ(detectionReason, rx.cJ(762, rx.m9), UU.cJ(UU.uC), Lf.tH), pa.ug)
                : rx.cJ(11810, rx.m9);

            if (!L46.cJ(new Rect(0f, 0f, DJi.cJ(DJi.KJu), DJi.cJ(DJi.QJd)), text, gUIStyle, L46.L4h))
            {
                return;
            }

            PJp.cJ(CursorLockMode.None, PJp.WJo);
            mJR.cJ(false, mJR.qJN);
            n4.cJ(n4.I4Y);
        }

        private void EXITCLIENT()
        {
            n4.cJ(n4.I4Y);
        }

        private static void Msg(string s)
        {
            if (EJ7.cJ(Player.m_localPlayer, null, EJ7.b4q))
            {
                return;
            }

            ZPackage zPackage = new ZPackage();
            Player player = Player.m_localPlayer;
            string text3 = UU.cJ(UU.g4j);
            Vector3 vector = G4I.cJ(q4D.cJ(player, q4D.X4l), G4I.v4t);
            string text = ZNet.m_world.m_name;
            string text2 = D4F.cJ(rx.cJ(11892, rx.m9), text, Q4V.cJ(rx.cJ(11930, rx.m9), vector, Q4V.p4k), s, D4F.M4s);
            N2.cJ(zPackage, text2, N2.i4O);
            N2.cJ(zPackage, text3, N2.i4O);
            L4Z.cJ(R8.cJ(R8.MT), cX.cJ(R8.cJ(R8.MT), cX.Bn), rx.cJ(11980, rx.m9), new object[] { zPackage }, L4Z.T4A);
        }

        public static void Msglogger(string s)
        {
            if (EJ7.cJ(Player.m_localPlayer, null, EJ7.b4q))
            {
                return;
            }

            ZPackage zPackage = new ZPackage();
            Player player = Player.m_localPlayer;
            AB.cJ(player, AB.O4p);
            string text3 = UU.cJ(UU.g4j);
            cX.cJ(player, cX.O4o);
            string text = pa.cJ(rx.cJ(762, rx.m9), s, pa.ug);
            N2.cJ(zPackage, text, N2.i4O);
            N2.cJ(zPackage, text3, N2.i4O);
            L4Z.cJ(R8.cJ(R8.MT), cX.cJ(R8.cJ(R8.MT), cX.Bn), rx.cJ(11980, rx.m9), new object[] { zPackage }, L4Z.T4A);
        }

        public static void PostToDiscord(string s, long sender)
        {
            ZPackage zPackage = new ZPackage();
            string text = ZNet.m_world.m_name;
            string text2 = b7.cJ(rx.cJ(11892, rx.m9), text, s, b7.CK);
            N2.cJ(zPackage, text2, N2.i4O);
            L4Z.cJ(R8.cJ(R8.MT), sender, rx.cJ(12052, rx.m9), new object[] { zPackage }, L4Z.T4A);
        }

        public static void SendBadRequestMsg(string message, long sender)
        {
            ZPackage zPackage = new ZPackage();
            N2.cJ(zPackage, message, N2.i4O);
            L4Z.cJ(R8.cJ(R8.MT), sender, "ZalleVan_RequestBadRequestMsgAntiCheat", new object[] { zPackage }, L4Z.T4A);
        }

        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
        {
            ConfigEntry<T> configEntry = M4R.cJ(this, M4R.s4N).Bind(group, name, value, description);
            configSync.AddConfigEntry(configEntry).SynchronizedConfig = synchronizedSetting;
            return configEntry;
        }

        private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true)
        {
            return config(group, name, value, new ConfigDescription(description), synchronizedSetting);
        }

        public ZalleVan()
        {
            n4.cJ(n4.Uv);
        }

        static ZalleVan()
        {
            n4.cJ(n4.Uv);
            knownPlugins = new List<string>();
            cy = false;
            hm = false;
            Fu = false;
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
            windowRect = new Rect(0f, 0f, DJi.cJ(DJi.KJu), DJi.cJ(DJi.QJd));
            ModbypassFileName = rx.cJ(12158, rx.m9);
            BannedFileName = rx.cJ(12204, rx.m9);
            WhitelistFileName = rx.cJ(12244, rx.m9);
            GreyListFileName = rx.cJ(12294, rx.m9);
            AcLogger = h4S.cJ(rx.cJ(5394, rx.m9), h4S.k4c);
            checkCounter = 500;
        }

        internal static bool Ng()
        {
            return np == null;
        }

        internal static ZalleVan Xb()
        {
            return np;
        }

        private class ConfigurationManagerAttributes
        {
            public bool? Browsable = false;
        }

        internal static class Strings
        {
            internal const string MapExploreError = "KNOWN BAD USERS CAN'T EXPLORE THE MAP!";
            internal const string DamageLogFormat = " [{3}-DAMAGE]!\nRequest from player: {0} is @{1}\nwith total damage amount of {2}\n";
            internal const string DamageError = "KNOWN BAD USERS CAN'T JOIN!";
            internal static readonly string SendMessageRpc = rx.cJ(11980, rx.m9);
            internal static readonly string SendChatMessageRpc = rx.cJ(12052, rx.m9);
            internal const string ErrorRpc = "Error";
            internal const string RequestMethod = "POST";
            internal const string RequestContentType = "application/json";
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
            internal const string FilterFirstFrom = "\\";
            internal const string FilterFirstTo = "\\\\";
            internal const string FilterSecondFrom = "\"";
            internal const string FilterSecondTo = "\\\"";
            internal const string FilterControlChars = "[\\u0000-\\u001f]";
            internal const string FilterControlCharFormat = "\\u{0:x4}";
        }
    }
}
