/*
 * Defines three protobuf-net message contracts that also raise property-change notifications.
 * RIOSLitePort describes one port, RIOSSitePorts groups ports under a site id, and UDBOperation
 * carries a command code along with users, groups, logon details, a session id and an optional
 * RIOSSitePorts. The types nest from UDBOperation to RIOSSitePorts to a list of RIOSLitePort to a
 * list of RIOSPortDest, so serializing one operation writes that whole tree. Every settable
 * property stores its value and then calls its class's OnPropertyChanged with its own name; list
 * properties are get-only, so they are filled in place and raise no event. Each class keeps a
 * protobuf-net extension object so that fields it does not recognise survive a read followed by a
 * rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf; // http://code.google.com/p/protobuf-net/

namespace bradavan.rios.udb
{
    /// <summary>
    /// Wire contract for one port. Tags 1 to 38 are optional scalar fields, tag 100 is the required
    /// AssetID, 101 is the destination list and 102 is a raw byte blob; tags 39 to 99 are not used
    /// in this class. The tag number, not the property name, identifies a field on the wire, so
    /// renumbering a member makes existing encoded data and peers read that field as a different or
    /// unknown one.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"RIOSLitePort")]
    public class RIOSLitePort : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field starts at the value its DefaultValue attribute declares: 0 for
        /// numbers and an empty string for text. A freshly built port therefore serializes none of
        /// its optional fields until one of them is set to something else.
        /// </summary>
        private uint _CI_ASSET_IN_USE = default(uint);
        private uint _CI_ASSET_LOCK_STATE = default(uint);
        /// <summary>
        /// String fields start as empty strings rather than null. Assigning null through a setter
        /// stores null, which protobuf-net leaves out of the output, so a reader decoding into a
        /// new port gets the empty-string initializer back.
        /// </summary>
        private string _CI_SCREEN_PORT_NAME = "";
        private string _CI_SCREEN_PROFILE_NAME = "";
        private string _CI_VIDEO_SOURCE_NAME = "";
        private uint _CI_VIDEO_SR_STATE = default(uint);
        private uint _CI_VIDEO_RECORDING_ENABLED = default(uint);
        private uint _CI_PORT_CAP_AUDIO = default(uint);
        private uint _CI_PORT_CAP_VIDEO = default(uint);
        private uint _CI_PORT_CAP_GPS = default(uint);
        private uint _CI_PORT_CAP_CHAT = default(uint);
        /// <summary>
        /// The coordinates are plain doubles with no range check, so any value the caller assigns
        /// is stored and serialized as given.
        /// </summary>
        private double _CI_GPS_LATITUDE = default(double);
        private double _CI_GPS_LONGITUDE = default(double);
        private uint _CI_GPS_TIMESTAMP = default(uint);
        private uint _CI_MAP_OVERLAY_CLASS = default(uint);
        private string _CI_GCM_REGISTRATION_ID = "";
        private string _CI_RIOSLITE_DEVICE_ID = "";
        private uint _CI_SCREEN_ALERT_STATE = default(uint);
        private string _CI_RADIOCHAT_SUBID1 = "";
        private string _CI_RADIOCHAT_SUBID2 = "";
        private string _CI_RADIOCHAT_SUBID3 = "";
        private string _CI_RADIOCHAT_SUBID4 = "";
        private string _CI_RADIOCHAT_SUBID5 = "";
        private string _CI_RADIOCHAT_SUBID6 = "";
        private string _CI_RADIOCHAT_SUBID7 = "";
        private string _CI_RADIOCHAT_SUBID8 = "";
        private string _CI_RADIOCHAT_SUBID9 = "";
        private string _CI_RADIOCHAT_SUBIDA = "";
        private uint _CI_VOIP_ACCEPT_CONNECTION = default(uint);
        private uint _CI_SCREEN_ACTIVITY_INDICATOR = default(uint);
        private uint _CI_PORT_CAPS_MULTI_CHANNEL = default(uint);
        private uint _CI_PDA_DEVICE_TYPE = default(uint);
        private string _CI_VOIP_CLIENT_NAME = "";
        private uint _CI_PROFILE_ID = default(uint);
        private uint _CI_PORT_CONTROL_HEAD = default(uint);
        private uint _CI_LIC_USID = default(uint);
        private uint _CI_LIC_GROUP_ID = default(uint);
        private uint _CI_LIC_MAX_GROUP_MEMBERS = default(uint);
        /// <summary>
        /// This field has no initializer and no DefaultValue because tag 100 is required.
        /// protobuf-net writes it even when its value is 0.
        /// </summary>
        private uint _AssetID;
        /// <summary>
        /// The list is readonly and created here, so DestPorts is never null. Deserialization
        /// appends RIOSPortDest items to this same list, and adding or removing items raises no
        /// PropertyChanged.
        /// </summary>
        private readonly List<RIOSPortDest> _DestPorts = new List<RIOSPortDest>();
        /// <summary>
        /// Starts null. The setter keeps the caller's array reference, so later writes into that
        /// array change what this port serializes without raising any notification.
        /// </summary>
        private byte[] _connect_graph = default(byte[]);
        /// <summary>
        /// Holds wire fields that this contract does not recognise. It is created on demand through
        /// IExtensible.GetExtensionObject at the end of the class.
        /// </summary>
        private IExtension extensionObject;


        /// <summary>
        /// TwosComplement encodes a uint as a plain varint. A value such as 1 takes one byte, while
        /// a value of 128 or more needs two or more bytes, because each byte carries only 7 bits of
        /// the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"CI_ASSET_IN_USE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_ASSET_IN_USE
        {
            get => this._CI_ASSET_IN_USE;
            set
            {
                // The field is written before the event is raised, so a handler that reads
                // CI_ASSET_IN_USE already sees the new value. No equality check is made, so the
                // event fires even when the same value is assigned again.
                this._CI_ASSET_IN_USE = value;
                this.OnPropertyChanged("CI_ASSET_IN_USE");
            }
        } //end property - CI_ASSET_IN_USE


        /// <summary>
        /// Like every optional uint here, a value of 0 matches DefaultValue and is not written. A
        /// reader therefore cannot tell an explicit 0 from a field the sender never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"CI_ASSET_LOCK_STATE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_ASSET_LOCK_STATE
        {
            get => this._CI_ASSET_LOCK_STATE;
            set
            {
                this._CI_ASSET_LOCK_STATE = value;
                this.OnPropertyChanged("CI_ASSET_LOCK_STATE");
            }
        } //end property - CI_ASSET_LOCK_STATE


        /// <summary>
        /// String fields use DataFormat.Default, which protobuf-net writes as length-prefixed UTF-8
        /// under the tag number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"CI_SCREEN_PORT_NAME", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_SCREEN_PORT_NAME
        {
            get => this._CI_SCREEN_PORT_NAME;
            set
            {
                this._CI_SCREEN_PORT_NAME = value;
                this.OnPropertyChanged("CI_SCREEN_PORT_NAME");
            }
        } //end property - CI_SCREEN_PORT_NAME


        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"CI_SCREEN_PROFILE_NAME", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_SCREEN_PROFILE_NAME
        {
            get => this._CI_SCREEN_PROFILE_NAME;
            set
            {
                this._CI_SCREEN_PROFILE_NAME = value;
                this.OnPropertyChanged("CI_SCREEN_PROFILE_NAME");
            }
        } //end property - CI_SCREEN_PROFILE_NAME


        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"CI_VIDEO_SOURCE_NAME", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_VIDEO_SOURCE_NAME
        {
            get => this._CI_VIDEO_SOURCE_NAME;
            set
            {
                this._CI_VIDEO_SOURCE_NAME = value;
                this.OnPropertyChanged("CI_VIDEO_SOURCE_NAME");
            }
        } //end property - CI_VIDEO_SOURCE_NAME


        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"CI_VIDEO_SR_STATE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_VIDEO_SR_STATE
        {
            get => this._CI_VIDEO_SR_STATE;
            set
            {
                this._CI_VIDEO_SR_STATE = value;
                this.OnPropertyChanged("CI_VIDEO_SR_STATE");
            }
        } //end property - CI_VIDEO_SR_STATE


        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"CI_VIDEO_RECORDING_ENABLED", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_VIDEO_RECORDING_ENABLED
        {
            get => this._CI_VIDEO_RECORDING_ENABLED;
            set
            {
                this._CI_VIDEO_RECORDING_ENABLED = value;
                this.OnPropertyChanged("CI_VIDEO_RECORDING_ENABLED");
            }
        } //end property - CI_VIDEO_RECORDING_ENABLED


        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"CI_PORT_CAP_AUDIO", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CAP_AUDIO
        {
            get => this._CI_PORT_CAP_AUDIO;
            set
            {
                this._CI_PORT_CAP_AUDIO = value;
                this.OnPropertyChanged("CI_PORT_CAP_AUDIO");
            }
        } //end property - CI_PORT_CAP_AUDIO


        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"CI_PORT_CAP_VIDEO", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CAP_VIDEO
        {
            get => this._CI_PORT_CAP_VIDEO;
            set
            {
                this._CI_PORT_CAP_VIDEO = value;
                this.OnPropertyChanged("CI_PORT_CAP_VIDEO");
            }
        } //end property - CI_PORT_CAP_VIDEO


        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"CI_PORT_CAP_GPS", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CAP_GPS
        {
            get => this._CI_PORT_CAP_GPS;
            set
            {
                this._CI_PORT_CAP_GPS = value;
                this.OnPropertyChanged("CI_PORT_CAP_GPS");
            }
        } //end property - CI_PORT_CAP_GPS


        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"CI_PORT_CAP_CHAT", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CAP_CHAT
        {
            get => this._CI_PORT_CAP_CHAT;
            set
            {
                this._CI_PORT_CAP_CHAT = value;
                this.OnPropertyChanged("CI_PORT_CAP_CHAT");
            }
        } //end property - CI_PORT_CAP_CHAT


        /// <summary>
        /// Latitude and longitude (tags 12 and 13) have independent setters. A PropertyChanged
        /// handler gets one event per coordinate and, after the first event, may see the new
        /// latitude paired with the old longitude.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"CI_GPS_LATITUDE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0d)]
        public double CI_GPS_LATITUDE
        {
            get => this._CI_GPS_LATITUDE;
            set
            {
                this._CI_GPS_LATITUDE = value;
                this.OnPropertyChanged("CI_GPS_LATITUDE");
            }
        } //end property - CI_GPS_LATITUDE


        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"CI_GPS_LONGITUDE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0d)]
        public double CI_GPS_LONGITUDE
        {
            get => this._CI_GPS_LONGITUDE;
            set
            {
                this._CI_GPS_LONGITUDE = value;
                this.OnPropertyChanged("CI_GPS_LONGITUDE");
            }
        } //end property - CI_GPS_LONGITUDE


        /// <summary>
        /// The timestamp is a separate uint. Nothing in this class updates it when the coordinates
        /// change, so the three values stay consistent only if callers set all of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"CI_GPS_TIMESTAMP", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_GPS_TIMESTAMP
        {
            get => this._CI_GPS_TIMESTAMP;
            set
            {
                this._CI_GPS_TIMESTAMP = value;
                this.OnPropertyChanged("CI_GPS_TIMESTAMP");
            }
        } //end property - CI_GPS_TIMESTAMP


        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"CI_MAP_OVERLAY_CLASS", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_MAP_OVERLAY_CLASS
        {
            get => this._CI_MAP_OVERLAY_CLASS;
            set
            {
                this._CI_MAP_OVERLAY_CLASS = value;
                this.OnPropertyChanged("CI_MAP_OVERLAY_CLASS");
            }
        } //end property - CI_MAP_OVERLAY_CLASS


        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"CI_GCM_REGISTRATION_ID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_GCM_REGISTRATION_ID
        {
            get => this._CI_GCM_REGISTRATION_ID;
            set
            {
                this._CI_GCM_REGISTRATION_ID = value;
                this.OnPropertyChanged("CI_GCM_REGISTRATION_ID");
            }
        } //end property - CI_GCM_REGISTRATION_ID



        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"CI_RIOSLITE_DEVICE_ID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RIOSLITE_DEVICE_ID
        {
            get => this._CI_RIOSLITE_DEVICE_ID;
            set
            {
                this._CI_RIOSLITE_DEVICE_ID = value;
                this.OnPropertyChanged("CI_RIOSLITE_DEVICE_ID");
            }
        } //end property - CI_RIOSLITE_DEVICE_ID


        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"CI_SCREEN_ALERT_STATE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_SCREEN_ALERT_STATE
        {
            get => this._CI_SCREEN_ALERT_STATE;
            set
            {
                this._CI_SCREEN_ALERT_STATE = value;
                this.OnPropertyChanged("CI_SCREEN_ALERT_STATE");
            }
        } //end property - CI_SCREEN_ALERT_STATE



        /// <summary>
        /// Tags 19 to 28 hold the ten RADIOCHAT_SUBID strings in order, with the tenth named
        /// SUBIDA. Each one is an independent optional field, and empty values are not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID1
        {
            get => this._CI_RADIOCHAT_SUBID1;
            set
            {
                this._CI_RADIOCHAT_SUBID1 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID1");
            }
        } //end property - CI_RADIOCHAT_SUBID1


        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID2", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID2
        {
            get => this._CI_RADIOCHAT_SUBID2;
            set
            {
                this._CI_RADIOCHAT_SUBID2 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID2");
            }
        } //end property - CI_RADIOCHAT_SUBID2


        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID3", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID3
        {
            get => this._CI_RADIOCHAT_SUBID3;
            set
            {
                this._CI_RADIOCHAT_SUBID3 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID3");
            }
        } //end property - CI_RADIOCHAT_SUBID3


        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID4", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID4
        {
            get => this._CI_RADIOCHAT_SUBID4;
            set
            {
                this._CI_RADIOCHAT_SUBID4 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID4");
            }
        } //end property - CI_RADIOCHAT_SUBID4


        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID5", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID5
        {
            get => this._CI_RADIOCHAT_SUBID5;
            set
            {
                this._CI_RADIOCHAT_SUBID5 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID5");
            }
        } //end property - CI_RADIOCHAT_SUBID5


        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID6", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID6
        {
            get => this._CI_RADIOCHAT_SUBID6;
            set
            {
                this._CI_RADIOCHAT_SUBID6 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID6");
            }
        } //end property - CI_RADIOCHAT_SUBID6


        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID7", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID7
        {
            get => this._CI_RADIOCHAT_SUBID7;
            set
            {
                this._CI_RADIOCHAT_SUBID7 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID7");
            }
        } //end property - CI_RADIOCHAT_SUBID7


        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID8", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID8
        {
            get => this._CI_RADIOCHAT_SUBID8;
            set
            {
                this._CI_RADIOCHAT_SUBID8 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID8");
            }
        } //end property - CI_RADIOCHAT_SUBID8


        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"CI_RADIOCHAT_SUBID9", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBID9
        {
            get => this._CI_RADIOCHAT_SUBID9;
            set
            {
                this._CI_RADIOCHAT_SUBID9 = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBID9");
            }
        } //end property - CI_RADIOCHAT_SUBID9


        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"CI_RADIOCHAT_SUBIDA", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_RADIOCHAT_SUBIDA
        {
            get => this._CI_RADIOCHAT_SUBIDA;
            set
            {
                this._CI_RADIOCHAT_SUBIDA = value;
                this.OnPropertyChanged("CI_RADIOCHAT_SUBIDA");
            }
        } //end property - CI_RADIOCHAT_SUBIDA


        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"CI_VOIP_ACCEPT_CONNECTION", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_VOIP_ACCEPT_CONNECTION
        {
            get => this._CI_VOIP_ACCEPT_CONNECTION;
            set
            {
                this._CI_VOIP_ACCEPT_CONNECTION = value;
                this.OnPropertyChanged("CI_VOIP_ACCEPT_CONNECTION");
            }
        } //end property - CI_VOIP_ACCEPT_CONNECTION


        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"CI_SCREEN_ACTIVITY_INDICATOR", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_SCREEN_ACTIVITY_INDICATOR
        {
            get => this._CI_SCREEN_ACTIVITY_INDICATOR;
            set
            {
                this._CI_SCREEN_ACTIVITY_INDICATOR = value;
                this.OnPropertyChanged("CI_SCREEN_ACTIVITY_INDICATOR");
            }
        } //end property - CI_SCREEN_ACTIVITY_INDICATOR


        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"CI_PORT_CAPS_MULTI_CHANNEL", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CAPS_MULTI_CHANNEL
        {
            get => this._CI_PORT_CAPS_MULTI_CHANNEL;
            set
            {
                this._CI_PORT_CAPS_MULTI_CHANNEL = value;
                this.OnPropertyChanged("CI_PORT_CAPS_MULTI_CHANNEL");
            }
        } //end property - CI_PORT_CAPS_MULTI_CHANNEL


        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"CI_PDA_DEVICE_TYPE", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PDA_DEVICE_TYPE
        {
            get => this._CI_PDA_DEVICE_TYPE;
            set
            {
                this._CI_PDA_DEVICE_TYPE = value;
                this.OnPropertyChanged("CI_PDA_DEVICE_TYPE");
            }
        } //end property - CI_PDA_DEVICE_TYPE


        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"CI_VOIP_CLIENT_NAME", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CI_VOIP_CLIENT_NAME
        {
            get => this._CI_VOIP_CLIENT_NAME;
            set
            {
                this._CI_VOIP_CLIENT_NAME = value;
                this.OnPropertyChanged("CI_VOIP_CLIENT_NAME");
            }
        } //end property - CI_VOIP_CLIENT_NAME


        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"CI_PROFILE_ID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PROFILE_ID
        {
            get => this._CI_PROFILE_ID;
            set
            {
                this._CI_PROFILE_ID = value;
                this.OnPropertyChanged("CI_PROFILE_ID");
            }
        } //end property - CI_PROFILE_ID

        /// <summary>
        /// Tags 34 to 38 directly follow 33 with no gaps in the optional range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"CI_PORT_CONTROL_HEAD", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_PORT_CONTROL_HEAD
        {
            get => this._CI_PORT_CONTROL_HEAD;
            set
            {
                this._CI_PORT_CONTROL_HEAD = value;
                this.OnPropertyChanged("CI_PORT_CONTROL_HEAD");
            }
        } //end property - CI_PORT_CONTROL_HEAD

        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"CI_LIC_USID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_LIC_USID
        {
            get => this._CI_LIC_USID;
            set
            {
                this._CI_LIC_USID = value;
                this.OnPropertyChanged("CI_LIC_USID");
            }
        } //end property - CI_LIC_USID

        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"CI_LIC_GROUP_ID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_LIC_GROUP_ID
        {
            get => this._CI_LIC_GROUP_ID;
            set
            {
                this._CI_LIC_GROUP_ID = value;
                this.OnPropertyChanged("CI_LIC_GROUP_ID");
            }
        } //end property - CI_LIC_GROUP_ID

        /// <summary>
        /// CI_LIC_MAX_GROUP_MEMBERS uses the highest optional tag, 38. A new optional field needs a
        /// tag not yet used in this class, such as 39; reusing a number would make old data decode
        /// into the wrong property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name = @"CI_LIC_MAX_GROUP_MEMBERS", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint CI_LIC_MAX_GROUP_MEMBERS
        {
            get => this._CI_LIC_MAX_GROUP_MEMBERS;
            set
            {
                this._CI_LIC_MAX_GROUP_MEMBERS = value;
                this.OnPropertyChanged("CI_LIC_MAX_GROUP_MEMBERS");
            }
        } //end property - CI_LIC_MAX_GROUP_MEMBERS


        /// <summary>
        /// Unlike the optional fields above, this one has IsRequired set to true and no
        /// DefaultValue. protobuf-net always writes tag 100, including the value 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(100, IsRequired = true, Name = @"AssetID", DataFormat = DataFormat.TwosComplement)]
        public uint AssetID
        {
            get => this._AssetID;
            set
            {
                this._AssetID = value;
                this.OnPropertyChanged("AssetID");
            }
        }


        /// <summary>
        /// Get-only, so callers and protobuf-net add to the list in place. Because the list is
        /// never replaced, a reference to it taken earlier stays valid.
        /// </summary>
        [global::ProtoBuf.ProtoMember(101, Name = @"DestPorts", DataFormat = DataFormat.Default)]
        public List<RIOSPortDest> DestPorts => this._DestPorts;


        /// <summary>
        /// Raw bytes at tag 102 with DefaultValue set to null. A null array is left out of the
        /// output and reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name = @"connect_graph", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] connect_graph
        {
            get => this._connect_graph;
            set
            {
                this._connect_graph = value;
                this.OnPropertyChanged("connect_graph");
            }
        }

        /// <summary>
        /// Raised by every setter in this class. Changes to the contents of DestPorts are not
        /// reported through it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can intercept or extend notifications. The other
        /// two classes in this file repeat the same body.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check. A handler removed on
            // another thread between the check and the call therefore cannot cause a
            // NullReferenceException.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } //end method - OnPropertyChanged


        /// <summary>
        /// Explicit IExtensible member used by protobuf-net. Extensible.GetExtensionObject creates
        /// the extension and stores it in extensionObject only when createIfMissing is true;
        /// otherwise it returns whatever is stored there, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }


    /// <summary>
    /// Groups the ports of one site: a required siteid at tag 1 and a repeated RIOSLitePort list at
    /// tag 2. UDBOperation embeds this type at tag 14 as site_ports.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"RIOSSitePorts")]
    public class RIOSSitePorts : IExtensible, INotifyPropertyChanged
    {
        private uint _siteid;
        /// <summary>
        /// Readonly and never null. Deserializing appends each decoded port to this list, so
        /// decoding into an instance that already has ports keeps the old entries as well.
        /// </summary>
        private readonly List<RIOSLitePort> _ports = new List<RIOSLitePort>();
        private IExtension extensionObject;

        /// <summary>
        /// Required, so siteid is written even when it is 0. A decoded message that lacks tag 1
        /// leaves the field at its default of 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"siteid", DataFormat = DataFormat.TwosComplement)]
        public uint siteid
        {
            get => this._siteid;
            set
            {
                this._siteid = value;
                this.OnPropertyChanged("siteid");
            }
        }

        /// <summary>
        /// Replacing a port inside this list, or changing one, raises nothing on RIOSSitePorts.
        /// Only the port's own PropertyChanged event reports changes to its fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"ports", DataFormat = DataFormat.Default)]
        public List<RIOSLitePort> ports => this._ports;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same null-safe raise pattern as in RIOSLitePort. siteid is the only setter in this class
        /// that calls it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } //end method - OnPropertyChanged


        /// <summary>
        /// Lets protobuf-net keep unrecognised fields of a site-ports message in extensionObject
        /// across a read followed by a rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries one command code plus whichever of the following fields a command uses. Only
    /// UDBCommand is required; the other scalars are skipped at their defaults and empty lists and
    /// null members write nothing. A message with only UDBCommand set therefore encodes tag 1 and
    /// nothing else.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"UDBOperation")]
    public class UDBOperation : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// No initializer, so a new operation holds the default value of UDBCommandCode until
        /// UDBCommand is set.
        /// </summary>
        private UDBCommandCode _UDBCommand;
        private uint _status_code = default(uint);
        private string _status_msg = "";
        /// <summary>
        /// Both lists are readonly and created here, so Users and Groups are never null. A decoded
        /// message fills them in place.
        /// </summary>
        private readonly List<RIOSUserRecord> _Users = new List<RIOSUserRecord>();
        private readonly List<AccessRightsGroup> _Groups = new List<AccessRightsGroup>();
        private uint _group_id = default(uint);
        private uint _user_id = default(uint);
        private string _LogonName = "";
        private string _LogonPassword = "";
        /// <summary>
        /// Null until set. DefaultValue(null) means a missing session id is not written, and the
        /// setter keeps the caller's array reference rather than a copy.
        /// </summary>
        private byte[] _SessionId = default(byte[]);
        private uint _ApplicationType = default(uint);
        private uint _SiteID = default(uint);
        private uint _Global_State = default(uint);
        /// <summary>
        /// Optional nested message. Null means there is no site port data, and nothing is written
        /// for tag 14 in that case.
        /// </summary>
        private RIOSSitePorts _site_ports;
        private IExtension extensionObject;


        /// <summary>
        /// Tag 1 is required and is written as a varint even when it holds the type's default
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UDBCommand", DataFormat = DataFormat.TwosComplement)]
        public UDBCommandCode UDBCommand
        {
            get => this._UDBCommand;
            set
            {
                this._UDBCommand = value;
                this.OnPropertyChanged("UDBCommand");
            }
        }

        /// <summary>
        /// status_code and status_msg at tags 2 and 3 are optional. A 0 code or an empty message is
        /// not written, so a reader cannot tell them apart from fields the sender never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status_code", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint status_code
        {
            get => this._status_code;
            set
            {
                this._status_code = value;
                this.OnPropertyChanged("status_code");
            }
        } //end property - status_code


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"status_msg", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string status_msg
        {
            get => this._status_msg;
            set
            {
                this._status_msg = value;
                this.OnPropertyChanged("status_msg");
            }
        } //end property - status_msg


        /// <summary>
        /// Repeated RIOSUserRecord entries at tag 4. protobuf-net adds each decoded record to the
        /// existing list, so decoding into an instance that already holds records keeps the old
        /// ones too.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"Users", DataFormat = DataFormat.Default)]
        public List<RIOSUserRecord> Users => this._Users;


        /// <summary>
        /// AccessRightsGroup entries at tag 5 follow the same in-place, append-on-read rule as
        /// Users.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"Groups", DataFormat = DataFormat.Default)]
        public List<AccessRightsGroup> Groups => this._Groups;


        /// <summary>
        /// group_id and user_id at tags 6 and 7 are optional uints. A value of 0 is omitted on the
        /// wire, just like the other scalar defaults in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"group_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint group_id
        {
            get => this._group_id;
            set
            {
                this._group_id = value;
                this.OnPropertyChanged("group_id");
            }
        } //end property - group_id


        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint user_id
        {
            get => this._user_id;
            set
            {
                this._user_id = value;
                this.OnPropertyChanged("user_id");
            }
        } //end property - user_id


        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"LogonName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string LogonName
        {
            get => this._LogonName;
            set
            {
                this._LogonName = value;
                this.OnPropertyChanged("LogonName");
            }
        } //end property - LogonName


        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"LogonPassword", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string LogonPassword
        {
            get => this._LogonPassword;
            set
            {
                this._LogonPassword = value;
                this.OnPropertyChanged("LogonPassword");
            }
        } //end property - LogonPassword


        /// <summary>
        /// Byte fields are written as length-prefixed data under tag 10. Changing the contents of
        /// the stored array afterwards changes what is serialized, without raising any event.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"SessionId", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] SessionId
        {
            get => this._SessionId;
            set
            {
                this._SessionId = value;
                this.OnPropertyChanged("SessionId");
            }
        } //end property - SessionId


        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"ApplicationType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint ApplicationType
        {
            get => this._ApplicationType;
            set
            {
                this._ApplicationType = value;
                this.OnPropertyChanged("ApplicationType");
            }
        } //end property - ApplicationType


        /// <summary>
        /// The operation's SiteID and the siteid inside site_ports are separate fields. Nothing in
        /// this class keeps them equal.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"SiteID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint SiteID
        {
            get => this._SiteID;
            set
            {
                this._SiteID = value;
                this.OnPropertyChanged("SiteID");
            }
        } //end property - SiteID


        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"Global_State", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint Global_State
        {
            get => this._Global_State;
            set
            {
                this._Global_State = value;
                this.OnPropertyChanged("Global_State");
            }
        } //end property - Global_State


        /// <summary>
        /// Replacing site_ports raises PropertyChanged on this operation. Changes made inside the
        /// nested RIOSSitePorts raise events only on that object, not here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"site_ports", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RIOSSitePorts site_ports
        {
            get => this._site_ports;
            set
            {
                this._site_ports = value;
                this.OnPropertyChanged("site_ports");
            }
        }

        /// <summary>
        /// Raised by every setter of this class. Changes to Users and Groups are not reported
        /// through it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same null-safe raise pattern as the other two classes; the local copy guards against a
        /// handler being removed concurrently.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } //end method - OnPropertyChanged


        /// <summary>
        /// Lets protobuf-net keep unrecognised fields of an operation in extensionObject, so they
        /// are written back out when the same instance is serialized again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
} //end namespace - bradavan.rios.udb
