// The call proxies of the obfuscated code: `X.cJ(args..., X.f)` calls the target held in field f of X.
// rx stands for the hidden strings: it gives each offset one stable value of its own and decodes nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using Mono.Cecil;
using Mono.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

internal static class rx
{
    internal static readonly Func<int, string> m9 = offset => "rx" + offset;
    internal static string cJ(int offset, Func<int, string> f) => f(offset);
}

internal static class n4
{
    internal static readonly Action Uv = () => { };
    internal static readonly Action EJ5 = ZalleVan.FileHandler.BanlistCreate;
    internal static readonly Action MJ0 = ZalleVan.FileHandler.WhitelistCreate;
    internal static readonly Action GJy = ZalleVan.FileHandler.GreyListCreate;
    internal static readonly Action AJC = ZalleVan.FileHandler.GetModList;
    internal static readonly Action I4Y = Application.Quit;
    internal static void cJ(Action f) => f();
}

internal static class VJ8
{
    internal static readonly Func<Assembly, string, Harmony> mJT = (assembly, id) =>
    {
        Harmony harmony = new Harmony(id);
        harmony.PatchAll(assembly);
        return harmony;
    };
    internal static Harmony cJ(Assembly assembly, string id, Func<Assembly, string, Harmony> f) => f(assembly, id);
}

internal static class YJ1
{
    internal static readonly Func<Assembly> BJL = Assembly.GetExecutingAssembly;
    internal static Assembly cJ(Func<Assembly> f) => f();
}

internal static class VJX
{
    internal static readonly Action<object> CJn = UnityEngine.Debug.Log;
    internal static void cJ(object message, Action<object> f) => f(message);
}

internal static class hh
{
    internal static readonly Func<GraphicsDeviceType> FY = () => SystemInfo.graphicsDeviceType;
    internal static GraphicsDeviceType cJ(Func<GraphicsDeviceType> f) => f();
}

internal static class UU
{
    internal static readonly Func<string> oi = () => Paths.PluginPath;
    internal static readonly Func<string> uC = () => Environment.NewLine;
    internal static readonly Func<string> g4j = () => Environment.UserName;
    internal static string cJ(Func<string> f) => f();
}

internal static class pa
{
    internal static readonly Func<string, string, string> ug = string.Concat;
    internal static string cJ(string a, string b, Func<string, string, string> f) => f(a, b);
}

internal static class b7
{
    internal static readonly Func<string, string, string, string> CK = string.Concat;
    internal static string cJ(string a, string b, string c, Func<string, string, string, string> f) => f(a, b, c);
}

internal static class D4F
{
    internal static readonly Func<string, string, string, string, string> M4s = string.Concat;
    internal static string cJ(string a, string b, string c, string d, Func<string, string, string, string, string> f) => f(a, b, c, d);
}

internal static class Q4V
{
    internal static readonly Func<string, object, string> p4k = string.Format;
    internal static string cJ(string format, object arg, Func<string, object, string> f) => f(format, arg);
}

internal static class WJQ
{
    internal static readonly Func<string, DirectoryInfo> IJB = Directory.CreateDirectory;
    internal static DirectoryInfo cJ(string path, Func<string, DirectoryInfo> f) => f(path);
}

internal static class PJG
{
    internal static readonly Action<string> jJg = (Action<string>)Delegate.CreateDelegate(typeof(Action<string>), typeof(ZalleVan.ZalleVan).GetMethod("Msg", BindingFlags.NonPublic | BindingFlags.Static));
    internal static readonly Action<string> kJU = File.Delete;
    internal static void cJ(string s, Action<string> f) => f(s);
}

internal static class EJ7
{
    internal static readonly Func<UnityEngine.Object, UnityEngine.Object, bool> FJK = (x, y) => x != y;
    internal static readonly Func<UnityEngine.Object, UnityEngine.Object, bool> b4q = (x, y) => x == y;
    internal static bool cJ(UnityEngine.Object x, UnityEngine.Object y, Func<UnityEngine.Object, UnityEngine.Object, bool> f) => f(x, y);
}

internal static class kJf
{
    internal static readonly Func<Process[]> SJH = Process.GetProcesses;
    internal static Process[] cJ(Func<Process[]> f) => f();
}

internal static class AB
{
    internal static readonly Func<object, string> LJe = o => ((Process)o).ProcessName;
    internal static readonly Func<object, string> yJJ = o => ((string)o).ToLower();
    internal static readonly Func<object, string> L40 = o => ((StreamReader)o).ReadToEnd();
    internal static readonly Func<object, string> O4p = o => ((Player)o).GetPlayerName();
    internal static readonly Func<object, string> p4v = o => ((MemberReference)o).FullName;
    internal static readonly Func<object, string> W43 = o => ((Type)o).FullName;
    internal static string cJ(object o, Func<object, string> f) => f(o);
}

internal static class wJv
{
    internal static readonly Func<string, string, bool> rJ9 = (s, value) => s.Contains(value);
    internal static bool cJ(string s, string value, Func<string, string, bool> f) => f(s, value);
}

internal static class Lz
{
    internal static readonly Action<Process> tJa = process => process.Kill();
    internal static void cJ(Process process, Action<Process> f) => f(process);
}

internal static class cJm
{
    internal static readonly Func<ZNetView, ZDO> XJW = view => view.GetZDO();
    internal static ZDO cJ(ZNetView view, Func<ZNetView, ZDO> f) => f(view);
}

internal static class TJr
{
    internal static readonly Func<ZDO, string, int, int> sJ6 = (zdo, name, value) => zdo.GetInt(name, value);
    internal static int cJ(ZDO zdo, string name, int value, Func<ZDO, string, int, int> f) => f(zdo, name, value);
}

internal static class oJh
{
    internal static readonly Action<ZDO, string, int> oJY = (zdo, name, value) => zdo.Set(name, value);
    internal static void cJ(ZDO zdo, string name, int value, Action<ZDO, string, int> f) => f(zdo, name, value);
}

internal static class bJj
{
    internal static readonly Func<ZDO, string, bool, bool> IJD = (zdo, name, value) => zdo.GetBool(name, value);
    internal static bool cJ(ZDO zdo, string name, bool value, Func<ZDO, string, bool, bool> f) => f(zdo, name, value);
}

internal static class uy
{
    internal static readonly Func<Player, bool> LJq = player => player.InGodMode();
    internal static readonly Func<Player, bool> sJl = player => player.NoCostCheat();
    internal static readonly Func<Player, bool> nJO = player => player.InDebugFlyMode();
    internal static bool cJ(Player player, Func<Player, bool> f) => f(player);
}

internal static class cJV
{
    internal static readonly Func<Player, float> QJk = player => player.GetMaxCarryWeight();
    internal static readonly Func<Player, float> kJF = player => player.GetMaxHealth();
    internal static readonly Func<Player, float> GJs = player => player.GetMaxStamina();
    internal static float cJ(Player player, Func<Player, float> f) => f(player);
}

internal static class NJI
{
    internal static readonly Func<GameCamera> tJt = () => GameCamera.instance;
    internal static GameCamera cJ(Func<GameCamera> f) => f();
}

internal static class HJZ
{
    internal static readonly Action<Behaviour, bool> JJA = (behaviour, value) => behaviour.enabled = value;
    internal static void cJ(Behaviour behaviour, bool value, Action<Behaviour, bool> f) => f(behaviour, value);
}

internal static class PJp
{
    internal static readonly Action<CursorLockMode> WJo = value => Cursor.lockState = value;
    internal static void cJ(CursorLockMode value, Action<CursorLockMode> f) => f(value);
}

internal static class mJR
{
    internal static readonly Action<bool> qJN = value => Cursor.visible = value;
    internal static void cJ(bool value, Action<bool> f) => f(value);
}

internal static class wJP
{
    internal static readonly Action<Color> cJ3 = value => GUI.backgroundColor = value;
    internal static void cJ(Color value, Action<Color> f) => f(value);
}

internal static class MJS
{
    internal static readonly Func<Color> YJc = () => Color.black;
    internal static readonly Func<Color> a4e = () => Color.red;
    internal static Color cJ(Func<Color> f) => f();
}

internal static class DJi
{
    internal static readonly Func<int> KJu = () => Screen.width;
    internal static readonly Func<int> QJd = () => Screen.height;
    internal static int cJ(Func<int> f) => f();
}

internal static class J4y
{
    internal static readonly Func<GUISkin> f4Q = () => GUI.skin;
    internal static GUISkin cJ(Func<GUISkin> f) => f();
}

internal static class Q4B
{
    internal static readonly Func<GUISkin, GUIStyle> r4G = skin => skin.label;
    internal static GUIStyle cJ(GUISkin skin, Func<GUISkin, GUIStyle> f) => f(skin);
}

internal static class W4U
{
    internal static readonly Action<GUIStyle, int> C4C = (style, value) => style.fontSize = value;
    internal static void cJ(GUIStyle style, int value, Action<GUIStyle, int> f) => f(style, value);
}

internal static class e47
{
    internal static readonly Action<GUIStyle, FontStyle> n4K = (style, value) => style.fontStyle = value;
    internal static void cJ(GUIStyle style, FontStyle value, Action<GUIStyle, FontStyle> f) => f(style, value);
}

internal static class k4W
{
    internal static readonly Action<GUIStyle, TextAnchor> J4r = (style, value) => style.alignment = value;
    internal static void cJ(GUIStyle style, TextAnchor value, Action<GUIStyle, TextAnchor> f) => f(style, value);
}

internal static class e4f
{
    internal static readonly Func<GUIStyle, GUIStyleState> j4H = style => style.normal;
    internal static readonly Func<GUIStyle, GUIStyleState> P4m = style => style.hover;
    internal static GUIStyleState cJ(GUIStyle style, Func<GUIStyle, GUIStyleState> f) => f(style);
}

internal static class t4a
{
    internal static readonly Action<GUIStyleState, Color> Q4g = (state, value) => state.textColor = value;
    internal static void cJ(GUIStyleState state, Color value, Action<GUIStyleState, Color> f) => f(state, value);
}

internal static class L46
{
    internal static readonly Func<Rect, string, GUIStyle, bool> L4h = GUI.Button;
    internal static bool cJ(Rect position, string text, GUIStyle style, Func<Rect, string, GUIStyle, bool> f) => f(position, text, style);
}

internal static class Lf
{
    internal static readonly Func<string, string, string, string> tH = (s, oldValue, newValue) => s.Replace(oldValue, newValue);
    internal static string cJ(string s, string oldValue, string newValue, Func<string, string, string, string> f) => f(s, oldValue, newValue);
}

internal static class Lr
{
    internal static readonly Func<string, string, bool> B6 = (a, b) => a == b;
    internal static readonly Func<string, string, bool> Q4x = (a, b) => a != b;
    internal static bool cJ(string a, string b, Func<string, string, bool> f) => f(a, b);
}

internal static class gJ2
{
    internal static readonly Func<TypeDefinition, Collection<CustomAttribute>> oJb = type => type.CustomAttributes;
    internal static Collection<CustomAttribute> cJ(TypeDefinition type, Func<TypeDefinition, Collection<CustomAttribute>> f) => f(type);
}

internal static class PJz
{
    internal static readonly Func<CustomAttribute, TypeReference> w4P = attribute => attribute.AttributeType;
    internal static readonly Func<TypeDefinition, TypeReference> j4M = type => type.BaseType;
    internal static TypeReference cJ(CustomAttribute attribute, Func<CustomAttribute, TypeReference> f) => f(attribute);
    internal static TypeReference cJ(TypeDefinition type, Func<TypeDefinition, TypeReference> f) => f(type);
}

internal static class D4J
{
    internal static readonly Func<TypeReference, TypeDefinition> z44 = type => type.Resolve();
    internal static TypeDefinition cJ(TypeReference type, Func<TypeReference, TypeDefinition> f) => f(type);
}

internal static class D49
{
    internal static readonly Func<string, WebRequest> j41 = WebRequest.Create;
    internal static WebRequest cJ(string address, Func<string, WebRequest> f) => f(address);
}

internal static class w4L
{
    internal static readonly Action<HttpWebRequest, DecompressionMethods> a48 = (request, value) => request.AutomaticDecompression = value;
    internal static void cJ(HttpWebRequest request, DecompressionMethods value, Action<HttpWebRequest, DecompressionMethods> f) => f(request, value);
}

internal static class l4T
{
    internal static readonly Func<WebRequest, WebResponse> Y4X = request => request.GetResponse();
    internal static WebResponse cJ(WebRequest request, Func<WebRequest, WebResponse> f) => f(request);
}

internal static class k4n
{
    internal static readonly Func<WebResponse, Stream> y45 = response => response.GetResponseStream();
    internal static Stream cJ(WebResponse response, Func<WebResponse, Stream> f) => f(response);
}

internal static class q4D
{
    internal static readonly Func<Component, Transform> X4l = component => component.transform;
    internal static Transform cJ(Component component, Func<Component, Transform> f) => f(component);
}

internal static class G4I
{
    internal static readonly Func<Transform, Vector3> v4t = transform => transform.position;
    internal static Vector3 cJ(Transform transform, Func<Transform, Vector3> f) => f(transform);
}

internal static class R8
{
    internal static readonly Func<ZRoutedRpc> MT = () => ZRoutedRpc.instance;
    internal static ZRoutedRpc cJ(Func<ZRoutedRpc> f) => f();
}

internal static class cX
{
    internal static readonly Func<object, long> Bn = o => ((ZRoutedRpc)o).GetServerPeerID();
    internal static readonly Func<object, long> O4o = o => ((Player)o).GetPlayerID();
    internal static long cJ(object o, Func<object, long> f) => f(o);
}

internal static class L4Z
{
    internal static readonly Action<ZRoutedRpc, long, string, object[]> T4A = (rpc, target, method, parameters) => rpc.InvokeRoutedRPC(target, method, parameters);
    internal static void cJ(ZRoutedRpc rpc, long target, string method, object[] parameters, Action<ZRoutedRpc, long, string, object[]> f) => f(rpc, target, method, parameters);
}

internal static class N2
{
    internal static readonly Action<object, string> i4O = (o, value) => ((ZPackage)o).Write(value);
    internal static void cJ(object o, string value, Action<object, string> f) => f(o, value);
}

internal static class M4R
{
    internal static readonly Func<BaseUnityPlugin, ConfigFile> s4N = plugin => plugin.Config;
    internal static ConfigFile cJ(BaseUnityPlugin plugin, Func<BaseUnityPlugin, ConfigFile> f) => f(plugin);
}

internal static class h4S
{
    internal static readonly Func<string, ManualLogSource> k4c = BepInEx.Logging.Logger.CreateLogSource;
    internal static ManualLogSource cJ(string name, Func<string, ManualLogSource> f) => f(name);
}
