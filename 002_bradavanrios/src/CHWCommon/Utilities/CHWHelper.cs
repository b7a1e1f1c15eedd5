/*
 * Builds per-user file paths under the roaming ApplicationData folder and moves data out of an
 * older folder. RiosClientAppDataFolder creates its folder on every read if it is missing, so the
 * config and GPS path properties always point into an existing folder. MoveOldFiles copies over
 * only top-level files whose names are not already present in the new folder, and then deletes the
 * old folder. Any exception is logged and not rethrown.
 */
using System;
using System.IO;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHWCommon.Utilities
{
    public class CHWHelper
    {
        ///<summary>Move files from the old rios app data folder to the new one</summary>
        public static void MoveOldFiles()
        {
            try
            {
                // Returns early when there is no old folder, so repeat calls after a successful
                // move do nothing.
                if (Directory.Exists(OldRiosAppDataFolder) == false)
                {
                    return;
                }

                String[] files;

                files = Directory.GetFiles(OldRiosAppDataFolder);
                foreach (String f in files)
                {
                    String nf;

                    nf = RiosClientAppDataFolder + @"\" + Path.GetFileName(f);
                    // An existing file in the new folder takes precedence, and the old copy is not
                    // moved.
                    if (File.Exists(nf) == false)
                    {
                        File.Move(f, nf);
                    }
                }
                // The delete is recursive, so files skipped above and any subfolders, which
                // GetFiles does not list, are removed with the old folder.
                Directory.Delete(OldRiosAppDataFolder, true);
            }
            catch( Exception ex)
            {
                // A failure partway through leaves the files moved so far in the new folder and
                // the rest in the old one; the old folder then still exists, so a later call
                // starts again.
                Log.WriteException("CHWHelper", ex);
            }
        }

        ///<summary>Gets the file path of the local rios config file</summary>
        public static String RiosLocalConfigFile
        {
            get
            {
                return String.Format(@"{0}\RiosLocalConfig.xml", RiosClientAppDataFolder);
            }
        }

        ///<summary>Gets the file path of the gps settings</summary>
        public static String GpsSettingsFile
        {
            get
            {
                return String.Format(@"{0}\GpsSettings.xml", RiosClientAppDataFolder);
            }
        }

        ///<summary>Gets the folder path of the user app data folder</summary>
        public static String RiosClientAppDataFolder
        {
            get
            {
                String path;

                // The folder is created on demand, so reading this property can touch the file
                // system.
                path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BradaVan\RIOSClient";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static String OldRiosAppDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RIOS";
            }
        }

    }
}
