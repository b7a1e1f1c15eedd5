/*
 * Defines protobuf-net message contracts for a group's access rights. An AccessRightsGroup holds
 * group-wide permission flags, a list of PortPermissions entries, an optional RIOSLiteViews block
 * and an optional LDAPClientConfig block, so one group serializes as one nested message. Each
 * class keeps every value in a private backing field whose public setter assigns it and then
 * raises PropertyChanged with the property's name, so subscribers see each edit. Each class also
 * keeps an IExtension store, so fields this contract does not declare, when read from a stream,
 * stay with the instance. The numbers in ProtoMember are the wire identity of each field; the
 * names are only labels.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace bradavan.rios.udb
{
    /// <summary>
    /// One entry of per-port flags, identified by PortIndex; AccessRightsGroup holds a list of
    /// these. All thirteen members are IsRequired, so protobuf-net writes each one even when it is
    /// false or zero, and every message written from this class carries tags 1 to 13.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"PortPermissions")]
    public class PortPermissions : IExtensible, INotifyPropertyChanged
    {
        private uint _PortIndex;
        /// <summary>
        /// TwosComplement on a uint writes a plain varint: an index of 5 takes one byte and an
        /// index of 300 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"PortIndex", DataFormat = DataFormat.TwosComplement)]
        public uint PortIndex
        {
            get { return _PortIndex; }
            // The setter raises PropertyChanged on every assignment, even when the new value
            // equals the old one, because no comparison is made. The field is set first, so a
            // handler that reads the property sees the new value.
            set { _PortIndex = value; OnPropertyChanged("PortIndex"); }
        }

        private bool _CanMakeAndBreakGroups;
        /// <summary>
        /// A required bool is written as a key byte plus a 0 or 1 varint. Every key here is one
        /// byte, since tag 13 gives 13 shifted left 3, which is 104, below 128. So an instance with
        /// PortIndex under 128 always encodes to 26 bytes, whatever its flags.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"CanMakeAndBreakGroups", DataFormat = DataFormat.Default)]
        public bool CanMakeAndBreakGroups
        {
            get { return _CanMakeAndBreakGroups; }
            set { _CanMakeAndBreakGroups = value; OnPropertyChanged("CanMakeAndBreakGroups"); }
        }

        private bool _CanRecordThisPort;
        [ProtoMember(3, IsRequired = true, Name = "CanRecordThisPort", DataFormat = DataFormat.Default)]
        public bool CanRecordThisPort
        {
            get { return _CanRecordThisPort; }
            set { _CanRecordThisPort = value; OnPropertyChanged("CanRecordThisPort"); }
        }

        private bool _CanChatWithThisPort;
        [ProtoMember(4, IsRequired = true, Name = "CanChatWithThisPort", DataFormat = DataFormat.Default)]
        public bool CanChatWithThisPort
        {
            get { return _CanChatWithThisPort; }
            set { _CanChatWithThisPort = value; OnPropertyChanged("CanChatWithThisPort"); }
        }

        private bool _CanUseVoicePrompts;
        [ProtoMember(5, IsRequired = true, Name = "CanUseVoicePrompts", DataFormat = DataFormat.Default)]
        public bool CanUseVoicePrompts
        {
            get { return _CanUseVoicePrompts; }
            set { _CanUseVoicePrompts = value; OnPropertyChanged("CanUseVoicePrompts"); }
        }

        /// <summary>
        /// Tag 6 identifies this member on the wire. The property and Name strings can be respelled
        /// without changing the binary form. Changing the number would make existing data be read
        /// into whichever member now owns 6, or be kept only in the extension store.
        /// </summary>
        private bool _CanTransmistOnPort;
        [ProtoMember(6, IsRequired = true, Name = "CanTransmistOnPort", DataFormat = DataFormat.Default)]
        public bool CanTransmistOnPort
        {
            get { return _CanTransmistOnPort; }
            set { _CanTransmistOnPort = value; OnPropertyChanged("CanTransmistOnPort"); }
        }

        private bool _CanSendAlertSignals;
        [ProtoMember(7, IsRequired = true, Name = "CanSendAlertSignals", DataFormat = DataFormat.Default)]
        public bool CanSendAlertSignals
        {
            get { return _CanSendAlertSignals; }
            set { _CanSendAlertSignals = value; OnPropertyChanged("CanSendAlertSignals"); }
        }

        private bool _CanControlPort;
        [ProtoMember(8, IsRequired = true, Name = "CanControlPort", DataFormat = DataFormat.Default)]
        public bool CanControlPort
        {
            get { return _CanControlPort; }
            set { _CanControlPort = value; OnPropertyChanged("CanControlPort"); }
        }

        private bool _CanConfigurePort;
        [ProtoMember(9, IsRequired = true, Name = "CanConfigurePort", DataFormat = DataFormat.Default)]
        public bool CanConfigurePort
        {
            get { return _CanConfigurePort; }
            set { _CanConfigurePort = value; OnPropertyChanged("CanConfigurePort"); }
        }

        private bool _CanChangeUCHChannel;
        [ProtoMember(10, IsRequired = true, Name = @"CanChangeUCHChannel", DataFormat = DataFormat.Default)]
        public bool CanChangeUCHChannel
        {
            get { return _CanChangeUCHChannel; }
            set { _CanChangeUCHChannel = value; OnPropertyChanged("CanChangeUCHChannel"); }
        }

        private bool _CanMonitorAudioOnPort;
        [ProtoMember(11, IsRequired = true, Name = @"CanMonitorAudioOnPort", DataFormat = DataFormat.Default)]
        public bool CanMonitorAudioOnPort
        {
            get { return _CanMonitorAudioOnPort; }
            set { _CanMonitorAudioOnPort = value; OnPropertyChanged("CanMonitorAudioOnPort"); }
        }

        private bool _CanViewVideoFromPort;
        [ProtoMember(12, IsRequired = true, Name = "CanViewVideoFromPort", DataFormat = DataFormat.Default)]
        public bool CanViewVideoFromPort
        {
            get { return _CanViewVideoFromPort; }
            set { _CanViewVideoFromPort = value; OnPropertyChanged("CanViewVideoFromPort"); }
        }

        private bool _CanViewGPSFromPort;
        [ProtoMember(13, IsRequired = true, Name = "CanViewGPSFromPort", DataFormat = DataFormat.Default)]
        public bool CanViewGPSFromPort
        {
            get { return _CanViewGPSFromPort; }
            set { _CanViewGPSFromPort = value; OnPropertyChanged("CanViewGPSFromPort"); }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised synchronously from inside each setter through OnPropertyChanged. It reports only
        /// that a named property was assigned, not its old or new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in this class funnels through here, so one subscription sees all thirteen
        /// members by name. The null check means a setter raises nothing and does not throw when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion

        /// <summary>
        /// Holds protobuf-net's store for fields read from a stream that this contract does not
        /// declare, so such data is kept when the instance is written again. It stays null until
        /// something asks for it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Extensible.GetExtensionObject creates the store only when createIfMissing is true
            // and the field is still null. Otherwise it returns the existing store, or null if
            // there is none.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// View switches and a few settings grouped under the RIOSLite name, attached to a group
    /// through RIOSLiteAccess. Like LDAPClientConfig and unlike PortPermissions, every member is
    /// optional with a DefaultValue, so protobuf-net leaves out false, zero and empty values. An
    /// instance whose only true value is GroupListView writes a single field, tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RIOSLiteViews")]
    public class RIOSLiteViews : IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {
        private bool _AssetListView;

        /// <summary>
        /// DefaultValue(default(bool)) is false. With IsRequired = false, a false value is not
        /// written, and a reader that finds no tag 1 leaves the field at false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"AssetListView", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool AssetListView
        {
            get { return _AssetListView; }
            set { _AssetListView = value; OnPropertyChanged("AssetListView"); }
        }

        private bool _GroupListView;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"GroupListView", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool GroupListView
        {
            get { return _GroupListView; }
            set { _GroupListView = value; OnPropertyChanged("GroupListView"); }
        }

        private bool _VideoFeedsView;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"VideoFeedsView", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool VideoFeedsView
        {
            get { return _VideoFeedsView; }
            set { _VideoFeedsView = value; OnPropertyChanged("VideoFeedsView"); }
        }

        private bool _ChatRoomsView;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ChatRoomsView", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool ChatRoomsView
        {
            get { return _ChatRoomsView; }
            set { _ChatRoomsView = value; OnPropertyChanged("ChatRoomsView"); }
        }

        private bool _MapGroupView;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"MapGroupView", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool MapGroupView
        {
            get { return _MapGroupView; }
            set { _MapGroupView = value; OnPropertyChanged("MapGroupView"); }
        }

        private bool _VoipListView;
        /// <summary>
        /// These later members use the short attribute names from the using directives. They mean
        /// the same as the global-qualified forms above, and tags 6 to 14 continue the same
        /// numbering.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"VoipListView", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool VoipListView
        {
            get { return _VoipListView; }
            set { _VoipListView = value; OnPropertyChanged("VoipListView"); }
        }

        private bool _ChannelListView;
        [ProtoMember(7, IsRequired = false, Name = @"ChannelListView", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool ChannelListView
        {
            get { return _ChannelListView; }
            set { _ChannelListView = value; OnPropertyChanged("ChannelListView"); }
        }

        private bool _CameraView;
        [ProtoMember(8, IsRequired = false, Name = @"CameraView", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CameraView
        {
            get { return _CameraView; }
            set { _CameraView = value; OnPropertyChanged("CameraView"); }
        }

        private bool _FileTransView;
        [ProtoMember(9, IsRequired = false, Name = @"FileTransView", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool FileTransView
        {
            get { return _FileTransView; }
            set { _FileTransView = value; OnPropertyChanged("FileTransView"); }
        }

        private bool _SchedTransView;
        [ProtoMember(10, IsRequired = false, Name = @"SchedTransView", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool SchedTransView
        {
            get { return _SchedTransView; }
            set { _SchedTransView = value; OnPropertyChanged("SchedTransView"); }
        }
        /// <summary>
        /// Starts as an empty string rather than null, matching DefaultValue(""). A fresh instance
        /// therefore reads back empty and writes nothing for tag 11.
        /// </summary>
        private string _RIOSLiteSeedDial1 = "";
        [ProtoMember(11, IsRequired = false, Name = @"RIOSLiteSeedDial1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string RIOSLiteSeedDial1
        {
            get { return _RIOSLiteSeedDial1; }
            set { _RIOSLiteSeedDial1 = value; OnPropertyChanged("RIOSLiteSeedDial1"); }
        }

        private bool _RIOSLite_RapidPTTAlert;
        [ProtoMember(12, IsRequired = false, Name = @"RIOSLite_RapidPTTAlert", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool RIOSLite_RapidPTTAlert
        {
            get { return _RIOSLite_RapidPTTAlert; }
            set { _RIOSLite_RapidPTTAlert = value; OnPropertyChanged("RIOSLite_RapidPTTAlert"); }
        }

        private bool _RIOSLite_ReportDeviceState;
        [ProtoMember(13, IsRequired = false, Name = @"RIOSLite_ReportDeviceState", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool RIOSLite_ReportDeviceState
        {
            get { return _RIOSLite_ReportDeviceState; }
            set { _RIOSLite_ReportDeviceState = value; OnPropertyChanged("RIOSLite_ReportDeviceState"); }
        }

        /// <summary>
        /// A uint varint with a default of 0. A count of 0 is omitted, while a count of 3 writes
        /// two bytes: the key 14 shifted left 3, which is 112, and then the value 3.
        /// </summary>
        private uint _RIOSLite_RapidPTTCount;
        [ProtoMember(14, IsRequired = false, Name = @"RIOSLite_RapidPTTCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint RIOSLite_RapidPTTCount
        {
            get { return _RIOSLite_RapidPTTCount; }
            set { _RIOSLite_RapidPTTCount = value; OnPropertyChanged("RIOSLite_RapidPTTCount"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same pattern as in PortPermissions: each setter in RIOSLiteViews, including the string
        /// one, comes through here with its own property name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion

        private IExtension extensionObject;
        /// <summary>
        /// Returns this instance's own unknown-field store, so what a RIOSLiteViews message carried
        /// beyond tag 14 stays with it rather than with the owning group.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The group record: identity, application-level permission flags, per-port rights, raw rights
    /// words, status and group kind, an optional time window, and optional RIOSLite and LDAP
    /// settings. Tags 1 to 18 and 20 to 25 are IsRequired and always written. Tags 26 to 35 are
    /// optional and omitted at their defaults. The lists at 19 and 36 are repeated fields that
    /// write one entry per element.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"AccessRightsGroup")]
    public class AccessRightsGroup : IExtensible, INotifyPropertyChanged
    {
        private uint _GroupId;
        [ProtoMember(1, IsRequired = true, Name = @"GroupId", DataFormat = DataFormat.TwosComplement)]
        public uint GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; OnPropertyChanged("GroupId"); }
        }

        /// <summary>
        /// Unlike the optional strings in this document, this one has no initializer, so a newly
        /// created group has a null name until it is set.
        /// </summary>
        private string _GroupName;
        [ProtoMember(2, IsRequired = true, Name = @"GroupName", DataFormat = DataFormat.Default)]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; OnPropertyChanged("GroupName"); }
        }

        private bool _CanArrangeScreen;
        [ProtoMember(3, IsRequired = true, Name = "CanArrangeScreen", DataFormat = DataFormat.Default)]
        public bool CanArrangeScreen
        {
            get { return _CanArrangeScreen; }
            set { _CanArrangeScreen = value; OnPropertyChanged("CanArrangeScreen"); }
        }

        private bool _CanGotoUserSetup;
        [ProtoMember(4, IsRequired = true, Name = @"CanGotoUserSetup", DataFormat = DataFormat.Default)]
        public bool CanGotoUserSetup
        {
            get { return _CanGotoUserSetup; }
            set { _CanGotoUserSetup = value; OnPropertyChanged("CanGotoUserSetup"); }
        }

        private bool _CanUseRIOSClient;
        [ProtoMember(5, IsRequired = true, Name = @"CanUseRIOSClient", DataFormat = DataFormat.Default)]
        public bool CanUseRIOSClient
        {
            get { return _CanUseRIOSClient; }
            set { _CanUseRIOSClient = value; OnPropertyChanged("CanUseRIOSClient"); }
        }

        private bool _CanInitiateChatSessions;
        [ProtoMember(6, IsRequired = true, Name = @"CanInitiateChatSessions", DataFormat = DataFormat.Default)]
        public bool CanInitiateChatSessions
        {
            get { return _CanInitiateChatSessions; }
            set { _CanInitiateChatSessions = value; OnPropertyChanged("CanInitiateChatSessions"); }
        }

        private bool _CanUsePlaybackClient;
        [ProtoMember(7, IsRequired = true, Name = "CanUsePlaybackClient", DataFormat = DataFormat.Default)]
        public bool CanUsePlaybackClient
        {
            get { return _CanUsePlaybackClient; }
            set { _CanUsePlaybackClient = value; OnPropertyChanged("CanUsePlaybackClient"); }
        }

        private bool _CanLoadPresets;
        [ProtoMember(8, IsRequired = true, Name = "CanLoadPresets", DataFormat = DataFormat.Default)]
        public bool CanLoadPresets
        {
            get { return _CanLoadPresets; }
            set { _CanLoadPresets = value; OnPropertyChanged("CanLoadPresets"); }
        }

        private bool _CanSavePresets;
        [ProtoMember(9, IsRequired = true, Name = "CanSavePresets", DataFormat = DataFormat.Default)]
        public bool CanSavePresets
        {
            get { return _CanSavePresets; }
            set { _CanSavePresets = value; OnPropertyChanged("CanSavePresets"); }
        }

        private bool _CanSeeBandwidthIndicator;
        [ProtoMember(10, IsRequired = true, Name = @"CanSeeBandwidthIndicator", DataFormat = DataFormat.Default)]
        public bool CanSeeBandwidthIndicator
        {
            get { return _CanSeeBandwidthIndicator; }
            set { _CanSeeBandwidthIndicator = value; OnPropertyChanged("CanSeeBandwidthIndicator"); }
        }

        private bool _CanConfigureSites;
        [ProtoMember(11, IsRequired = true, Name = @"CanConfigureSites", DataFormat = DataFormat.Default)]
        public bool CanConfigureSites
        {
            get { return _CanConfigureSites; }
            set { _CanConfigureSites = value; OnPropertyChanged("CanConfigureSites"); }
        }

        private bool _CanControlMicVolume;
        [ProtoMember(12, IsRequired = true, Name = "CanControlMicVolume", DataFormat = DataFormat.Default)]
        public bool CanControlMicVolume
        {
            get { return _CanControlMicVolume; }
            set { _CanControlMicVolume = value; OnPropertyChanged("CanControlMicVolume"); }
        }

        private bool _CanControlRemoteAssets;
        [ProtoMember(13, IsRequired = true, Name = "CanControlRemoteAssets", DataFormat = DataFormat.Default)]
        public bool CanControlRemoteAssets
        {
            get { return _CanControlRemoteAssets; }
            set { _CanControlRemoteAssets = value; OnPropertyChanged("CanControlRemoteAssets"); }
        }

        private bool _CanConfigureRemoteAssets;
        [ProtoMember(14, IsRequired = true, Name = "CanConfigureRemoteAssets", DataFormat = DataFormat.Default)]
        public bool CanConfigureRemoteAssets
        {
            get { return _CanConfigureRemoteAssets; }
            set { _CanConfigureRemoteAssets = value; OnPropertyChanged("CanConfigureRemoteAssets"); }
        }

        private bool _CanSendPages;
        [ProtoMember(15, IsRequired = true, Name = "CanSendPages", DataFormat = DataFormat.Default)]
        public bool CanSendPages
        {
            get { return _CanSendPages; }
            set { _CanSendPages = value; OnPropertyChanged("CanSendPages"); }
        }

        /// <summary>
        /// From tag 16 on, the field key no longer fits in one byte (16 shifted left 3 is 128), so
        /// each member from here to tag 36 costs a two-byte key plus its value.
        /// </summary>
        private bool _CanAuthorPages;
        [ProtoMember(16, IsRequired = true, Name = @"CanAuthorPages", DataFormat = DataFormat.Default)]
        public bool CanAuthorPages
        {
            get { return _CanAuthorPages; }
            set { _CanAuthorPages = value; OnPropertyChanged("CanAuthorPages"); }
        }

        private bool _CanViewTransmissionLog;
        [ProtoMember(17, IsRequired = true, Name = @"CanViewTransmissionLog", DataFormat = DataFormat.Default)]
        public bool CanViewTransmissionLog
        {
            get { return _CanViewTransmissionLog; }
            set { _CanViewTransmissionLog = value; OnPropertyChanged("CanViewTransmissionLog"); }
        }

        private bool _CanSeeAllCallButton;
        [ProtoMember(18, IsRequired = true, Name = "CanSeeAllCallButton", DataFormat = DataFormat.Default)]
        public bool CanSeeAllCallButton
        {
            get { return _CanSeeAllCallButton; }
            set { _CanSeeAllCallButton = value; OnPropertyChanged("CanSeeAllCallButton"); }
        }

        /// <summary>
        /// A read-only list created with the instance. With no setter, protobuf-net fills this same
        /// list while reading, and callers add or remove entries on it directly. Reading into an
        /// instance that already holds entries appends to them. List edits raise no
        /// PropertyChanged, since only setters call OnPropertyChanged, and an empty list writes
        /// nothing for tag 19.
        /// </summary>
        private readonly List<PortPermissions> _PortsAccessRights = new List<PortPermissions>();
        [ProtoMember(19, Name = "PortsAccessRights", DataFormat = DataFormat.Default)]
        public List<PortPermissions> PortsAccessRights
        {
            get { return _PortsAccessRights; }
        }

        /// <summary>
        /// Stored independently of PortsAccessRights. Nothing in this class sets it from, or
        /// compares it with, the list's Count, so the two can hold different numbers.
        /// </summary>
        private uint _NumPorts;
        [ProtoMember(20, IsRequired = true, Name = "NumPorts", DataFormat = DataFormat.TwosComplement)]
        public uint NumPorts
        {
            get { return _NumPorts; }
            set { _NumPorts = value; OnPropertyChanged("NumPorts"); }
        }

        /// <summary>
        /// Raw uint values whose bits are not interpreted anywhere in this class. Being required,
        /// each is written even at 0, costing a one-byte key plus a one-byte varint for zero.
        /// </summary>
        private uint _UserRights;
        [ProtoMember(21, IsRequired = true, Name = "UserRights", DataFormat = DataFormat.TwosComplement)]
        public uint UserRights
        {
            get { return _UserRights; }
            set { _UserRights = value; OnPropertyChanged("UserRights"); }
        }

        private uint _UserRights2;
        [ProtoMember(22, IsRequired = true, Name = "UserRights2", DataFormat = DataFormat.TwosComplement)]
        public uint UserRights2
        {
            get { return _UserRights2; }
            set { _UserRights2 = value; OnPropertyChanged("UserRights2"); }
        }

        private UserStatusType _UserStatus;
        /// <summary>
        /// Written with TwosComplement varint encoding and, being required, written even when it
        /// holds its default value.
        /// </summary>
        [ProtoMember(23, IsRequired = true, Name = "UserStatus", DataFormat = DataFormat.TwosComplement)]
        public UserStatusType UserStatus
        {
            get { return _UserStatus; }
            set { _UserStatus = value; OnPropertyChanged("UserStatus"); }
        }

        private bool _IsGlobal;
        [ProtoMember(24, IsRequired = true, Name = "IsGlobal", DataFormat = DataFormat.Default)]
        public bool IsGlobal
        {
            get { return _IsGlobal; }
            set { _IsGlobal = value; OnPropertyChanged("IsGlobal"); }
        }

        private bool _IsSystemGroup;
        [ProtoMember(25, IsRequired = true, Name = "IsSystemGroup", DataFormat = DataFormat.Default)]
        public bool IsSystemGroup
        {
            get { return _IsSystemGroup; }
            set { _IsSystemGroup = value; OnPropertyChanged("IsSystemGroup"); }
        }

        /// <summary>
        /// An optional uint with a default of 0, so zero is not written. A reader cannot tell a
        /// zero from an absent field; both come back as 0.
        /// </summary>
        private uint _StartTime;
        [ProtoMember(26, IsRequired = false, Name = "StartTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; OnPropertyChanged("StartTime"); }
        }

        private uint _EndTime;
        [ProtoMember(27, IsRequired = false, Name = "EndTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; OnPropertyChanged("EndTime"); }
        }

        /// <summary>
        /// Tags 28 to 31 are optional flags, so false is omitted, and data written without them
        /// reads back as false.
        /// </summary>
        private bool _CanSeePlaybackButton;
        [ProtoMember(28, IsRequired = false, Name = "CanSeePlaybackButton", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CanSeePlaybackButton
        {
            get { return _CanSeePlaybackButton; }
            set { _CanSeePlaybackButton = value; OnPropertyChanged("CanSeePlaybackButton"); }
        }

        private bool _CanSeeRecordButton;
        [ProtoMember(29, IsRequired = false, Name = "CanSeeRecordButton", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CanSeeRecordButton
        {
            get { return _CanSeeRecordButton; }
            set { _CanSeeRecordButton = value; OnPropertyChanged("CanSeeRecordButton"); }
        }

        private bool _CanSelectSites;
        [ProtoMember(30, IsRequired = false, Name = "CanSelectSites", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CanSelectSites
        {
            get { return _CanSelectSites; }
            set { _CanSelectSites = value; OnPropertyChanged("CanSelectSites"); }
        }

        private bool _CanUseInstantRecall;
        [ProtoMember(31, IsRequired = false, Name = "CanUseInstantRecall", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CanUseInstantRecall
        {
            get { return _CanUseInstantRecall; }
            set { _CanUseInstantRecall = value; OnPropertyChanged("CanUseInstantRecall"); }
        }

        /// <summary>
        /// A nested message, null by default and not written while null. The setter notifies only
        /// when the reference is replaced; changes to the RIOSLiteViews object's own properties
        /// raise that object's event, not this group's.
        /// </summary>
        private RIOSLiteViews _RIOSLiteAccess;
        [ProtoMember(32, IsRequired = false, Name = "RIOSLiteAccess", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RIOSLiteViews RIOSLiteAccess
        {
            get { return _RIOSLiteAccess; }
            set { _RIOSLiteAccess = value; OnPropertyChanged("RIOSLiteAccess"); }
        }

        /// <summary>
        /// The LDAP members at tags 33 to 35 are stored side by side. Nothing here ties ldap_filter
        /// or ADConfig to whether use_ldap is true.
        /// </summary>
        private bool _use_ldap;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"use_ldap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool use_ldap
        {
            get { return _use_ldap; }
            set { _use_ldap = value; OnPropertyChanged("use_ldap"); }
        }

        /// <summary>
        /// Initialised to an empty string to match DefaultValue(""), so an unset filter is omitted
        /// on write and reads back as empty rather than null.
        /// </summary>
        private string _ldap_filter = "";
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"ldap_filter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string ldap_filter
        {
            get { return _ldap_filter; }
            set { _ldap_filter = value; OnPropertyChanged("ldap_filter"); }
        }

        /// <summary>
        /// Another nested message that is null until assigned and not written while null. Edits
        /// inside the LDAPClientConfig raise only that object's own PropertyChanged.
        /// </summary>
        private LDAPClientConfig _ADConfig;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"ADConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public LDAPClientConfig ADConfig
        {
            get { return _ADConfig; }
            set { _ADConfig = value; OnPropertyChanged("ADConfig"); }
        }

        /// <summary>
        /// Read-only like PortsAccessRights. IsPacked is not set, so each uint is written as its
        /// own key and varint under tag 36: three entries write three key-value pairs. Adding or
        /// removing entries raises no PropertyChanged.
        /// </summary>
        private readonly List<uint> _Authorized_Nets = new List<uint>();
        [global::ProtoBuf.ProtoMember(36, Name = @"Authorized_Nets", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> Authorized_Nets
        {
            get { return _Authorized_Nets; }
        }

        /// <summary>
        /// Every setter in AccessRightsGroup, including the two nested-object setters, goes through
        /// OnPropertyChanged. The two read-only lists never do.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;
        /// <summary>
        /// Keeps unknown fields for the group message itself. Unknown fields inside a nested
        /// PortPermissions, RIOSLiteViews or LDAPClientConfig land in that object's own store
        /// instead.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five optional strings, all starting empty and omitted from the stream while empty; a group
    /// refers to one instance through ADConfig. A field absent from the stream reads back as the
    /// empty string, because a newly created instance starts with it.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"LDAPClientConfig")]
    public class LDAPClientConfig : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Each string in this class follows the same rule: the initializer and DefaultValue("")
        /// agree, so a value of "" costs no bytes on the wire.
        /// </summary>
        private string _domain = "";
        [ProtoMember(1, IsRequired = false, Name = "domain", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string domain
        {
            get { return _domain; }
            set { _domain = value; OnPropertyChanged("domain"); }
        }

        private string _ipaddress = "";
        [ProtoMember(2, IsRequired = false, Name = @"ipaddress", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ipaddress
        {
            get { return _ipaddress; }
            set { _ipaddress = value; OnPropertyChanged("ipaddress"); }
        }

        private string _root_dn = "";
        [ProtoMember(3, IsRequired = false, Name = "root_dn", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string root_dn
        {
            get { return _root_dn; }
            set { _root_dn = value; OnPropertyChanged("root_dn"); }
        }

        private string _username = "";
        [ProtoMember(4, IsRequired = false, Name = "username", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string username
        {
            get { return _username; }
            set { _username = value; OnPropertyChanged("username"); }
        }

        /// <summary>
        /// Held and written like the other four strings, under tag 5. Its setter raises
        /// PropertyChanged with the name "password", as every other setter here does with its own
        /// name.
        /// </summary>
        private string _password = "";
        [ProtoMember(5, IsRequired = false, Name = "password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; OnPropertyChanged("password"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The same null-checked raise as the other classes, so assigning any of the five strings
        /// with no handler attached only stores the value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion

        private IExtension extensionObject;
        /// <summary>
        /// Returns the LDAPClientConfig's own unknown-field store, created only when
        /// createIfMissing is true and none exists yet.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
