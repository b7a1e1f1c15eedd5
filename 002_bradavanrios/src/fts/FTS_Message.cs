/*
 * Defines the envelope of a file transfer exchange as a protobuf-net message. It holds an
 * operation code and request, transaction and file identifiers as raw bytes. It also holds an
 * offset and optional block, a repeated list of transfer requests, status text, a sender, a
 * request state and an optional notification. Scalar and reference properties raise
 * PropertyChanged after each assignment, while the Bundles list is read-only and changes to its
 * contents raise nothing. Which fields a given OpCode uses is not enforced here, so any
 * combination can be built and sent. Unknown tags survive through the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace bradavan.rios.fts
{
    [Serializable, ProtoContract(Name = @"FTS_Message")]
    public class FTS_Message : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Starting at FTC_Invalid, which is also the DefaultValue, means a message whose OpCode
        /// was never set is sent without tag 1. Such a message reads back as FTC_Invalid.
        /// </summary>
        private FTS_Command _OpCode = FTS_Command.FTC_Invalid;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"OpCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(FTS_Command.FTC_Invalid)]
        public FTS_Command OpCode
        {
            get { return _OpCode; }
            set
            {
                _OpCode = value;
                OnPropertyChanged("OpCode");
            }
        }

        /// <summary>
        /// Identifiers are opaque byte arrays stored by reference, with no copy. Null is the
        /// default and is not written.
        /// </summary>
        private byte[] _RequestID;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"RequestID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] RequestID
        {
            get { return _RequestID; }
            set
            {
                _RequestID = value;
                OnPropertyChanged("RequestID");
            }
        }

        private byte[] _TransID;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"TransID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] TransID
        {
            get { return _TransID; }
            set
            {
                _TransID = value;
                OnPropertyChanged("TransID");
            }
        }

        private byte[] _FileID;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"FileID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] FileID
        {
            get { return _FileID; }
            set
            {
                _FileID = value;
                OnPropertyChanged("FileID");
            }
        }

        /// <summary>
        /// FileOffset is a 64-bit varint whose default is zero. A reader therefore sees zero both
        /// for an explicit zero and for a message with no offset.
        /// </summary>
        private ulong _FileOffset;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"FileOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong FileOffset
        {
            get { return _FileOffset; }
            set
            {
                _FileOffset = value;
                OnPropertyChanged("FileOffset");
            }
        }

        /// <summary>
        /// FileBlock is a nested message, written only when it is not null.
        /// </summary>
        private FTS_FileBlock _FileBlock;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"FileBlock", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public FTS_FileBlock FileBlock
        {
            get { return _FileBlock; }
            set
            {
                _FileBlock = value;
                OnPropertyChanged("FileBlock");
            }
        }

        /// <summary>
        /// Bundles is readonly with no setter, so protobuf-net adds each decoded item to this
        /// existing list rather than replacing it. Reading into an instance that already holds
        /// items appends to them. An empty list writes nothing.
        /// </summary>
        private readonly List<FTS_TransRequest> _Bundles = new List<FTS_TransRequest>();

        [global::ProtoBuf.ProtoMember(7, Name = @"Bundles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<FTS_TransRequest> Bundles
        {
            get { return _Bundles; }
        }

        private string _status_message = "";

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"status_message", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string status_message
        {
            get { return _status_message; }
            set
            {
                _status_message = value;
                OnPropertyChanged("status_message");
            }
        }

        /// <summary>
        /// SenderID is a varint whose default is zero. A zero sender is therefore not written and
        /// reads back as zero.
        /// </summary>
        private uint _SenderID;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"SenderID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint SenderID
        {
            get { return _SenderID; }
            set
            {
                _SenderID = value;
                OnPropertyChanged("SenderID");
            }
        }

        /// <summary>
        /// The field starts at the enum's zero value. That value is omitted on write only if it
        /// equals PBNEW.
        /// </summary>
        private PB_REQUEST_STATUS _Request_State;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"Request_State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PB_REQUEST_STATUS.PBNEW)]
        public PB_REQUEST_STATUS Request_State
        {
            get { return _Request_State; }
            set
            {
                _Request_State = value;
                OnPropertyChanged("Request_State");
            }
        }

        private Notification_Message _Notification;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Notification", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public Notification_Message Notification
        {
            get { return _Notification; }
            set
            {
                _Notification = value;
                OnPropertyChanged("Notification");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after each setter stores its value, including repeats of the current value. List
        /// edits to Bundles never reach this method.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Keeps fields with unknown tags so a message read from a peer can be forwarded without
        /// dropping them. It is created only on request.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
