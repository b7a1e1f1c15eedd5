/*
 * Holds the state of one connection as a protobuf-net message of nine optional fields, tagged 1
 * through 9. Each property's setter stores the value and then raises PropertyChanged with the
 * property's name. Because the attributes sit on the properties, serialization and any bound
 * listener go through the same setters. Fields with tags this contract does not know are kept in
 * an extension object, so they are not lost when the message is read and written again.
 */
using ProtoBuf;
using System;
using System.ComponentModel;


namespace bradavan.rios.config
{
    /// <summary>
    /// Fields are identified on the wire by their tag numbers, not by property names. A property
    /// can be renamed without effect, but changing or reusing a tag breaks data that was already
    /// stored or sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RPIConnection")]
    public class RPIConnection : IExtensible, INotifyPropertyChanged
    {
        private uint _CID;

        /// <summary>
        /// TwosComplement on an unsigned field gives a plain varint. Since IsRequired is false and
        /// the default is zero, a CID of zero is left out of the output entirely.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"CID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint CID
        {
            get { return _CID; }
            set
            {
                _CID = value;
                OnPropertyChanged("CID");
            }
        }

        private string _IP = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"IP", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string IP
        {
            get { return _IP; }
            set
            {
                _IP = value;
                OnPropertyChanged("IP");
            }
        }

        /// <summary>
        /// RemoteSite is written as a nested message when set. When it is null nothing is written,
        /// and a reader leaves it null.
        /// </summary>
        private RIOSLiteSite _RemoteSite;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"RemoteSite", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public RIOSLiteSite RemoteSite
        {
            get { return _RemoteSite; }
            set
            {
                _RemoteSite = value;
                OnPropertyChanged("RemoteSite");
            }
        }

        private uint _Flags;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Flags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint Flags
        {
            get { return _Flags; }
            set
            {
                _Flags = value;
                OnPropertyChanged("Flags");
            }
        }

        private uint _AudioCompression;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"AudioCompression", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint AudioCompression
        {
            get { return _AudioCompression; }
            set
            {
                _AudioCompression = value;
                OnPropertyChanged("AudioCompression");
            }
        }

        private bool _Closed;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Closed", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool Closed
        {
            get { return _Closed; }
            set
            {
                _Closed = value;
                OnPropertyChanged("Closed");
            }
        }

        /// <summary>
        /// The initializer matches the DefaultValue. An RPI_IN direction is never written, so a
        /// reader depends on this starting value to get RPI_IN back.
        /// </summary>
        private RPIDir _Direction = RPIDir.RPI_IN;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(RPIDir.RPI_IN)]
        public RPIDir Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                OnPropertyChanged("Direction");
            }
        }

        private ConnectionEventCode _EventCode;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"EventCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(ConnectionEventCode.ClientEvtConnected)]
        public ConnectionEventCode EventCode
        {
            get { return _EventCode; }
            set
            {
                _EventCode = value;
                OnPropertyChanged("EventCode");
            }
        }

        private uint _bytes_sent;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"bytes_sent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bytes_sent
        {
            get { return _bytes_sent; }
            set
            {
                _bytes_sent = value;
                OnPropertyChanged("bytes_sent");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called on every assignment with no equality check, so setting a property to its current
        /// value still notifies. With no subscribers, nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Store for fields with unknown tags, created lazily. protobuf-net fills it while reading
        /// and writes its contents back out. GetExtensionObject creates it only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
