/*
 * Carries a SIP and media configuration as a protobuf-net message of ten optional fields, tagged 1
 * through 10. Each property setter stores its value and then raises PropertyChanged with its own
 * property name. A bound view or listener therefore learns of every change, including
 * field-by-field updates as a message is read. Each string field starts at the same value its
 * DefaultValue declares, so an unset string and one equal to its default look the same on the wire
 * and after reading. Unknown tags are held in an extension object so they survive a read and
 * re-write.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace bradavan.rios.config
{
    /// <summary>
    /// Values are matched to properties by the tag numbers in the ProtoMember attributes, so those
    /// numbers must stay fixed. A new field takes a tag not yet used, such as 11.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ServerSIPConfig")]
    public class ServerSIPConfig : IExtensible, INotifyPropertyChanged
    {
        private bool _SIP_Enabled;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"SIP_Enabled", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool SIP_Enabled
        {
            get { return _SIP_Enabled; }
            set
            {
                _SIP_Enabled = value;
                OnPropertyChanged("SIP_Enabled");
            }
        }

        private uint _SIP_Mode;

        /// <summary>
        /// SIP_Mode is stored as a raw unsigned number. Zero is the default and is not written, and
        /// any other value goes out as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"SIP_Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint SIP_Mode
        {
            get { return _SIP_Mode; }
            set
            {
                _SIP_Mode = value;
                OnPropertyChanged("SIP_Mode");
            }
        }

        private uint _SIP_ServerPort;

        /// <summary>
        /// Ports are held as uint, so nothing here limits them to the 0 to 65535 range of a real
        /// port. A port of zero is treated as the default and is omitted when serializing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"SIP_ServerPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint SIP_ServerPort
        {
            get { return _SIP_ServerPort; }
            set
            {
                _SIP_ServerPort = value;
                OnPropertyChanged("SIP_ServerPort");
            }
        }

        private string _RTP_MediaHost = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"RTP_MediaHost", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string RTP_MediaHost
        {
            get { return _RTP_MediaHost; }
            set
            {
                _RTP_MediaHost = value;
                OnPropertyChanged("RTP_MediaHost");
            }
        }

        private uint _RTP_MediaBasePort;

        /// <summary>
        /// Same encoding rule as SIP_ServerPort: a varint, left out when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"RTP_MediaBasePort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint RTP_MediaBasePort
        {
            get { return _RTP_MediaBasePort; }
            set
            {
                _RTP_MediaBasePort = value;
                OnPropertyChanged("RTP_MediaBasePort");
            }
        }

        private uint _STUN_Mode;

        /// <summary>
        /// STUN_Mode, like SIP_Mode, is an uninterpreted number. Its zero default is not written,
        /// and a reader that finds no tag 6 keeps zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"STUN_Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint STUN_Mode
        {
            get { return _STUN_Mode; }
            set
            {
                _STUN_Mode = value;
                OnPropertyChanged("STUN_Mode");
            }
        }

        private string _STUN_ServerIP = "";

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"STUN_ServerIP", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string STUN_ServerIP
        {
            get { return _STUN_ServerIP; }
            set
            {
                _STUN_ServerIP = value;
                OnPropertyChanged("STUN_ServerIP");
            }
        }

        private bool _SIP_Log;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"SIP_Log", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool SIP_Log
        {
            get { return _SIP_Log; }
            set
            {
                _SIP_Log = value;
                OnPropertyChanged("SIP_Log");
            }
        }

        private string _SIPError_Message = "";

        /// <summary>
        /// SIPError_Message is serialized like the settings around it. Whatever text it holds is
        /// sent and stored along with the configuration.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"SIPError_Message", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SIPError_Message
        {
            get { return _SIPError_Message; }
            set
            {
                _SIPError_Message = value;
                OnPropertyChanged("SIPError_Message");
            }
        }

        private string _SIP_ServerIP = "";

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"SIP_ServerIP", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SIP_ServerIP
        {
            get { return _SIP_ServerIP; }
            set
            {
                _SIP_ServerIP = value;
                OnPropertyChanged("SIP_ServerIP");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs after the backing field has been updated, so a handler that reads the property sees
        /// the new value. With no handler attached, nothing happens.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Holds fields whose tags are unknown to this contract so they are written back out. It is
        /// only allocated when GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
