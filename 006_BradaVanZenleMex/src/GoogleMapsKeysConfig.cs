/*
 * Stores the Google key settings that SyMapConfig carries and clones. Each property wraps a
 * private field, and every string field starts as an empty string, so a new object's getters
 * return null only if a caller has set null. The XmlElement attributes fix the element names, and
 * the OptionalField marks name members that older serialized data may lack. Clone goes through the
 * copy constructor, which assigns all eleven properties through their setters.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace BradaVan.ZenleMex
{
    /// <summary>
    /// Key settings for the Google-based map providers, in two sets (BradaVan and private) plus API
    /// keys and channels. Copies are shallow field copies, which is enough because every member is
    /// a string or an enum.
    /// </summary>
    public partial class GoogleMapsKeysConfig
    {
        private string _bradaVanGoogleMapsKey = string.Empty;
        [XmlElement(ElementName = "BradaVanGoogleMapsKey", IsNullable = false)]
        public string BradaVanGoogleMapsKey
        {
            get { return _bradaVanGoogleMapsKey; }
            // The inequality check only skips storing an equal value; the setter raises no
            // notification, so setting a property has no effect beyond the field.
            set { if (_bradaVanGoogleMapsKey != value) { _bradaVanGoogleMapsKey = value; } }
        }

        private string _privateGoogleMapsKey = string.Empty;
        [XmlElement(ElementName = "PrivateGoogleMapsKey", IsNullable = false)]
        public string PrivateGoogleMapsKey
        {
            get { return _privateGoogleMapsKey; }
            set { if (_privateGoogleMapsKey != value) { _privateGoogleMapsKey = value; } }
        }

        /// <summary>
        /// Without an initialiser this starts at the enum's zero value until a caller or a
        /// deserializer sets it.
        /// </summary>
        private GoogleMapsKeyType _useGoogleMapsKeyType;
        [XmlElement(ElementName = "UseGoogleMapsKeyType", Type = typeof(GoogleMapsKeyType), IsNullable = false)]
        public GoogleMapsKeyType UseGoogleMapsKeyType
        {
            get { return _useGoogleMapsKeyType; }
            set { if (_useGoogleMapsKeyType != value) { _useGoogleMapsKeyType = value; } }
        }

        /// <summary>
        /// This field and each later one carry OptionalField, marking data that earlier serialized
        /// copies may lack, so a formatter that honours the attribute does not fail when the
        /// element is missing.
        /// </summary>
        [OptionalField]
        private string _bradaVanGoogleMapsClientId = string.Empty;
        [XmlElement(ElementName = "BradaVanGoogleMapsClientId", IsNullable = false)]
        public string BradaVanGoogleMapsClientId
        {
            get { return _bradaVanGoogleMapsClientId; }
            set { if (_bradaVanGoogleMapsClientId != value) { _bradaVanGoogleMapsClientId = value; } }
        }

        [OptionalField]
        private string _bradaVanGoogleMapsChannel = string.Empty;
        [XmlElement(ElementName = "BradaVanGoogleMapsChannel", IsNullable = false)]
        public string BradaVanGoogleMapsChannel
        {
            get { return _bradaVanGoogleMapsChannel; }
            set { if (_bradaVanGoogleMapsChannel != value) { _bradaVanGoogleMapsChannel = value; } }
        }


        [OptionalField]
        private string _privateGoogleMapsClientId = string.Empty;
        [XmlElement(ElementName = "PrivateGoogleMapsClientId", IsNullable = false)]
        public string PrivateGoogleMapsClientId
        {
            get { return _privateGoogleMapsClientId; }
            set { if (_privateGoogleMapsClientId != value) { _privateGoogleMapsClientId = value; } }
        }

        [OptionalField]
        private string _privateGoogleMapsChannel = string.Empty;
        [XmlElement(ElementName = "PrivateGoogleMapsChannel", IsNullable = false)]
        public string PrivateGoogleMapsChannel
        {
            get { return _privateGoogleMapsChannel; }
            set { if (_privateGoogleMapsChannel != value) { _privateGoogleMapsChannel = value; } }
        }

        /// <summary>
        /// The SyTechs and Private API key and channel pairs sit beside the BradaVan and private
        /// Google sets; nothing in this class chooses between them.
        /// </summary>
        [OptionalField]
        private string _syTechsApiKey = string.Empty;
        [XmlElement(ElementName = "SyTechsApiKey", IsNullable = false)]
        public string SyTechsApiKey
        {
            get { return _syTechsApiKey; }
            set { if (_syTechsApiKey != value) { _syTechsApiKey = value; } }
        }

        [OptionalField]
        private string _syTechsApiChannel = string.Empty;
        [XmlElement(ElementName = "SyTechsApiChannel", IsNullable = false)]
        public string SyTechsApiChannel
        {
            get { return _syTechsApiChannel; }
            set { if (_syTechsApiChannel != value) { _syTechsApiChannel = value; } }
        }
        [OptionalField]
        private string _privateApiKey = string.Empty;
        [XmlElement(ElementName = "PrivateApiKey", IsNullable = false)]
        public string PrivateApiKey
        {
            get { return _privateApiKey; }
            set { if (_privateApiKey != value) { _privateApiKey = value; } }
        }

        [OptionalField]
        private string _privateApiChannel = string.Empty;
        [XmlElement(ElementName = "PrivateApiChannel", IsNullable = false)]
        public string PrivateApiChannel
        {
            get { return _privateApiChannel; }
            set { if (_privateApiChannel != value) { _privateApiChannel = value; } }
        }

        public GoogleMapsKeysConfig()
        {
        }

        /// <summary>
        /// toCopy must not be null, or the first read throws. Each value passes through its setter,
        /// so the copy starts with the empty-string defaults and then takes the source's values,
        /// null included if the source holds null.
        /// </summary>
        public GoogleMapsKeysConfig(GoogleMapsKeysConfig toCopy)
        {
            this.BradaVanGoogleMapsKey = toCopy.BradaVanGoogleMapsKey;
            this.BradaVanGoogleMapsClientId = toCopy.BradaVanGoogleMapsClientId;
            this.BradaVanGoogleMapsChannel = toCopy.BradaVanGoogleMapsChannel;

            this.PrivateGoogleMapsClientId = toCopy.PrivateGoogleMapsClientId;
            this.PrivateGoogleMapsKey = toCopy.PrivateGoogleMapsKey;
            this.PrivateGoogleMapsChannel = toCopy.PrivateGoogleMapsChannel;

            this.SyTechsApiKey = toCopy.SyTechsApiKey;
            this.SyTechsApiChannel = toCopy.SyTechsApiChannel;
            this.PrivateApiKey = toCopy.PrivateApiKey;
            this.PrivateApiChannel = toCopy.PrivateApiChannel;

            this.UseGoogleMapsKeyType = toCopy.UseGoogleMapsKeyType;
        }

        /// <summary>
        /// SyMapConfig's copy constructor calls this to copy its GoogleMapsKeysConfig member.
        /// </summary>
        public GoogleMapsKeysConfig Clone()
        {
            return new GoogleMapsKeysConfig(this);
        }

    }
}
