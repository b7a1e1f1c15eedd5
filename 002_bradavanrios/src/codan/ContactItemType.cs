/*
 * A protobuf-net message for one contact entry: an optional nested ChanItemType plus strings, a
 * flag, a ContactCallType and two unsigned indexes. Optional members carry DefaultValue, so a
 * member still equal to its default (empty string, false, 0, null) is left out when written, and
 * reading it back gives the field initializer. Each setter raises PropertyChanged with the
 * property's name after storing the value. ContactList gathers these entries in its ContactCalls
 * list.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace bradavan.rios.codan {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ContactItemType")]
    public class ContactItemType : global::ProtoBuf.IExtensible, INotifyPropertyChanged {
        private global::bradavan.rios.codan.ChanItemType _Chan;
        /// <summary>
        /// Only a null Chan matches this default, so any non-null channel is written as a nested
        /// message under tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Chan", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue((string)null)]
        public global::bradavan.rios.codan.ChanItemType Chan {
            get { return _Chan; }
            // Only replacing the whole Chan reference raises this event; changing Channel or Mode
            // on the existing object fires its own PropertyChanged instead.
            set { _Chan = value; OnPropertyChanged("Chan"); }
        }
        /// <summary>
        /// The field starts as "" so that it agrees with DefaultValue(""): a new contact whose
        /// Alias is never set writes no tag 2 and reads back as "" and not null.
        /// </summary>
        private string _Alias = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Alias", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Alias {
            get { return _Alias; }
            set { _Alias = value; OnPropertyChanged("Alias"); }
        }
        private string _Address = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Address", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Address {
            get { return _Address; }
            set { _Address = value; OnPropertyChanged("Address"); }
        }
        private string _PhoneNumber = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"PhoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PhoneNumber {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; OnPropertyChanged("PhoneNumber"); }
        }
        private bool _HasCallType;
        /// <summary>
        /// HasCallType is kept apart from CallType; nothing here links them, and code that reads
        /// CallType has to check this flag itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"HasCallType", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool HasCallType {
            get { return _HasCallType; }
            set { _HasCallType = value; OnPropertyChanged("HasCallType"); }
        }
        private global::bradavan.rios.codan.ContactCallType _CallType;
        /// <summary>
        /// Being required, CallType is always written even while HasCallType is false, and
        /// TwosComplement encodes the enum's number as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"CallType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::bradavan.rios.codan.ContactCallType CallType {
            get { return _CallType; }
            set { _CallType = value; OnPropertyChanged("CallType"); }
        }
        private string _StationID = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"StationID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string StationID {
            get { return _StationID; }
            set { _StationID = value; OnPropertyChanged("StationID"); }
        }
        private string _Message = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"Message", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Message {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }
        private string _PhoneLink = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"PhoneLink", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PhoneLink {
            get { return _PhoneLink; }
            set { _PhoneLink = value; OnPropertyChanged("PhoneLink"); }
        }
        private string _ChannelGroup = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"ChannelGroup", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string ChannelGroup {
            get { return _ChannelGroup; }
            set { _ChannelGroup = value; OnPropertyChanged("ChannelGroup"); }
        }
        private uint _ContactIndex;
        /// <summary>
        /// For a uint, TwosComplement gives a plain varint; an index of 0 equals the default and is
        /// not written, so 0 and never set look the same once read back.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"ContactIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint ContactIndex {
            get { return _ContactIndex; }
            set { _ContactIndex = value; OnPropertyChanged("ContactIndex"); }
        }
        private uint _CallIndex;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"CallIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint CallIndex {
            get { return _CallIndex; }
            set { _CallIndex = value; OnPropertyChanged("CallIndex"); }
        }
        /// <summary>
        /// Holds fields from the wire that this class does not map, so reading and then writing a
        /// message keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }

        /// <summary>
        /// protobuf-net calls this; with createIfMissing false it can return null when no unknown
        /// fields were stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
