/*
 * Holds the system-wide configuration as a protobuf-net message; ConfigCommand carries it as its
 * Config payload. Tags 1 to 7 and 10 are required. The rest are optional, with DefaultValue
 * marking values (null, an empty string, false) that are left off the wire. The two collections,
 * users and accepted CA certificates, are read-only references that the serializer fills by
 * appending. As in the other config messages, every setter raises PropertyChanged and unknown tags
 * are preserved through the extension object.
 */
namespace bradavan.rios.config
{
    using ProtoBuf;
    using bradavan.rios.api;
    using bradavan.rios.udb;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [ProtoContract(Name="RIOSGlobalConfig"), Serializable]
    public class RIOSGlobalConfig : IExtensible, INotifyPropertyChanged
    {
        private byte[] _Guid;
        private string _System_Name;
        private string _Superuser_Id;
        private uint _ServerToServerCompression;
        private bool _ForceSiteAttributes;
        private bool _ForceClientProfile;
        private bool _AllowAnnonymousLogins;
        private RIOSSiteList _Global_SiteList;
        /// <summary>
        /// Readonly and initialised here, so Global_Users is never null. protobuf-net adds each
        /// record received under tag 9 to this instance.
        /// </summary>
        private readonly List<RIOSUserRecord> _Global_Users = new List<RIOSUserRecord>();
        private uint _site_id;
        /// <summary>
        /// Optional strings start as "" to match their DefaultValue, so an absent tag and an empty
        /// value read the same way.
        /// </summary>
        private string _Global_ChatAliases = "";
        private bool _Enable_Channels;
        /// <summary>
        /// Null by default, so no certificate bytes are sent unless some are assigned. CAcert_Name
        /// is a separate field, and neither setter touches the other.
        /// </summary>
        private byte[] _CAcert;
        private string _CAcert_Name = "";
        private string _GlobalConfigUser = "";
        private string _GlobalConfigPwd = "";
        private bool _AutoInstallSiteCAs;
        /// <summary>
        /// Same pattern as _Global_Users: a fixed list that protobuf-net fills under tag 0x12 (18)
        /// by appending.
        /// </summary>
        private readonly List<RIOSCertificate> _AcceptedCACerts = new List<RIOSCertificate>();
        private string _GoogleMapsKey = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="Guid", DataFormat=DataFormat.Default)]
        public byte[] Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                _Guid = value;
                OnPropertyChanged("Guid");
            }
        }

        /// <summary>
        /// Required strings have no initialiser, so System_Name and Superuser_Id stay null on a new
        /// instance until they are set or read.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="System_Name", DataFormat=DataFormat.Default)]
        public string System_Name
        {
            get
            {
                return _System_Name;
            }
            set
            {
                _System_Name = value;
                OnPropertyChanged("System_Name");
            }
        }

        [ProtoMember(3, IsRequired=true, Name="Superuser_Id", DataFormat=DataFormat.Default)]
        public string Superuser_Id
        {
            get
            {
                return _Superuser_Id;
            }
            set
            {
                _Superuser_Id = value;
                OnPropertyChanged("Superuser_Id");
            }
        }

        /// <summary>
        /// A uint written as a plain varint. For instance, 300 takes two bytes after the one-byte
        /// key (4 &lt;&lt; 3 | 0 = 32).
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="ServerToServerCompression", DataFormat=DataFormat.TwosComplement)]
        public uint ServerToServerCompression
        {
            get
            {
                return _ServerToServerCompression;
            }
            set
            {
                _ServerToServerCompression = value;
                OnPropertyChanged("ServerToServerCompression");
            }
        }

        /// <summary>
        /// Required bools are always written, so false still costs two bytes (the key plus a zero
        /// varint), unlike the optional bools further down.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="ForceSiteAttributes", DataFormat=DataFormat.Default)]
        public bool ForceSiteAttributes
        {
            get
            {
                return _ForceSiteAttributes;
            }
            set
            {
                _ForceSiteAttributes = value;
                OnPropertyChanged("ForceSiteAttributes");
            }
        }

        [ProtoMember(6, IsRequired=true, Name="ForceClientProfile", DataFormat=DataFormat.Default)]
        public bool ForceClientProfile
        {
            get
            {
                return _ForceClientProfile;
            }
            set
            {
                _ForceClientProfile = value;
                OnPropertyChanged("ForceClientProfile");
            }
        }

        [ProtoMember(7, IsRequired=true, Name="AllowAnnonymousLogins", DataFormat=DataFormat.Default)]
        public bool AllowAnnonymousLogins
        {
            get
            {
                return _AllowAnnonymousLogins;
            }
            set
            {
                _AllowAnnonymousLogins = value;
                OnPropertyChanged("AllowAnnonymousLogins");
            }
        }

        /// <summary>
        /// Optional and null by default. A message without tag 8 leaves this null, so consumers
        /// must check before use.
        /// </summary>
        [DefaultValue((string)null), ProtoMember(8, IsRequired=false, Name="Global_SiteList", DataFormat=DataFormat.Default)]
        public RIOSSiteList Global_SiteList
        {
            get
            {
                return _Global_SiteList;
            }
            set
            {
                _Global_SiteList = value;
                OnPropertyChanged("Global_SiteList");
            }
        }

        [ProtoMember(9, Name="Global_Users", DataFormat=DataFormat.Default)]
        public List<RIOSUserRecord> Global_Users
        {
            get
            {
                return _Global_Users;
            }
        }

        /// <summary>
        /// Required even though it follows optional tags. Declaration order has no effect on the
        /// wire, where fields are matched by tag.
        /// </summary>
        [ProtoMember(10, IsRequired=true, Name="site_id", DataFormat=DataFormat.TwosComplement)]
        public uint site_id
        {
            get
            {
                return _site_id;
            }
            set
            {
                _site_id = value;
                OnPropertyChanged("site_id");
            }
        }

        /// <summary>
        /// With DefaultValue(""), setting an empty string omits tag 11 entirely, and the receiver
        /// still sees "" from the field initialiser.
        /// </summary>
        [DefaultValue(""), ProtoMember(11, IsRequired=false, Name="Global_ChatAliases", DataFormat=DataFormat.Default)]
        public string Global_ChatAliases
        {
            get
            {
                return _Global_ChatAliases;
            }
            set
            {
                _Global_ChatAliases = value;
                OnPropertyChanged("Global_ChatAliases");
            }
        }

        [ProtoMember(12, IsRequired=false, Name="Enable_Channels", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool Enable_Channels
        {
            get
            {
                return _Enable_Channels;
            }
            set
            {
                _Enable_Channels = value;
                OnPropertyChanged("Enable_Channels");
            }
        }

        [DefaultValue((string)null), ProtoMember(13, IsRequired=false, Name="CAcert", DataFormat=DataFormat.Default)]
        public byte[] CAcert
        {
            get
            {
                return _CAcert;
            }
            set
            {
                _CAcert = value;
                OnPropertyChanged("CAcert");
            }
        }

        [ProtoMember(14, IsRequired=false, Name="CAcert_Name", DataFormat=DataFormat.Default), DefaultValue("")]
        public string CAcert_Name
        {
            get
            {
                return _CAcert_Name;
            }
            set
            {
                _CAcert_Name = value;
                OnPropertyChanged("CAcert_Name");
            }
        }

        [ProtoMember(15, IsRequired=false, Name="GlobalConfigUser", DataFormat=DataFormat.Default), DefaultValue("")]
        public string GlobalConfigUser
        {
            get
            {
                return _GlobalConfigUser;
            }
            set
            {
                _GlobalConfigUser = value;
                OnPropertyChanged("GlobalConfigUser");
            }
        }

        /// <summary>
        /// Tags from 0x10 (16) up need a two-byte key. For this string (wire type 2) the key is 16
        /// &lt;&lt; 3 | 2 = 130, which exceeds 127, whereas tag 15 gives 122 and fits in one byte.
        /// </summary>
        [ProtoMember(0x10, IsRequired=false, Name="GlobalConfigPwd", DataFormat=DataFormat.Default), DefaultValue("")]
        public string GlobalConfigPwd
        {
            get
            {
                return _GlobalConfigPwd;
            }
            set
            {
                _GlobalConfigPwd = value;
                OnPropertyChanged("GlobalConfigPwd");
            }
        }

        /// <summary>
        /// Optional with DefaultValue(false), so only true is written.
        /// </summary>
        [ProtoMember(0x11, IsRequired=false, Name="AutoInstallSiteCAs", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool AutoInstallSiteCAs
        {
            get
            {
                return _AutoInstallSiteCAs;
            }
            set
            {
                _AutoInstallSiteCAs = value;
                OnPropertyChanged("AutoInstallSiteCAs");
            }
        }

        /// <summary>
        /// No setter and no IsRequired. An empty list writes nothing, and received entries are
        /// appended to the list created at construction.
        /// </summary>
        [ProtoMember(0x12, Name="AcceptedCACerts", DataFormat=DataFormat.Default)]
        public List<RIOSCertificate> AcceptedCACerts
        {
            get
            {
                return _AcceptedCACerts;
            }
        }

        /// <summary>
        /// The highest tag is 0x13 (19). A new member needs an unused number, because reusing any
        /// existing tag would misread older data.
        /// </summary>
        [ProtoMember(0x13, IsRequired=false, Name="GoogleMapsKey", DataFormat=DataFormat.Default), DefaultValue("")]
        public string GoogleMapsKey
        {
            get
            {
                return _GoogleMapsKey;
            }
            set
            {
                _GoogleMapsKey = value;
                OnPropertyChanged("GoogleMapsKey");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs on every assignment, whether or not the value changed, and does nothing without
        /// subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gives protobuf-net the lazily created store that carries unknown fields across a read
        /// and rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
