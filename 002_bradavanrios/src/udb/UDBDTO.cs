/*
 * Defines four protobuf-net message types: a client user profile, a user record, a session, and a
 * port destination. Each one keeps its values in private fields behind properties. Every setter
 * stores the new value and then raises PropertyChanged with the property's name, so bound
 * listeners see each assignment. Optional members carry a DefaultValue that matches their field
 * initializer, so a value left at its default is not written and a missing field reads back as
 * that default. Each type also keeps an extension object that holds unknown fields read from the
 * wire, so those fields survive a read-and-write round trip.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using bradavan.rios.api;

namespace bradavan.rios.udb
{
    /// <summary>
    /// The ProtoContract name is the message name written into any generated schema. The wire
    /// itself identifies members only by the numeric tags on the properties, so changing a tag
    /// breaks compatibility with data that is already stored or in transit.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "RIOSClientUserProfile")]
    public class RIOSClientUserProfile : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The field initializers are the values a new instance starts with, and also what optional
        /// members keep when their tag is absent from the input.
        /// </summary>
        private uint _UserID = 0U;
        private uint _auto_return_to_homesite = 0U;
        private bool _auto_open_snapshots = false;

        /// <summary>
        /// The parameterless constructor lets the serializer create an empty instance and then fill
        /// its members tag by tag.
        /// </summary>
        public RIOSClientUserProfile() { }

        /// <summary>
        /// TwosComplement writes a uint as a plain varint. Small identifiers take few bytes, for
        /// example 5 takes one byte. Because the field is required, it is written even when it is
        /// 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "UserID", DataFormat = DataFormat.TwosComplement)]
        public uint UserID
        {
            get { return _UserID; }
            set { _UserID = value; OnPropertyChanged("UserID"); }
        }

        /// <summary>
        /// DefaultValue(0L) tells protobuf-net to skip this field when the value is 0. A reader
        /// that finds no tag 2 leaves the initializer's 0 in place, so 0 and "absent" look the same
        /// to it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "auto_return_to_homesite", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint auto_return_to_homesite
        {
            get { return _auto_return_to_homesite; }
            set { _auto_return_to_homesite = value; OnPropertyChanged("auto_return_to_homesite"); }
        }

        [ProtoMember(3, IsRequired = false, Name = "auto_open_snapshots", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool auto_open_snapshots
        {
            get { return _auto_open_snapshots; }
            set { _auto_open_snapshots = value; OnPropertyChanged("auto_open_snapshots"); }
        }

        /// <summary>
        /// Setters raise this on every assignment, including when the new value equals the old one.
        /// During deserialization the setters also run, but a freshly built instance normally has
        /// no handlers attached yet.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can intercept or add to change notification without overriding
        /// each setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first. If the last subscriber detaches between the
            // null check and the call, the invocation still uses the copy instead of throwing on
            // null.
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Holds unknown tags that the reader keeps. It stays null until something asks for it with
        /// createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. It delegates lazy creation of the extension store to
        /// protobuf-net's helper, which works on the field passed by ref.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wire tags 1 to 24 do not follow the order of the backing fields. RCProfile is tag 12 and
    /// AltUserCert is tag 20, so look up tags on the properties rather than the field list.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "RIOSUserRecord")]
    public class RIOSUserRecord : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Reference-type members start as null or "". Those that start as "" pair with
        /// DefaultValue(""), so an empty string is omitted when written and restored as "" when
        /// read.
        /// </summary>
        private uint _UserID = 0U;
        private string _UserPath = null;
        private string _DisplayName = null;
        private string _LogonName = null;
        private string _LogonPass = null;
        /// <summary>
        /// The enum is encoded as its underlying integer, using the varint format declared on tag
        /// 6.
        /// </summary>
        private UserStatusType _UserStatus = default(UserStatusType);
        private bool _IsGlobal = false;
        private uint _StartTime = 0U;
        private uint _EndTime = 0U;
        private uint _AccessGroupId = 0U;
        private AccessRightsGroup _UserAccessGroup = null;
        /// <summary>
        /// Because these initializers are "" rather than null, a record read from data that lacks
        /// tags 14–16, 18 or 24 still yields empty strings.
        /// </summary>
        private string _Email_Address = "";
        private string _Phone_Number = "";
        private string _User_Notes = "";
        private byte[] _Client_Cert = null;
        private string _Client_Cert_Name = "";
        private byte[] _SiteProfile = null;
        private RIOSClientUserProfile _RCProfile = null;
        private bool _IsSystemUser = false;
        private RIOSCertificate _AltUserCert = null;
        private uint _PC_AssetID = 0U;
        private uint _PDA_AssetID = 0U;
        private uint _FailedLogonCount = 0U;
        private string _CertValidationState = "";

        /// <summary>
        /// An empty constructor lets the serializer build the record and then assign each present
        /// tag through the setters.
        /// </summary>
        public RIOSUserRecord() { }

        [ProtoMember(1, IsRequired = true, Name = "UserID", DataFormat = DataFormat.TwosComplement)]
        public uint UserID
        {
            get { return _UserID; }
            set { _UserID = value; OnPropertyChanged("UserID"); }
        }

        /// <summary>
        /// Tags 1–7, 10 and 13 are required. They are written even when empty or zero, so they
        /// appear on the wire for every record.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "UserPath", DataFormat = DataFormat.Default)]
        public string UserPath
        {
            get { return _UserPath; }
            set { _UserPath = value; OnPropertyChanged("UserPath"); }
        }

        [ProtoMember(3, IsRequired = true, Name = "DisplayName", DataFormat = DataFormat.Default)]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; OnPropertyChanged("DisplayName"); }
        }

        [ProtoMember(4, IsRequired = true, Name = "LogonName", DataFormat = DataFormat.Default)]
        public string LogonName
        {
            get { return _LogonName; }
            set { _LogonName = value; OnPropertyChanged("LogonName"); }
        }

        [ProtoMember(5, IsRequired = true, Name = "LogonPass", DataFormat = DataFormat.Default)]
        public string LogonPass
        {
            get { return _LogonPass; }
            set { _LogonPass = value; OnPropertyChanged("LogonPass"); }
        }

        [ProtoMember(6, IsRequired = true, Name = "UserStatus", DataFormat = DataFormat.TwosComplement)]
        public UserStatusType UserStatus
        {
            get { return _UserStatus; }
            set { _UserStatus = value; OnPropertyChanged("UserStatus"); }
        }

        [ProtoMember(7, IsRequired = true, Name = "IsGlobal", DataFormat = DataFormat.Default)]
        public bool IsGlobal
        {
            get { return _IsGlobal; }
            set { _IsGlobal = value; OnPropertyChanged("IsGlobal"); }
        }

        /// <summary>
        /// StartTime and EndTime are skipped on write when 0. A 0 read back may therefore mean the
        /// field was never sent.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = "StartTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; OnPropertyChanged("StartTime"); }
        }

        [ProtoMember(9, IsRequired = false, Name = "EndTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; OnPropertyChanged("EndTime"); }
        }

        [ProtoMember(10, IsRequired = true, Name = "AccessGroupId", DataFormat = DataFormat.TwosComplement)]
        public uint AccessGroupId
        {
            get { return _AccessGroupId; }
            set { _AccessGroupId = value; OnPropertyChanged("AccessGroupId"); }
        }

        /// <summary>
        /// UserAccessGroup, RCProfile and AltUserCert are written as nested length-prefixed
        /// messages. DefaultValue(null) plus a null value means the tag is left out entirely.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = "UserAccessGroup", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public AccessRightsGroup UserAccessGroup
        {
            get { return _UserAccessGroup; }
            set { _UserAccessGroup = value; OnPropertyChanged("UserAccessGroup"); }
        }

        /// <summary>
        /// Assigning a new profile object raises RCProfile here. Later changes inside that profile
        /// raise only the profile's own PropertyChanged and do not bubble up to the record.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = "RCProfile", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public RIOSClientUserProfile RCProfile
        {
            get { return _RCProfile; }
            set { _RCProfile = value; OnPropertyChanged("RCProfile"); }
        }

        [ProtoMember(13, IsRequired = true, Name = "IsSystemUser", DataFormat = DataFormat.Default)]
        public bool IsSystemUser
        {
            get { return _IsSystemUser; }
            set { _IsSystemUser = value; OnPropertyChanged("IsSystemUser"); }
        }

        [ProtoMember(14, IsRequired = false, Name = "Email_Address", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Email_Address
        {
            get { return _Email_Address; }
            set { _Email_Address = value; OnPropertyChanged("Email_Address"); }
        }

        [ProtoMember(15, IsRequired = false, Name = "Phone_Number", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Phone_Number
        {
            get { return _Phone_Number; }
            set { _Phone_Number = value; OnPropertyChanged("Phone_Number"); }
        }

        [ProtoMember(16, IsRequired = false, Name = "User_Notes", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string User_Notes
        {
            get { return _User_Notes; }
            set { _User_Notes = value; OnPropertyChanged("User_Notes"); }
        }

        /// <summary>
        /// The setter keeps the caller's array reference as given. Later edits to the array's bytes
        /// show through this property and raise no change event.
        /// </summary>
        [ProtoMember(17, IsRequired = false, Name = "Client_Cert", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public byte[] Client_Cert
        {
            get { return _Client_Cert; }
            set { _Client_Cert = value; OnPropertyChanged("Client_Cert"); }
        }

        [ProtoMember(18, IsRequired = false, Name = "Client_Cert_Name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Client_Cert_Name
        {
            get { return _Client_Cert_Name; }
            set { _Client_Cert_Name = value; OnPropertyChanged("Client_Cert_Name"); }
        }

        [ProtoMember(19, IsRequired = false, Name = "SiteProfile", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public byte[] SiteProfile
        {
            get { return _SiteProfile; }
            set { _SiteProfile = value; OnPropertyChanged("SiteProfile"); }
        }

        [ProtoMember(20, IsRequired = false, Name = "AltUserCert", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public RIOSCertificate AltUserCert
        {
            get { return _AltUserCert; }
            set { _AltUserCert = value; OnPropertyChanged("AltUserCert"); }
        }

        [ProtoMember(21, IsRequired = false, Name = "PC_AssetID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint PC_AssetID
        {
            get { return _PC_AssetID; }
            set { _PC_AssetID = value; OnPropertyChanged("PC_AssetID"); }
        }

        [ProtoMember(22, IsRequired = false, Name = "PDA_AssetID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint PDA_AssetID
        {
            get { return _PDA_AssetID; }
            set { _PDA_AssetID = value; OnPropertyChanged("PDA_AssetID"); }
        }

        [ProtoMember(23, IsRequired = false, Name = "FailedLogonCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint FailedLogonCount
        {
            get { return _FailedLogonCount; }
            set { _FailedLogonCount = value; OnPropertyChanged("FailedLogonCount"); }
        }

        /// <summary>
        /// Tag 24 is the highest tag in this record. Any new member needs an unused number, and the
        /// extension object carries tags that this class does not declare.
        /// </summary>
        [ProtoMember(24, IsRequired = false, Name = "CertValidationState", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string CertValidationState
        {
            get { return _CertValidationState; }
            set { _CertValidationState = value; OnPropertyChanged("CertValidationState"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Session messages declare every member as required, so all seven tags are written for each
    /// instance, including zeros and empty values.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "RIOSSession")]
    public class RIOSSession : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// SessionID starts as null, while its tag is marked required.
        /// </summary>
        private byte[] _SessionID = null;
        private uint _UserID = 0U;
        private string _IPAddress = null;
        private uint _StartTime = 0U;
        private uint _LogonAsset = 0U;
        private uint _CID = 0U;
        private uint _AppType = 0U;

        public RIOSSession() { }

        /// <summary>
        /// The byte array is written as a length-prefixed block, and the setter keeps whatever
        /// reference it is given.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "SessionID", DataFormat = DataFormat.Default)]
        public byte[] SessionID
        {
            get { return _SessionID; }
            // Raising the event here reports a replacement of the array, not a change to its
            // contents.
            set { _SessionID = value; OnPropertyChanged("SessionID"); }
        }

        [ProtoMember(2, IsRequired = true, Name = "UserID", DataFormat = DataFormat.TwosComplement)]
        public uint UserID
        {
            get { return _UserID; }
            set { _UserID = value; OnPropertyChanged("UserID"); }
        }

        [ProtoMember(3, IsRequired = true, Name = "IPAddress", DataFormat = DataFormat.Default)]
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; OnPropertyChanged("IPAddress"); }
        }

        [ProtoMember(4, IsRequired = true, Name = "StartTime", DataFormat = DataFormat.TwosComplement)]
        public uint StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; OnPropertyChanged("StartTime"); }
        }

        [ProtoMember(5, IsRequired = true, Name = "LogonAsset", DataFormat = DataFormat.TwosComplement)]
        public uint LogonAsset
        {
            get { return _LogonAsset; }
            set { _LogonAsset = value; OnPropertyChanged("LogonAsset"); }
        }

        [ProtoMember(6, IsRequired = true, Name = "CID", DataFormat = DataFormat.TwosComplement)]
        public uint CID
        {
            get { return _CID; }
            set { _CID = value; OnPropertyChanged("CID"); }
        }

        [ProtoMember(7, IsRequired = true, Name = "AppType", DataFormat = DataFormat.TwosComplement)]
        public uint AppType
        {
            get { return _AppType; }
            set { _AppType = value; OnPropertyChanged("AppType"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All four members of a port destination are optional with a default of 0. An instance with
    /// every value at 0 is written with no tags at all.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "RIOSPortDest")]
    public class RIOSPortDest : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Each field starts at 0, matching its DefaultValue, so absent tags and zero values read
        /// back the same.
        /// </summary>
        private uint _NetID = 0U;
        private uint _NetType = 0U;
        private uint _DestFlags = 0U;
        private uint _MemberID = 0U;

        public RIOSPortDest() { }

        /// <summary>
        /// For example, NetID 7 with the other members at 0 writes only tag 1. A reader then gets
        /// NetID 7 and 0 for the rest.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "NetID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint NetID
        {
            get { return _NetID; }
            set { _NetID = value; OnPropertyChanged("NetID"); }
        }

        [ProtoMember(2, IsRequired = false, Name = "NetType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint NetType
        {
            get { return _NetType; }
            set { _NetType = value; OnPropertyChanged("NetType"); }
        }

        [ProtoMember(3, IsRequired = false, Name = "DestFlags", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint DestFlags
        {
            get { return _DestFlags; }
            set { _DestFlags = value; OnPropertyChanged("DestFlags"); }
        }

        [ProtoMember(4, IsRequired = false, Name = "MemberID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint MemberID
        {
            get { return _MemberID; }
            set { _MemberID = value; OnPropertyChanged("MemberID"); }
        }

        /// <summary>
        /// This follows the same pattern as the other types: one notification per setter call,
        /// named after the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Unknown tags read into a port destination are kept here, so writing it again passes them
        /// along.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
