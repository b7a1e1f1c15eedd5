/*
 * Holds the Bing Maps key settings: two key strings and an enum that selects which one to use,
 * with fixed XML element names for serialization. The copy constructor copies the three values one
 * by one, and Clone returns such a copy.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BradaVan.ZenleMex
{
    public class BingMapsKeysConfig
    {
        [XmlElement(ElementName = "BradaVanBingMapsKey", IsNullable = false)]
        public string BradaVanBingMapsKey { get; set; }

        [XmlElement(ElementName = "PrivateBingMapsKey", IsNullable = false)]
        public string PrivateBingMapsKey { get; set; }

        [XmlElement(ElementName = "UseBingMapsKeyType", Type = typeof(BingMapsKeyType), IsNullable = false)]
        public BingMapsKeyType UseBingMapsKeyType { get; set; }

        public BingMapsKeysConfig()
        {
        }

        /// <summary>
        /// toCopy must not be null, or reading its first property throws a NullReferenceException.
        /// </summary>
        public BingMapsKeysConfig(BingMapsKeysConfig toCopy)
        {
            this.BradaVanBingMapsKey = toCopy.BradaVanBingMapsKey;
            this.PrivateBingMapsKey = toCopy.PrivateBingMapsKey;
            this.UseBingMapsKeyType = toCopy.UseBingMapsKeyType;
        }

        public BingMapsKeysConfig Clone()
        {
            return new BingMapsKeysConfig(this);
        }
    }
}
