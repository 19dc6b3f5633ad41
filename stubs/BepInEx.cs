// Stands in for the BepInEx loader, logging to the console, and HarmonyX's PatchAll(Type).
using System;
using HarmonyLib;

namespace BepInEx {
    public class BepInPlugin : Attribute {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour {
        protected ManualLogSource Logger = new();

        // The loader gives the path of the plugin's own assembly.
        protected PluginInfo Info => new() { Location = GetType().Assembly.Location };
    }

    public class ManualLogSource {
        public void LogWarning(object data) => Console.WriteLine($"[Warning] {data}");

        public void LogError(object data) => Console.WriteLine($"[Error] {data}");
    }

    public class PluginInfo {
        public string Location;
    }
}

namespace HarmonyLib {
    public static class HarmonyXExtensions {
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}
