/*
 * Loads and saves the map configuration as XML in the GPS settings file. Loading first creates an
 * empty file if none exists. It deserializes the file only when it contains an element named after
 * SyMapConfig. Otherwise it builds a default holding one Google Maps entry, writes it back and
 * logs a warning. Saving serializes to a string and writes it raw through an XmlWriter.
 */
using System;
using System.IO;
using System.Xml;
using BradaVan.RIOS.CHWCommon.Utilities;
using BradaVan.ZenleMex;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon;
using System.Xml.Serialization;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHW.GpsView
{
    class GpsViewHelper
    {
        internal static SyMapConfig GetGpsConfig()
        {
            string INI_FILE = CHWHelper.GpsSettingsFile;

            // Creating the file here lets ReadAllText below read an empty string instead of
            // failing on a missing file.
            if (!File.Exists(INI_FILE))
            {
                using (FileStream fs = File.Create(INI_FILE)) 
                {
                    fs.Close();
                }
            }

            string str = File.ReadAllText(INI_FILE);
            
            SyMapConfig obj = new SyMapConfig();
            
            // Empty files and files without a SyMapConfig element fail this test, so their
            // contents are replaced by the default instead of being parsed.
            if (str.Trim().Contains("<" + typeof(SyMapConfig).Name))
            {
               SyMapConfig.Deserialize(str, out obj);
            }
            else
            {
                MapConfig mapConfig = new MapConfig("Default Google Maps", SyMapType.GoogleMaps, true, true);
                obj.MapsToLoad.Add(mapConfig);
                // The default is saved at once, so the next load finds a valid configuration.
                SetGpsConfig(obj);
                Log.WriteWarning("GpsViewHelper", "SyMap not yet configured (or old configuration discarded). A default google maps is added to the list.");
            }
            return obj;
        }

        internal static void SetGpsConfig(SyMapConfig syMapConfig)
        {
            string xml;
            SyMapConfig.Serialize(syMapConfig, out xml);

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.NewLineOnAttributes = true;

            XmlWriter writer = XmlWriter.Create(CHWHelper.GpsSettingsFile, xmlSettings);
            // The text is written raw, exactly as the serializer produced it.
            writer.WriteRaw(xml);
            writer.Flush();
            writer.Close();
        }
    }
}
