// Stand-in for the game's own types that the plug-in calls or patches: its network (peers, routed
// calls and packages), the player, chat, map and the things that take damage. The host fills them in.
// The methods that the plug-in patches stay real methods, never inlined, so that Harmony can patch them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public interface ISocket
{
    string GetHostName();
}

public class ZPackage
{
    /// <summary>
    /// Values are kept as objects in write order rather than as bytes as in the game, so reading
    /// with the wrong type throws an invalid cast.
    /// </summary>
    private readonly List<object> values = new List<object>();

    private int read;

    public void Write(string data) => values.Add(data);

    public void Write(bool data) => values.Add(data);

    public string ReadString() => (string)Read();

    public bool ReadBool() => (bool)Read();

    private object Read()
    {
        if (read >= values.Count)
        {
            throw new System.IO.EndOfStreamException("Read past the end of the package");
        }

        return values[read++];
    }

    public int Size() => values.Count;

    // The values as they go on the wire, in order, split by '|'.
    public override string ToString() => string.Join("|", values.Select(value => value is bool flag ? (flag ? "true" : "false") : value));
}

public class ZRpc
{
    public ISocket m_socket;

    public ZRpc(ISocket socket)
    {
        m_socket = socket;
    }

    public ISocket GetSocket() => m_socket;

    public void Invoke(string method, params object[] parameters)
    {
        Console.WriteLine($"[rpc -> {m_socket.GetHostName()}] {method} {string.Join("|", parameters)}");
    }
}

public class ZNetPeer
{
    public long m_uid;

    public ZRpc m_rpc;

    public string m_playerName;
}

public class World
{
    public string m_name;
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;

    public static bool m_isServer;

    public static World m_world;

    public static string m_ServerName;

    public List<string> m_adminList = new List<string>();

    public List<ZNetPeer> m_peers = new List<ZNetPeer>();

    public ZNetPeer m_serverPeer;

    public ZNetPeer GetPeer(long uid) => m_peers.Find(peer => peer.m_uid == uid);

    public ZNetPeer GetServerPeer() => m_serverPeer;

    public void Disconnect(ZNetPeer peer)
    {
        m_peers.Remove(peer);
        Console.WriteLine("[net] disconnected " + peer.m_rpc.GetSocket().GetHostName());
    }
}

public class ZRoutedRpc
{
    public static ZRoutedRpc instance;

    public long m_id;

    private readonly Dictionary<string, Action<long, object[]>> functions = new Dictionary<string, Action<long, object[]>>();

    public ZRoutedRpc(long id)
    {
        m_id = id;
    }

    public void Register<T>(string name, Action<long, T> f)
    {
        functions[name] = (sender, parameters) => f(sender, (T)parameters[0]);
    }

    public long GetServerPeerID() => ZNet.m_isServer ? m_id : ZNet.instance.GetServerPeer().m_uid;

    public void InvokeRoutedRPC(long targetPeerID, string methodName, params object[] parameters)
    {
        if (targetPeerID == m_id)
        {
            HandleRoutedRPC(m_id, methodName, parameters);
            return;
        }

        Console.WriteLine($"[routed -> {targetPeerID}] {methodName} {string.Join(" ", parameters)}");
    }

    // A call that came in from a peer.
    public void HandleRoutedRPC(long sender, string methodName, params object[] parameters)
    {
        if (functions.TryGetValue(methodName, out Action<long, object[]> function))
        {
            function(sender, parameters);
            return;
        }

        Console.WriteLine("[routed] no handler for " + methodName);
    }
}

public class ZDO
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public int GetInt(string name, int defaultValue = 0) => values.TryGetValue(name, out object value) ? (int)value : defaultValue;

    public bool GetBool(string name, bool defaultValue = false) => values.TryGetValue(name, out object value) ? (bool)value : defaultValue;

    public void Set(string name, int value) => values[name] = value;
}

public class ZNetView : MonoBehaviour
{
    public ZDO m_zdo = new ZDO();

    public bool m_owner = true;

    public ZDO GetZDO() => m_zdo;

    public bool IsOwner() => m_owner;
}

public class HitData
{
    public DamageTypes m_damage;

    public struct DamageTypes
    {
        public float m_damage;

        public float m_chop;

        // The chop damage is a tool's and is not counted, as in the game.
        public float GetTotalDamage() => m_damage;
    }
}

public class Character : MonoBehaviour
{
    public ZNetView m_nview;

    public float m_health = 100f;

    public float m_maxHealth = 100f;

    public bool m_godMode;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage() + hit.m_damage.m_chop;

    public bool InGodMode() => m_godMode;

    public float GetMaxHealth() => m_maxHealth;
}


public class Player : Character
{
    public static Player m_localPlayer;

    public bool m_debugFly;

    public bool m_ghostMode;

    public bool m_noPlacementCost;

    public float m_maxCarryWeight = 300f;

    public float m_maxStamina = 100f;

    public float m_stamina = 100f;

    public bool NoCostCheat() => m_noPlacementCost;

    public bool InDebugFlyMode() => m_debugFly;

    public float GetMaxCarryWeight() => m_maxCarryWeight;

    public float GetMaxStamina() => m_maxStamina;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UseStamina(float v) => m_stamina -= v;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ConsumeItem(Inventory inventory, ItemDrop.ItemData item) => inventory.m_items.Remove(item);
}

public class PlayerController : MonoBehaviour
{
}

public class GameCamera : MonoBehaviour
{
    public static GameCamera instance;

    public bool m_freeFly;
}

public class Inventory
{
    public List<ItemDrop.ItemData> m_items = new List<ItemDrop.ItemData>();
}

public class ItemDrop : MonoBehaviour
{
    public class ItemData
    {
        public SharedData m_shared;

        public long m_crafterID;

        public string m_crafterName = "";

        public class SharedData
        {
            public string m_name;
        }
    }
}

public class Talker
{
    public enum Type
    {
        Normal
    }
}

public class GuiInputField
{
    public string text = "";
}

public class Chat : MonoBehaviour
{
    public static Chat m_instance;

    public static Chat instance => m_instance;

    public GuiInputField m_input = new GuiInputField();

    public void AddString(string user, string text, Talker.Type type)
    {
        // This prints a line, whereas the game adds the text to the chat window.
        Console.WriteLine($"[chat] {user} {text}");
    }

    // Sends what the player typed.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InputText()
    {
        Console.WriteLine("[chat] says: " + m_input.text);
    }
}

public class Game : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // This only prints a line, whereas in the game this method starts the session.
        Console.WriteLine("[game] started");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void _RequestRespawn()
    {
        // This only prints a line, whereas in the game this spawns the local player.
        Console.WriteLine("[game] player spawned");
    }
}

public class ZoneSystem : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        Console.WriteLine("[zones] started");
    }
}

public class Minimap : MonoBehaviour
{
    public bool m_exploredAll;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExploreAll() => m_exploredAll = true;
}

public class WearNTear : MonoBehaviour
{
    public float m_health = 100f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage();
}

public class TreeLog : MonoBehaviour
{
    public float m_health = 100f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage() + hit.m_damage.m_chop;
}

public class TreeBase : MonoBehaviour
{
    public float m_health = 100f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage() + hit.m_damage.m_chop;
}

public class MineRock5 : MonoBehaviour
{
    public float m_health = 100f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage() + hit.m_damage.m_chop;
}

public class Destructible : MonoBehaviour
{
    public float m_health = 100f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Damage(HitData hit) => m_health -= hit.m_damage.GetTotalDamage() + hit.m_damage.m_chop;
}
