// Stand-in for BepInEx, the loader that finds, creates and configures the plug-in: its folders, its
// settings file, a console log and the list of loaded plug-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The version argument is dropped here, whereas BepInEx parses it into a Version property.
        /// </summary>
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
        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }

        public ConfigFile Config { get; }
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
        /// <summary>
        /// Acceptable values and tags are dropped here, whereas BepInEx keeps them and checks
        /// values against the acceptable ones.
        /// </summary>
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

        /// <summary>
        /// Setting the value neither saves the file nor raises an event here, unlike BepInEx.
        /// </summary>
        public T Value { get; set; }
    }

    // A settings file: "[Section]" lines, each followed by its "Key = Value" lines.
    public class ConfigFile
    {
        private readonly string path;

        private readonly Dictionary<(string, string), object> entries = new Dictionary<(string, string), object>();

        // The file's values, then those of the entries bound since that it did not hold.
        private readonly Dictionary<(string section, string key), string> values = new Dictionary<(string, string), string>();

        public ConfigFile(string path)
        {
            this.path = path;
            string section = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Trim()) : Array.Empty<string>())
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                }
                else if (line.Contains('=') && !line.StartsWith("#"))
                {
                    string[] pair = line.Split('=', 2);
                    values[(section, pair[0].Trim())] = pair[1].Trim();
                }
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            if (!entries.TryGetValue((section, key), out object entry))
            {
                if (values.TryGetValue((section, key), out string text))
                {
                    entry = new ConfigEntry<T>((T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture), configDescription);
                }
                else
                {
                    entry = new ConfigEntry<T>(defaultValue, configDescription);
                    values[(section, key)] = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // The file is rewritten only when a key is new, and without descriptions,
                    // which BepInEx writes as comments.
                    File.WriteAllLines(path, values.GroupBy(value => value.Key.section).SelectMany(group => group.Select(value => $"{value.Key.key} = {value.Value}").Prepend($"[{group.Key}]").Append("")));
                }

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

        /// <summary>
        /// Messages go straight to the console here, not through BepInEx's log listeners.
        /// </summary>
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
