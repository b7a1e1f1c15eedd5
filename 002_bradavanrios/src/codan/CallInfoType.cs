/*
 * Holds one call record as a protobuf-net message that also notifies data-bound listeners. Each of
 * the 43 settable members is a private field behind a property; its setter stores the value and
 * then raises PropertyChanged with that property's name. The three list members are fixed,
 * getter-only collections. The ProtoMember numbers 1 to 46 are the wire tags, so they decide
 * compatibility with other peers, not the member names or their order. An optional member whose
 * value equals its DefaultValue is left off the wire, and on reading, an absent member keeps its
 * field initializer; tags this class does not know are kept in the extension object and written
 * back out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace bradavan.rios.codan {
    /// <summary>
    /// Serializable and ProtoContract both apply, so instances can go through either serializer;
    /// the contract name matches the class name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CallInfoType")]
    public class CallInfoType : global::ProtoBuf.IExtensible, INotifyPropertyChanged {
        /// <summary>
        /// No initializer, so a new instance starts at the enum's zero value. The DefaultValue of
        /// CallDir_Incoming only decides when the member is omitted on write: a message without tag
        /// 1 leaves this field at whatever the initializer gave it.
        /// </summary>
        private global::bradavan.rios.codan.CallDirectionType _Direction;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(CallDirectionType.CallDir_Incoming)]
        public global::bradavan.rios.codan.CallDirectionType Direction {
            get { return _Direction; }
            // Setting a value raises PropertyChanged even when it equals the current one, and only
            // after the field is written, so handlers read the new value. Every setter below
            // follows this order.
            set { _Direction = value; OnPropertyChanged("Direction"); }
        }
        /// <summary>
        /// Like _Direction, starts at the enum's zero value; CallType_Selective in the attribute
        /// only controls omission on write.
        /// </summary>
        private global::bradavan.rios.codan.ContactCallType _CallType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"CallType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(ContactCallType.CallType_Selective)]
        public global::bradavan.rios.codan.ContactCallType CallType {
            get { return _CallType; }
            set { _CallType = value; OnPropertyChanged("CallType"); }
        }
        /// <summary>
        /// Same rule as the two enums above: the zero value at construction, GroupType_None only
        /// for the write-side skip.
        /// </summary>
        private global::bradavan.rios.codan.CallGroupType _GroupType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"GroupType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(CallGroupType.GroupType_None)]
        public global::bradavan.rios.codan.CallGroupType GroupType {
            get { return _GroupType; }
            set { _GroupType = value; OnPropertyChanged("GroupType"); }
        }
        /// <summary>
        /// Each string member starts at "" to match its DefaultValue(""), so an empty string is not
        /// written and an absent tag reads back as "". A null passed to the setter is stored
        /// unchanged and also writes nothing, so it comes back as "" after a round trip.
        /// </summary>
        private string _SelfId = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"SelfId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SelfId {
            get { return _SelfId; }
            set { _SelfId = value; OnPropertyChanged("SelfId"); }
        }
        private string _CallSystem = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"CallSystem", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string CallSystem {
            get { return _CallSystem; }
            set { _CallSystem = value; OnPropertyChanged("CallSystem"); }
        }
        private string _SrcAddress = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"SrcAddress", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SrcAddress {
            get { return _SrcAddress; }
            set { _SrcAddress = value; OnPropertyChanged("SrcAddress"); }
        }
        private string _DstAddress = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"DstAddress", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string DstAddress {
            get { return _DstAddress; }
            set { _DstAddress = value; OnPropertyChanged("DstAddress"); }
        }
        private string _OnAirAddress = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"OnAirAddress", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string OnAirAddress {
            get { return _OnAirAddress; }
            set { _OnAirAddress = value; OnPropertyChanged("OnAirAddress"); }
        }
        /// <summary>
        /// Signed int with TwosComplement means a plain varint: 0 is omitted, small positive values
        /// take one or two bytes, and any negative value such as -1 takes ten bytes.
        /// </summary>
        private int _Timestamp;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"Timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Timestamp {
            get { return _Timestamp; }
            set { _Timestamp = value; OnPropertyChanged("Timestamp"); }
        }
        private string _Contact = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"Contact", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Contact {
            get { return _Contact; }
            set { _Contact = value; OnPropertyChanged("Contact"); }
        }
        private string _Alias = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Alias", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Alias {
            get { return _Alias; }
            set { _Alias = value; OnPropertyChanged("Alias"); }
        }
        private string _PhoneLink = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"PhoneLink", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PhoneLink {
            get { return _PhoneLink; }
            set { _PhoneLink = value; OnPropertyChanged("PhoneLink"); }
        }
        private string _Net2G = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"Net2G", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Net2G {
            get { return _Net2G; }
            set { _Net2G = value; OnPropertyChanged("Net2G"); }
        }
        private string _Net3G = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"Net3G", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Net3G {
            get { return _Net3G; }
            set { _Net3G = value; OnPropertyChanged("Net3G"); }
        }
        /// <summary>
        /// Each bool member starts false to match its attribute: false is omitted and true is
        /// written as a one-byte varint.
        /// </summary>
        private bool _AutoStart;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"AutoStart", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool AutoStart {
            get { return _AutoStart; }
            set { _AutoStart = value; OnPropertyChanged("AutoStart"); }
        }
        private bool _BestChan;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"BestChan", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool BestChan {
            get { return _BestChan; }
            set { _BestChan = value; OnPropertyChanged("BestChan"); }
        }
        /// <summary>
        /// Unsigned varint: 0 is omitted, 127 fits in one byte and 300 takes two.
        /// </summary>
        private uint _Score;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Score {
            get { return _Score; }
            set { _Score = value; OnPropertyChanged("Score"); }
        }
        /// <summary>
        /// Carried as one uint; nothing in this class gives its bits a meaning or checks them.
        /// </summary>
        private uint _Options;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"Options", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Options {
            get { return _Options; }
            set { _Options = value; OnPropertyChanged("Options"); }
        }
        private bool _InLink;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"InLink", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool InLink {
            get { return _InLink; }
            set { _InLink = value; OnPropertyChanged("InLink"); }
        }
        private bool _Missed;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"Missed", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool Missed {
            get { return _Missed; }
            set { _Missed = value; OnPropertyChanged("Missed"); }
        }
        private string _InitiatorESN = "";
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"InitiatorESN", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string InitiatorESN {
            get { return _InitiatorESN; }
            set { _InitiatorESN = value; OnPropertyChanged("InitiatorESN"); }
        }
        private string _GlobalMsgName = "";
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"GlobalMsgName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string GlobalMsgName {
            get { return _GlobalMsgName; }
            set { _GlobalMsgName = value; OnPropertyChanged("GlobalMsgName"); }
        }
        private string _GlobalMsgID = "";
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"GlobalMsgID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string GlobalMsgID {
            get { return _GlobalMsgID; }
            set { _GlobalMsgID = value; OnPropertyChanged("GlobalMsgID"); }
        }
        private bool _GlobalMsgReadReceipt;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"GlobalMsgReadReceipt", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool GlobalMsgReadReceipt {
            get { return _GlobalMsgReadReceipt; }
            set { _GlobalMsgReadReceipt = value; OnPropertyChanged("GlobalMsgReadReceipt"); }
        }
        private bool _CompleteControl;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"CompleteControl", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool CompleteControl {
            get { return _CompleteControl; }
            set { _CompleteControl = value; OnPropertyChanged("CompleteControl"); }
        }
        /// <summary>
        /// Like the other bools here, this one is stored and sent on its own; no setter in the
        /// class changes another member.
        /// </summary>
        private bool _HungupByThisCP;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"HungupByThisCP", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool HungupByThisCP {
            get { return _HungupByThisCP; }
            set { _HungupByThisCP = value; OnPropertyChanged("HungupByThisCP"); }
        }
        private bool _RequestSite;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"RequestSite", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool RequestSite {
            get { return _RequestSite; }
            set { _RequestSite = value; OnPropertyChanged("RequestSite"); }
        }
        private bool _BroadcastSite;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"BroadcastSite", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool BroadcastSite {
            get { return _BroadcastSite; }
            set { _BroadcastSite = value; OnPropertyChanged("BroadcastSite"); }
        }
        private bool _CallInProgress;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"CallInProgress", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool CallInProgress {
            get { return _CallInProgress; }
            set { _CallInProgress = value; OnPropertyChanged("CallInProgress"); }
        }
        private bool _AutoChanTest;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"AutoChanTest", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool AutoChanTest {
            get { return _AutoChanTest; }
            set { _AutoChanTest = value; OnPropertyChanged("AutoChanTest"); }
        }
        private bool _T3gAsyncCall;
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"T3gAsyncCall", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool T3gAsyncCall {
            get { return _T3gAsyncCall; }
            set { _T3gAsyncCall = value; OnPropertyChanged("T3gAsyncCall"); }
        }
        /// <summary>
        /// Sent as a length-delimited string. No member ties VoiceMsgLength, VoiceMsgRate,
        /// VoiceMsgPercent or VoiceMsgOptions to its content; each is set and serialized
        /// separately.
        /// </summary>
        private string _VoiceMsgData = "";
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"VoiceMsgData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string VoiceMsgData {
            get { return _VoiceMsgData; }
            set { _VoiceMsgData = value; OnPropertyChanged("VoiceMsgData"); }
        }
        private uint _VoiceMsgLength;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"VoiceMsgLength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint VoiceMsgLength {
            get { return _VoiceMsgLength; }
            set { _VoiceMsgLength = value; OnPropertyChanged("VoiceMsgLength"); }
        }
        private uint _VoiceMsgRate;
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"VoiceMsgRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint VoiceMsgRate {
            get { return _VoiceMsgRate; }
            set { _VoiceMsgRate = value; OnPropertyChanged("VoiceMsgRate"); }
        }
        private uint _VoiceMsgPercent;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"VoiceMsgPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint VoiceMsgPercent {
            get { return _VoiceMsgPercent; }
            set { _VoiceMsgPercent = value; OnPropertyChanged("VoiceMsgPercent"); }
        }
        private uint _VoiceMsgOptions;
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"VoiceMsgOptions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint VoiceMsgOptions {
            get { return _VoiceMsgOptions; }
            set { _VoiceMsgOptions = value; OnPropertyChanged("VoiceMsgOptions"); }
        }
        /// <summary>
        /// Free-form string with no format check; "" is the omitted value.
        /// </summary>
        private string _VoiceMsgVersion = "";
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"VoiceMsgVersion", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string VoiceMsgVersion {
            get { return _VoiceMsgVersion; }
            set { _VoiceMsgVersion = value; OnPropertyChanged("VoiceMsgVersion"); }
        }
        private bool _IsForwarded;
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name = @"IsForwarded", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
        public bool IsForwarded {
            get { return _IsForwarded; }
            set { _IsForwarded = value; OnPropertyChanged("IsForwarded"); }
        }
        private string _OriginAddress = "";
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name = @"OriginAddress", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string OriginAddress {
            get { return _OriginAddress; }
            set { _OriginAddress = value; OnPropertyChanged("OriginAddress"); }
        }
        /// <summary>
        /// Unsigned, unlike the signed Timestamp at tag 9. An unchecked cast between them changes
        /// large values: 3000000000 as an int becomes -1294967296.
        /// </summary>
        private uint _OriginTimestamp;
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"OriginTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint OriginTimestamp {
            get { return _OriginTimestamp; }
            set { _OriginTimestamp = value; OnPropertyChanged("OriginTimestamp"); }
        }
        /// <summary>
        /// The list is created once and exposed without a setter, so protobuf-net reads repeated
        /// tag 41 by adding to this same list. Reading into an instance that already has items
        /// therefore appends to them. Adding or removing items raises no PropertyChanged, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly List<CallInfoChannelItem> _ChanItems = new List<CallInfoChannelItem>();
        [global::ProtoBuf.ProtoMember(41, Name = @"ChanItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CallInfoChannelItem> ChanItems {
            get { return _ChanItems; }
        }
        /// <summary>
        /// Same rules as ChanItems: one readonly list, appended to on read, with no change events.
        /// </summary>
        private readonly List<CallInfoMsgItem> _MsgItems = new List<CallInfoMsgItem>();
        [global::ProtoBuf.ProtoMember(42, Name = @"MsgItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CallInfoMsgItem> MsgItems {
            get { return _MsgItems; }
        }
        /// <summary>
        /// Same rules again, for tag 43.
        /// </summary>
        private readonly List<CallInfoMemberItem> _MemberItems = new List<CallInfoMemberItem>();
        [global::ProtoBuf.ProtoMember(43, Name = @"MemberItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CallInfoMemberItem> MemberItems {
            get { return _MemberItems; }
        }
        private string _CallDescription = "";
        [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name = @"CallDescription", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string CallDescription {
            get { return _CallDescription; }
            set { _CallDescription = value; OnPropertyChanged("CallDescription"); }
        }
        private string _CallInfoStr = "";
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name = @"CallInfoStr", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string CallInfoStr {
            get { return _CallInfoStr; }
            set { _CallInfoStr = value; OnPropertyChanged("CallInfoStr"); }
        }
        private string _LocationURL = "";
        [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name = @"LocationURL", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string LocationURL {
            get { return _LocationURL; }
            set { _LocationURL = value; OnPropertyChanged("LocationURL"); }
        }
        /// <summary>
        /// Stays null until protobuf-net meets a tag this class does not declare, or a caller asks
        /// for the extension with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Handlers run synchronously on the thread that assigns the property. When protobuf-net
        /// reads into an existing instance, they also fire for each member read.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter routes through this virtual method, so a subclass can override it to see
        /// each change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            // The delegate is copied to a local so the null check and the call use the same
            // subscriber list.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }

        /// <summary>
        /// Explicit interface member used by protobuf-net. With createIfMissing false and no stored
        /// extension it passes back null; with true it creates one and keeps it in extensionObject.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
