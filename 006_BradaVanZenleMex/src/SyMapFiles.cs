/*
 * Writes the map HTML pages held as resources into a SyMapResources folder and sets
 * browser-emulation registry values for a fixed set of executable names. SetFolder may choose the
 * parent folder beforehand; otherwise Export uses the folder of the executing assembly. Export
 * does its work once per process. It writes the registry values, creates the folder and an ICONS
 * subfolder, fills the path properties and overwrites the four HTML files. Errors are logged
 * rather than thrown.
 */
using Microsoft.Win32;
using BradaVan.Global.Tools;
using BradaVan.ZenleMex.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BradaVan.ZenleMex
{
    public static class SyMapFiles
    {
        /// <summary>
        /// Source tag passed to Log.WriteException for every error logged here.
        /// </summary>
        private static string ls = "SyMapFiles";

        /// <summary>
        /// The path properties stay null until Export reaches them; each is the resource folder
        /// plus a fixed file name.
        /// </summary>
        internal static string FpGoogleMaps { get; private set; }
        internal static string FpGoogleEarth123 { get; private set; }
        internal static string FpBingMaps { get; private set; }
        internal static string FpArcGisMaps { get; private set; }

        public static string FpIcons { get; private set; }

        /// <summary>
        /// Full resource folder path ending in a backslash, or null until SetFolder or Export sets
        /// it.
        /// </summary>
        private static string __syMapFolder = null;
        /// <summary>
        /// Set only after all four files are written, so an Export that fails part way is retried
        /// on the next call.
        /// </summary>
        private static bool __isHtmlFilesExported = false;

        /// <summary>
        /// The folder must not be null. A backslash is appended only when missing, so both C:\Data
        /// and C:\Data\ give C:\Data\SyMapResources\. Calling this after a successful Export
        /// changes nothing on disk, because Export then returns early.
        /// </summary>
        public static void SetFolder(string folder)
        {
            __syMapFolder = folder;
            if (!__syMapFolder.EndsWith("\\"))
                __syMapFolder += "\\";
            __syMapFolder += "SyMapResources\\";
        }

        /// <summary>
        /// Removes the SyMapResources subfolder of the given folder with all its contents; a
        /// missing folder is not an error. The cached export state is left as it is, so a later
        /// Export in the same process still returns early after a success.
        /// </summary>
        public static void DeleteSyMapResources(string appDataFolder)
        {
            appDataFolder = Path.Combine(appDataFolder, "SyMapResources");
            if (Directory.Exists(appDataFolder))
            {
                Directory.Delete(appDataFolder, true);
            }
        }

        internal static void Export()
        {
            try
            {
                // This early return limits registry writes and file copies to one successful run
                // per process.
                if (__isHtmlFilesExported)
                    return;

                // The registry values are written even when the folder setup below fails later.
                SetRegKeys();

                if (string.IsNullOrEmpty(__syMapFolder))
                {
                    // Cuts the assembly location at its last backslash, so C:\App\Lib.dll gives
                    // C:\App\SyMapResources\.
                    var assemblyPath = Assembly.GetExecutingAssembly().Location;
                    __syMapFolder = assemblyPath.Remove(assemblyPath.LastIndexOf("\\", StringComparison.Ordinal)) + "\\SyMapResources\\";
                }

                if (!Directory.Exists(__syMapFolder))
                {
                    Directory.CreateDirectory(__syMapFolder);
                }

                FpIcons = __syMapFolder + "ICONS\\";

                if (!Directory.Exists(FpIcons))
                {
                    Directory.CreateDirectory(FpIcons);
                }

                FpGoogleMaps = __syMapFolder + "GoogleMaps.html";
                FpGoogleEarth123 = __syMapFolder + "GoogleEarth123.html";
                FpBingMaps = __syMapFolder + "BingMaps.html";
                FpArcGisMaps = __syMapFolder + "ArcGISMaps.html";

                // WriteAllText overwrites existing files, so after an export the pages on disk
                // match the embedded resources.
                File.WriteAllText(FpGoogleMaps, Resources.GoogleMaps);
                File.WriteAllText(FpGoogleEarth123, Resources.GoogleEarth123);
                File.WriteAllText(FpBingMaps, Resources.BingMaps);
                File.WriteAllText(FpArcGisMaps, Resources.ArcGISMaps);
               
                __isHtmlFilesExported = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Opens the FEATURE_BROWSER_EMULATION key under both the normal path and the WOW6432Node
        /// path of each hive, then writes the DWORD 11000 under each listed executable name. Keys
        /// that do not exist are skipped through AddIfNotNull, because OpenSubKey returns null for
        /// them.
        /// </summary>
        private static void SetRegKeys()
        {
            try
            {
                // All keys are opened before any value is written; a failed open in the machine
                // hive, such as no write access to LocalMachine, is only logged and the
                // current-user keys are still written.
                List<RegistryKey> keys = new List<RegistryKey>();
                keys.AddIfNotNull(Registry.CurrentUser.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true));
                keys.AddIfNotNull(Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true));
                try
                {
                    keys.AddIfNotNull(Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true));
                    keys.AddIfNotNull(Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true));
                }
                catch (Exception ex)
                {
                    Log.WriteException(ls, ex);
                }

                // A failure while writing to one key goes to the outer catch and skips the
                // remaining keys.
                foreach (RegistryKey registryKey in keys)
                {
                    registryKey.SetValue("ClientHost.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("ServerHost.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("RIOSClient.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("CHW.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("SmartBugBase.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("SmartBugBaseLite.exe", 11000, RegistryValueKind.DWord);
                    registryKey.SetValue("SBMonitorWindows.exe", 11000, RegistryValueKind.DWord);

                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }
    }
}
