// Stand-in for ServerSync, the library that sends the server's configuration to its clients: it
// keeps the entries it is given and whether each is synchronised. Nothing goes over a network here.
using System.Collections.Generic;
using BepInEx.Configuration;

namespace ServerSync
{
    public class SyncedConfigEntry<T>
    {
        public ConfigEntry<T> SourceConfig;

        public bool SynchronizedConfig = true;
    }

    public class ConfigSync
    {
        public readonly List<object> allConfigs = new List<object>();

        public string DisplayName;

        public string CurrentVersion;

        public string MinimumRequiredVersion;

        public ConfigSync(string name)
        {
        }

        public object LockingConfig { get; private set; }

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            SyncedConfigEntry<T> synced = new SyncedConfigEntry<T> { SourceConfig = configEntry };
            allConfigs.Add(synced);
            return synced;
        }

        public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig)
        {
            LockingConfig = lockingConfig;
        }
    }
}
