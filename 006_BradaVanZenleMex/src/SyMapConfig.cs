/*
 * Holds the whole map configuration: the list of maps to load plus the Google, Bing, SMTP and
 * my-location settings, and converts it to and from XML with DataContractSerializer. Adding a map
 * through AddMapConfig, and any later change that the map reports, raise one SyMapConfigChanged
 * event. After loading, an OnDeserialized hook re-subscribes to the loaded maps, because event
 * links are not serialized. Clone builds a deep copy through the copy constructor, and Deserialize
 * first renames m_-prefixed elements, then fills in missing settings objects and zero coordinates
 * with defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BradaVan.ZenleMex
{
    /// <summary>
    /// With Serializable, DataContractSerializer writes every field of this class, public or
    /// private, except those marked NonSerialized.
    /// </summary>
    [Serializable]
    public class SyMapConfig
    {
        /// <summary>
        /// Left out of serialization, so a loaded object has IsUserSetting false until a caller
        /// sets it.
        /// </summary>
        [NonSerialized]
        private bool _isUserSetting;
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so handlers
        /// are never written out and a loaded object starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SyMapConfigChanged;

        // List of maps to load
        [XmlElement(ElementName = "MapsToLoad", Namespace = "BradaVan.ZenleMex", IsNullable = false)]
        public BindingList<MapConfig> MapsToLoad = new BindingList<MapConfig>();

        /// <summary>
        /// When data lacks this member it loads as null, and Deserialize then replaces it with a
        /// new default object; the same holds for the three members below.
        /// </summary>
        [OptionalField]
        [XmlElement(ElementName = "GoogleMapsKeysConfig", Namespace = "BradaVan.ZenleMex", Type = typeof(GoogleMapsKeysConfig), IsNullable = false)]
        public GoogleMapsKeysConfig GoogleMapsKeysConfig = new GoogleMapsKeysConfig();

        [OptionalField]
        [XmlElement(ElementName = "BingMapsKeysConfig", Namespace = "BradaVan.ZenleMex", Type = typeof(BingMapsKeysConfig), IsNullable = false)]
        public BingMapsKeysConfig BingMapsKeysConfig = new BingMapsKeysConfig();

        [OptionalField]
        [XmlElement(ElementName = "SyMapSmtpParams", Namespace = "BradaVan.ZenleMex", Type = typeof(SyMapSmtpParams), IsNullable = false)]
        public SyMapSmtpParams SyMapSmtpParams = new SyMapSmtpParams();

        [OptionalField]
        [XmlElement(ElementName = "MyLocationSettings", Namespace = "BradaVan.ZenleMex", Type = typeof(SyMapMyLocationSettings), IsNullable = false)]
        public SyMapMyLocationSettings MyLocationSettings = new SyMapMyLocationSettings();

        public SyMapConfig()
        {
        }

        /// <summary>
        /// Static, so it belongs to no instance and is never serialized. It lists six map types.
        /// readonly fixes only the reference, and callers can still change the list's contents.
        /// </summary>
        [XmlIgnore]
        public static readonly List<SyMapType> AllValidMapTypes = new List<SyMapType>
            {
            SyMapType.BingMaps,
            SyMapType.EsriMaps,
            SyMapType.GoogleMaps,
            SyMapType.GoogleEarth,
            SyMapType.MapPointMaps,
            SyMapType.CustomMaps,
            };

        /// <summary>
        /// Each map is cloned and added through AddMapConfig, so the copy subscribes to the clones'
        /// events and not the originals'. No handler is attached yet, so the OnChanged calls in
        /// this loop raise nothing. A settings object is cloned only when the source's is non-null;
        /// otherwise the field keeps the new instance from its initialiser.
        /// </summary>
        public SyMapConfig(SyMapConfig toCopy)
        {
            this.MapsToLoad = new BindingList<MapConfig>();
            foreach( var mapIn in toCopy.MapsToLoad)
            {
                AddMapConfig(mapIn.Clone());
            }
            if (toCopy.GoogleMapsKeysConfig != null)
            {
                this.GoogleMapsKeysConfig = toCopy.GoogleMapsKeysConfig.Clone();
            }
            if (toCopy.BingMapsKeysConfig != null)
            {
                this.BingMapsKeysConfig = toCopy.BingMapsKeysConfig.Clone();
            }
            if (toCopy.SyMapSmtpParams != null)
            {
                this.SyMapSmtpParams = toCopy.SyMapSmtpParams.Clone();
            }
            if (toCopy.MyLocationSettings != null)
            {
                this.MyLocationSettings = toCopy.MyLocationSettings.Clone();
            }

            // IsUserSetting is not serialized state, so it is copied here explicitly for the copy
            // to keep the flag.
            this.IsUserSetting = toCopy.IsUserSetting;
        }

        public SyMapConfig Clone()
        {
            return new SyMapConfig(this);
        }

        /// <summary>
        /// Listeners are notified after the map is in the list. Adding the same MapConfig twice
        /// lists it twice and subscribes twice, so each change to it raises SyMapConfigChanged
        /// twice. Adding straight to MapsToLoad skips both the event and the subscription.
        /// </summary>
        public void AddMapConfig(MapConfig mapConfig)
        {
            MapsToLoad.Add(mapConfig);
            OnChanged();
            // Subscribe to this map config's changes so we can chain them 
            mapConfig.MapConfigChanged += new EventHandler(mapConfig_MapConfigChanged);
        }

        private void mapConfig_MapConfigChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// Sends this object as the sender with empty arguments, and does nothing when no handler
        /// is attached.
        /// </summary>
        private void OnChanged()
        {
            if (SyMapConfigChanged != null)
            {
                SyMapConfigChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs after DataContractSerializer fills the object. Removing before adding leaves
        /// exactly one subscription for each item, even if the handler was already attached. It
        /// raises no change event itself.
        /// </summary>
        [OnDeserialized]
        private void RegisterChanged(StreamingContext context)
        {
            foreach (var item in MapsToLoad)
            {
                item.MapConfigChanged -= mapConfig_MapConfigChanged;
                item.MapConfigChanged += mapConfig_MapConfigChanged;
            }
        }

        //
        // Convenience Methods
        //

        [XmlIgnore]
        public SyMapType DefaultMap
        {
            // Returns the type of the first map in list order marked IsDefault, so with several
            // defaults the earlier one wins. With none, or with an empty list, it throws.
            get
            {
                foreach (var item in MapsToLoad)
                {
                    if (item.IsDefault)
                        return item.Type;
                }

                throw new Exception("No default was set in SyMapConfig");
            }
        }

        [XmlIgnore]
        public List<SyMapType> MapTypes
        {
            // Builds a new list on each read, in MapsToLoad order and with duplicates kept, so
            // changing the result does not change the configuration.
            get
            {
                List<SyMapType> list = new List<SyMapType>();
                foreach (var item in MapsToLoad)
                {
                    list.Add(item.Type);
                }
                return list;
            }
        }

        /// <summary>
        /// Marks a configuration the user has changed; not serialized.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool IsUserSetting
        {
            get { return _isUserSetting; }
            set { _isUserSetting = value; }
        }

        /// <summary>
        /// Serialization
        /// </summary>
        public static bool Serialize(SyMapConfig obj, out string xmlData)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(SyMapConfig), new Type[] { typeof(GoogleMapsKeysConfig), typeof(MapConfig), typeof(MapOptions), typeof(Dictionary<MapOptions, string>), typeof(List<SyMapType>), typeof(SyMapType), typeof(BindingList<MapConfig>), typeof(Dictionary<MapOptions, List<string>>) });
            using (StringWriter sw = new StringWriter())
            using (XmlTextWriter writer = new XmlTextWriter(sw))
            {
                serializer.WriteObject(writer, obj);
                xmlData = sw.ToString();
            }

            // Always returns true; a failure comes out as an exception from WriteObject, not as
            // false.
            return true;
        }

        /// <summary>
        /// Deserialization
        /// </summary>
        public static bool Deserialize(string xmlData, out SyMapConfig obj)
        {
            // Renames the m_-prefixed elements to the current member names before parsing, so the
            // serializer can match them.
            xmlData = GetModifiedXmlData(xmlData);

            DataContractSerializer serializer = new DataContractSerializer(typeof(SyMapConfig), new Type[] {
                typeof(GoogleMapsKeysConfig),typeof(MapConfig), typeof(MapOptions), typeof(Dictionary<MapOptions, string>), 
                typeof(List<SyMapType>), typeof(SyMapType), typeof(BindingList<MapConfig>), 
                typeof(Dictionary<MapOptions, List<string>>), typeof(SyMapSmtpParams), typeof(SyMapMyLocationSettings)
                });
            using (StringReader sw = new StringReader(xmlData))
            using (XmlTextReader reader = new XmlTextReader(sw) { XmlResolver = null })
            {
                // Any read error or a root of another type throws, so this method never returns
                // false.
                obj = (SyMapConfig)serializer.ReadObject(reader);
                xmlData = sw.ToString();
                // Optional members missing from the data come back null, so each of these four is
                // replaced with a new default object and callers can use them without null checks.
                if (obj.GoogleMapsKeysConfig == null)
                {
                    obj.GoogleMapsKeysConfig = new GoogleMapsKeysConfig();
                }
                if (obj.BingMapsKeysConfig == null)
                {
                    obj.BingMapsKeysConfig = new BingMapsKeysConfig();
                }
                if (obj.SyMapSmtpParams == null)
                {
                    obj.SyMapSmtpParams = new SyMapSmtpParams();
                }
                if (obj.MyLocationSettings == null)
                {
                    obj.MyLocationSettings = new SyMapMyLocationSettings();
                }
                // A coordinate within double.Epsilon of zero, such as a 0.0 from data without that
                // element, counts as unset and gets the same default as the field initialiser in
                // SyMapMyLocationSettings. For example, DefaultLongitude 0.0 becomes -77.137668,
                // while 0.0001 is kept. A stored value of exactly zero is replaced as well.
                if (Math.Abs(obj.MyLocationSettings.DefaultLongitude) < double.Epsilon)
                {
                    obj.MyLocationSettings.DefaultLongitude = -77.137668;
                }
                if (Math.Abs(obj.MyLocationSettings.DefaultLatitude) < double.Epsilon)
                {
                    obj.MyLocationSettings.DefaultLatitude = 38.818486;
                }
            }

            return true;
        }

        /// <summary>
        /// Plain substring replacement over the whole text, so values as well as tags are
        /// rewritten. Order matters: longer names such as m_bradaVanGoogleMapsClientId must come
        /// before any shorter name that is a prefix of them. For example, m_type would turn m_typeX
        /// into TypeX.
        /// </summary>
        private static string GetModifiedXmlData(string xmlData)
        {
            // String.Replace here is ordinal and case-sensitive and replaces every occurrence, so
            // a name spelled with other letter case is left as it is.
            xmlData = xmlData.Replace("m_allValidOptionSettings", "AllValidOptionSettings");
            xmlData = xmlData.Replace("m_name", "Name");
            xmlData = xmlData.Replace("m_type", "Type");
            xmlData = xmlData.Replace("m_isEnabled", "IsEnabled");
            xmlData = xmlData.Replace("m_isDefault", "IsDefault");
            xmlData = xmlData.Replace("m_options", "Options");
            xmlData = xmlData.Replace("m_bradaVanGoogleMapsKey", "BradaVanGoogleMapsKey");
            xmlData = xmlData.Replace("m_privateGoogleMapsKey", "PrivateGoogleMapsKey");
            xmlData = xmlData.Replace("m_useGoogleMapsKeyType", "UseGoogleMapsKeyType");
            xmlData = xmlData.Replace("m_bradaVanGoogleMapsClientId", "BradaVanGoogleMapsClientId");
            xmlData = xmlData.Replace("m_bradaVanGoogleMapsChannel", "BradaVanGoogleMapsChannel");
            xmlData = xmlData.Replace("m_privateGoogleMapsClientId", "PrivateGoogleMapsClientId");
            xmlData = xmlData.Replace("m_privateGoogleMapsChannel", "PrivateGoogleMapsChannel");
            xmlData = xmlData.Replace("m_bradaVanBingMapsKey", "BradaVanBingMapsKey");
            xmlData = xmlData.Replace("m_privateBingMapsKey", "PrivateBingMapsKey");
            xmlData = xmlData.Replace("m_useBingMapsKeyType", "UseBingMapsKeyType");
            // These names map to the SyMapMyLocationSettings and SyMapSmtpParams properties and
            // match their XmlElement names.
            xmlData = xmlData.Replace("m_isMyLocShowByDefault", "IsMyLocShowByDefault");
            xmlData = xmlData.Replace("m_defaultLatitude", "DefaultLatitude");
            xmlData = xmlData.Replace("m_defaultLongitude", "DefaultLongitude");
            xmlData = xmlData.Replace("m_server", "Server");
            xmlData = xmlData.Replace("m_port", "Port");
            xmlData = xmlData.Replace("m_user", "User");
            xmlData = xmlData.Replace("m_pass", "Pass");
            xmlData = xmlData.Replace("m_isSslEnable", "IsSslEnable");
            xmlData = xmlData.Replace("m_sender", "Sender");
            // Data that contains none of these texts comes back unchanged, so input already in the
            // current form passes straight through.
            return xmlData;
        }
    }
}
