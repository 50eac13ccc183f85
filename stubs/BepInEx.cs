// Stand-in for the mod loader (BepInEx), not the loader itself: the plugin base class, its attributes, the log,
// and the loader's start, which finds the plugin classes, orders them by dependency and starts each once per GUID.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            HardDependency = 1
        }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
        {
            this.DependencyGUID = DependencyGUID;
            this.Flags = Flags;
        }

        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }
    }

    public class PluginInfo
    {
        /// <summary>The path of the plugin's own dll.</summary>
        public string Location { get; internal set; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Info = new PluginInfo { Location = GetType().Assembly.Location };
            Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>()?.Name ?? GetType().Name);
        }

        public PluginInfo Info { get; }

        protected ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        public void LogInfo(object data) => Console.WriteLine($"[Info   :{SourceName,10}] {data}");

        public void LogWarning(object data) => Console.WriteLine($"[Warning:{SourceName,10}] {data}");
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        private static readonly ManualLogSource Log = new ManualLogSource("Loader");

        /// <summary>Starts the plugin classes of the dll at that path, after the plugins they depend on.</summary>
        public static List<BaseUnityPlugin> Start(string pluginPath) => Start(Assembly.LoadFrom(pluginPath).GetTypes());

        /// <summary>
        /// Starts the host's plugins (the content API and the spells plugin) and the given plugin classes:
        /// a class only once every plugin it depends on has started, one class per GUID (a later one is skipped
        /// with a warning), ties in the order of their full names.
        /// </summary>
        public static List<BaseUnityPlugin> Start(params Type[] pluginTypes)
        {
            List<Type> pending = typeof(Chainloader).Assembly.GetTypes().Concat(pluginTypes)
                .Where(type => type.GetCustomAttribute<BepInPlugin>() != null)
                .OrderBy(type => type.FullName, StringComparer.Ordinal).ToList();
            var loaded = new Dictionary<string, BaseUnityPlugin>();
            Type next;
            while ((next = pending.Find(type => type.GetCustomAttributes<BepInDependency>().All(dependency => loaded.ContainsKey(dependency.DependencyGUID)))) != null)
            {
                pending.Remove(next);
                BepInPlugin metadata = next.GetCustomAttribute<BepInPlugin>();
                if (loaded.TryGetValue(metadata.GUID, out BaseUnityPlugin first))
                {
                    Log.LogWarning($"Skipping {next.FullName}: {first.GetType().FullName} is already loaded under the GUID {metadata.GUID}");
                    continue;
                }
                Log.LogInfo($"Loading [{metadata.Name} {metadata.Version}] ({next.FullName})");
                loaded[metadata.GUID] = (BaseUnityPlugin)new GameObject(metadata.Name).AddComponent(next);
            }
            foreach (Type type in pending)
                Log.LogWarning($"Skipping {type.FullName}: a plugin it depends on is missing");
            return loaded.Values.ToList();
        }
    }
}
