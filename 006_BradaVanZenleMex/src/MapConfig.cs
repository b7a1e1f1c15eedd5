/*
 * Describes one map source: its name, map type, enabled and default flags, a dictionary of option
 * values, and the allowed values for each option. Setting Type fills in the options that type
 * uses. Changes to Name, Type, IsEnabled and IsDefault raise MapConfigChanged. The copy
 * constructor rebuilds the per-type settings from the type and then replaces the options with a
 * copy of the source's.
 */
using System;
using System.Collections.Generic;

namespace BradaVan.ZenleMex
{
    public class MapConfig
    {
        // this is now a GUID
        public Guid ID { get; set; }

        /// <summary>
        /// Builds a dictionary with the same capacity and key comparer as the original, storing
        /// each value's Clone result in place of the value itself.
        /// </summary>
        public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(
            Dictionary<TKey, TValue> original) where TValue : ICloneable
        {
            Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count,
                                                                        original.Comparer);
            foreach (KeyValuePair<TKey, TValue> entry in original)
            {
                ret.Add(entry.Key, (TValue)entry.Value.Clone());
            }
            return ret;
        }

        /// <summary>
        /// Field-based serialization skips these fields; XML serialization reads and writes through
        /// the public properties instead.
        /// </summary>
        [NonSerialized]
        string _name = string.Empty;
        [NonSerialized]
        SyMapType _type;
        [NonSerialized]
        bool _isEnabled = true;
        [NonSerialized]
        bool _isDefault;
        [NonSerialized]
        Dictionary<MapOptions, string> _options = new Dictionary<MapOptions, string>();
        [NonSerialized]
        Dictionary<MapOptions, List<string>> _allValidOptionSettings = new Dictionary<MapOptions, List<string>>();
        [NonSerialized]
        bool _isUserSetting;

        /// <summary>
        /// Chaining to the four-argument constructor runs the Type setter, which fills
        /// AllValidOptionSettings and the type's default options. Those defaults are then replaced
        /// wholesale by a copy of toCopy's options. MapConfigChanged handlers are not carried over
        /// to the copy.
        /// </summary>
        public MapConfig(MapConfig toCopy)
            : this(toCopy.Name, toCopy.Type, toCopy.IsEnabled, toCopy.IsDefault)
        {
            ID = toCopy.ID;
            Dictionary<MapOptions, string> newOptions =
                new Dictionary<MapOptions, string>(
                    toCopy.Options.Count, toCopy.Options.Comparer);
            foreach (KeyValuePair<MapOptions, string> entry in toCopy.Options)
            {
                // string.Clone returns the same instance; strings are immutable, so the dictionary
                // is what actually gets copied.
                newOptions.Add(entry.Key, (string)entry.Value.Clone());
            }
            Options = newOptions;
            IsUserSetting = toCopy.IsUserSetting;
        }

        /// <summary>
        /// The property setters are used here so that Type fills the per-type option tables. No
        /// handler can be attached yet, so the raised events reach nobody.
        /// </summary>
        public MapConfig(string name, SyMapType type, bool isEnabled, bool isDefault)
        {
            Name = name;
            Type = type;
            IsEnabled = isEnabled;
            IsDefault = isDefault;
        }

        public MapConfig()
        {
        }

        public string Name
        {
            get { return (_name); }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnChanged();
                }
            }
        }

        public SyMapType Type
        {
            get { return _type; }
            set
            {
                // The setter acts only on a real change, so on a new instance, setting Type to its
                // default value leaves both option tables empty.
                if (_type != value)
                {
                    _type = value;
                    switch (_type)
                    {
                        case SyMapType.EsriMaps:
                            _allValidOptionSettings.Clear();
                            _allValidOptionSettings.Add(
                                MapOptions.Esri_MapType,
                                new List<string>(new string[] {
                                        EsriMapType.LocalFolder.ToString(),
                                        EsriMapType.Online.ToString(),
                                        EsriMapType.PrivateDynamicService.ToString(),
                                        EsriMapType.PrivateTiledService.ToString()
                                }));
                            // Defaults are added only when the options dictionary is empty.
                            // Switching from GoogleEarth to EsriMaps keeps the GoogleEarth_Uri
                            // entry and adds no Esri entries.
                            if (_options.Count == 0)
                            {
                                _options.Add(MapOptions.Esri_MapType, EsriMapType.Online.ToString());
                                _options.Add(MapOptions.Esri_Uri, "");
                            }
                            break;
                        case SyMapType.GoogleEarth:
                            _allValidOptionSettings.Clear();
                            if (_options.Count == 0)
                                _options.Add(MapOptions.GoogleEarth_Uri, "");
                            break;
                        case SyMapType.CustomMaps:
                            _allValidOptionSettings.Clear();
                            if (_options.Count == 0)
                                _options.Add(MapOptions.Custom_BaseUrl, "");
                            break;
                        case SyMapType.MapPointMaps:
                        case SyMapType.BingMaps:
                        case SyMapType.GoogleMaps:
                            // These types use no options, so both tables are emptied.
                            AllValidOptionSettings.Clear();
                            Options.Clear();
                            break;
                    }
                    OnChanged();
                }
            }
        }

        public bool IsEnabled
        {
            get { return (_isEnabled); }

            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnChanged();
                }
            }
        }

        public bool IsDefault
        {
            get { return (_isDefault); }

            set
            {
                if (_isDefault != value)
                {
                    _isDefault = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Replacing or editing the options dictionary does not raise MapConfigChanged.
        /// </summary>
        public Dictionary<MapOptions, string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public Dictionary<MapOptions, List<string>> AllValidOptionSettings
        {
            get { return _allValidOptionSettings; }
            set { _allValidOptionSettings = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool HasOptions
        {
            // A user-setting config reports no options even when the dictionary has entries.
            get { return Options.Count > 0 && (!IsUserSetting); }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public bool IsUserSetting
        {
            get { return (_isUserSetting); }
            set { _isUserSetting = value; }
        }

        /// <summary>
        /// Creates a deep copy of the current object instance.
        /// </summary>
        /// <returns>
        /// A copy of the current object instance.
        /// </returns>
        public MapConfig Clone()
        {
            return (new MapConfig(this));
        }

        /// <summary>
        /// Occurs when one of the object's properties changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler MapConfigChanged;

        /// <summary>
        /// Handlers run synchronously on the caller's thread, after the field has been updated.
        /// </summary>
        void OnChanged()
        {
            if (MapConfigChanged != null)
                MapConfigChanged(this, new EventArgs());
        }
    }
}
