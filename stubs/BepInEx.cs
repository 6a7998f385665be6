// Stand-in for BepInEx, the loader that finds, creates and configures the plug-in: its folders, an
// in-memory configuration, a console log and the list of loaded plug-ins.
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
        }

        public string GUID { get; }

        public string Name { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; } = new ConfigFile();
    }

    public static class Paths
    {
        // The host sets the root; the other folders lie under it.
        public static string BepInExRootPath { get; set; } = "BepInEx";

        public static string ConfigPath => Path.Combine(BepInExRootPath, "config");

        public static string PluginPath => Path.Combine(BepInExRootPath, "plugins");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description, object acceptableValues = null, params object[] tags)
        {
            Description = description;
        }

        public string Description { get; }
    }

    public class ConfigEntry<T>
    {
        public ConfigEntry(T value, ConfigDescription description)
        {
            Value = value;
            Description = description;
        }

        public ConfigDescription Description { get; }

        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly Dictionary<(string, string), object> entries = new Dictionary<(string, string), object>();

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            if (!entries.TryGetValue((section, key), out object entry))
            {
                entry = new ConfigEntry<T>(defaultValue, configDescription);
                entries[(section, key)] = entry;
            }

            return (ConfigEntry<T>)entry;
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public string SourceName { get; }

        private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{SourceName,10}] {data}");

        public void LogDebug(object data) => Log("Debug", data);

        public void LogInfo(object data) => Log("Info", data);

        public void LogWarning(object data) => Log("Warning", data);

        public void LogError(object data) => Log("Error", data);
    }

    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }
}

namespace BepInEx.Bootstrap
{
    public class PluginInfo
    {
        public BepInPlugin Metadata { get; set; }

        public string Location { get; set; }
    }

    public static class Chainloader
    {
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
    }
}
