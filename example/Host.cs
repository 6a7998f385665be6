// The example host: does the part of BepInEx, Unity and the game's network for one run of the plug-in,
// as a dedicated server or as a client. What the plug-in sends, logs, writes to chat or draws shows on
// standard output; incoming routed calls are read from standard input, one a line:
//   <sender peer id> <host name> <RPC name> [value|value|...]
// ("true" and "false" are read as booleans, anything else as text). "click" clicks the overlay's button.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BepInEx;
using BepInEx.Bootstrap;
using Mono.Cecil;
using UnityEngine;
using UnityEngine.Rendering;

public class HostSocket : ISocket
{
    private readonly string hostName;

    public HostSocket(string hostName)
    {
        this.hostName = hostName;
    }

    public string GetHostName() => hostName;
}

public static class Host
{
    public const long ServerId = 1;

    public const long ClientId = 2;

    public static ZalleVan.ZalleVan Plugin;

    public static Game Game;

    public static void Main(string[] args)
    {
        if (args.Length != 2 || (args[0] != "server" && args[0] != "client"))
        {
            Console.WriteLine("usage: (server|client) <BepInEx folder>");
            Environment.Exit(2);
        }

        Start(args[0] == "server", args[1]);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Add(line);
            }

            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!Application.QuitCalled && !lines.IsCompleted)
        {
            while (lines.TryTake(out string line))
            {
                try
                {
                    Deliver(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[host] " + e.GetBaseException().Message);
                }
            }

            Frame();
            Thread.Sleep(16);
        }
    }

    // Loads the plug-in as BepInEx does and starts the game as a dedicated server or a client.
    public static void Start(bool server, string folder)
    {
        Paths.BepInExRootPath = Path.GetFullPath(folder);
        Directory.CreateDirectory(Paths.PluginPath);
        SystemInfo.graphicsDeviceType = server ? GraphicsDeviceType.Null : GraphicsDeviceType.Vulkan;
        ZNet.m_isServer = server;
        ZNet.m_world = new World { m_name = "Meadows" };
        ZNet.m_ServerName = "Example server";
        GameObject world = new GameObject();
        ZNet.instance = world.AddComponent<ZNet>();
        // The game's admins, one host name a line.
        string admins = Path.Combine(Paths.BepInExRootPath, "adminlist.txt");
        if (File.Exists(admins))
        {
            ZNet.instance.m_adminList.AddRange(File.ReadAllLines(admins).Select(line => line.Trim()).Where(line => line.Length > 0));
        }

        ZRoutedRpc.instance = new ZRoutedRpc(server ? ServerId : ClientId);
        Chat.m_instance = world.AddComponent<Chat>();
        GameCamera.instance = world.AddComponent<GameCamera>();
        Player.m_localPlayer = null;
        if (!server)
        {
            ZNet.instance.m_serverPeer = new ZNetPeer { m_uid = ServerId, m_rpc = new ZRpc(new HostSocket("server")) };
            GameObject playerObject = new GameObject();
            Player player = playerObject.AddComponent<Player>();
            player.m_nview = playerObject.AddComponent<ZNetView>();
            playerObject.AddComponent<PlayerController>();
            Player.m_localPlayer = player;
        }

        Plugin = new GameObject().AddComponent<ZalleVan.ZalleVan>();
        BepInPlugin metadata = typeof(ZalleVan.ZalleVan).GetCustomAttribute<BepInPlugin>();
        Chainloader.PluginInfos[metadata.GUID] = new PluginInfo { Metadata = metadata, Location = Path.Combine(Paths.PluginPath, Path.GetFileName(typeof(ZalleVan.ZalleVan).Assembly.Location)) };
        // The other plug-ins, as the chain loader finds them: each plugins/ DLL's BepInPlugin types, read without loading it.
        foreach (string dll in Directory.GetFiles(Paths.PluginPath, "*.dll", SearchOption.AllDirectories))
        {
            try
            {
                using ModuleDefinition module = ModuleDefinition.ReadModule(dll);
                foreach (CustomAttribute attribute in module.Types.SelectMany(type => type.CustomAttributes).Where(attribute => attribute.AttributeType.FullName == typeof(BepInPlugin).FullName))
                {
                    string[] values = attribute.ConstructorArguments.Select(argument => (string)argument.Value).ToArray();
                    Chainloader.PluginInfos[values[0]] = new PluginInfo { Metadata = new BepInPlugin(values[0], values[1], values[2]), Location = dll };
                }
            }
            catch (BadImageFormatException)
            {
                // Not a .NET assembly: the chain loader passes it by.
            }
        }

        Message("Awake");
        Message("Start");
        Game = world.AddComponent<Game>();
        Game.Start();
        if (server)
        {
            world.AddComponent<ZoneSystem>().Start();
        }
        else
        {
            Game._RequestRespawn();
        }
    }

    // One frame of the game loop: what Unity calls on the plug-in each frame, then its due invokes.
    public static void Frame()
    {
        Message("LateUpdate");
        Message("OnGUI");
        MonoBehaviour.AdvanceTime(1f / 60f);
    }

    // Hands an incoming line from a peer to the routed calls, as the network would.
    public static void Deliver(string line)
    {
        if (line.Trim() == "click")
        {
            GUI.QueueClick();
            return;
        }

        string[] parts = line.Trim().Split(' ', 4);
        long sender = long.Parse(parts[0]);
        if (ZNet.instance.GetPeer(sender) == null)
        {
            ZNet.instance.m_peers.Add(new ZNetPeer { m_uid = sender, m_rpc = new ZRpc(new HostSocket(parts[1])), m_playerName = parts[1] });
        }

        ZPackage package = new ZPackage();
        foreach (string value in parts.Length > 3 ? parts[3].Split('|') : Array.Empty<string>())
        {
            if (value == "true" || value == "false")
            {
                package.Write(value == "true");
            }
            else
            {
                package.Write(value);
            }
        }

        ZRoutedRpc.instance.HandleRoutedRPC(sender, parts[2], package);
    }

    public static void Message(string name)
    {
        typeof(ZalleVan.ZalleVan).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Plugin, null);
    }
}
