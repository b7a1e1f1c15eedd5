/*
 * Holds whether a my-location display is shown and a fallback latitude and longitude. Clone makes
 * a copy through the copy constructor, which hands the three values to the value constructor.
 * SyMapConfig.Deserialize treats a zero coordinate here as unset and writes these same defaults
 * back.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace BradaVan.ZenleMex
{
    public class SyMapMyLocationSettings
    {
        /// <summary>
        /// Do I automatically place a mylocation display on the map?
        ///     Off by default; the default latitude and longitude below are used instead.
        /// </summary>
        private bool _isMyLocShowByDefault = false;
        [XmlElement(ElementName = "IsMyLocShowByDefault", IsNullable = false)]
        public bool IsMyLocShowByDefault
        {
            get { return _isMyLocShowByDefault; }
            set { _isMyLocShowByDefault = value; }
        }

        /// <summary>
        /// SyMapConfig.Deserialize writes these same two numbers when a loaded value is zero, so a
        /// change to either default must be made in both places.
        /// </summary>
        [OptionalField]
        private double _defaultLatitude = 38.818486;
        [XmlElement(ElementName = "DefaultLatitude", IsNullable = false)]
        public double DefaultLatitude
        {
            get { return _defaultLatitude; }
            set { _defaultLatitude = value; }
        }

        [OptionalField]
        private double _defaultLongitude = -77.137668;
        [XmlElement(ElementName = "DefaultLongitude", IsNullable = false)]
        public double DefaultLongitude
        {
            get { return _defaultLongitude; }
            set { _defaultLongitude = value; }
        }

        public SyMapMyLocationSettings()
        {
        }
        public SyMapMyLocationSettings(bool isMyLocShowByDefault, double defaultLat, double defaultLng)
        {
            IsMyLocShowByDefault = isMyLocShowByDefault;
            DefaultLatitude = defaultLat;
            DefaultLongitude = defaultLng;
        }

        /// <summary>
        /// toCopy must not be null; the copy shares nothing with it, because all three values are
        /// value types.
        /// </summary>
        public SyMapMyLocationSettings(SyMapMyLocationSettings toCopy) :
            this(toCopy.IsMyLocShowByDefault, toCopy.DefaultLatitude, toCopy.DefaultLongitude)
        {
        }

        public SyMapMyLocationSettings Clone()
        {
            return new SyMapMyLocationSettings(this);
        }

    }
}
