/*
 * Describes one configuration request or reply as a protobuf-net message. It carries a required
 * operation code and site id, then optional payloads: global config, server settings and their
 * validation, a workspace backup, site ports and a list of client connections. It also carries an
 * error message and code. The serializer reads and writes every value through the public
 * properties, so each setter also raises PropertyChanged, including while data is merged into an
 * instance that already has subscribers. Fields with tags the class does not declare are kept in
 * the extension object and written back out when the message is serialized again.
 */
namespace bradavan.rios.config
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="ConfigCommand")]
    public class ConfigCommand : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once and never replaced. The property has no setter, so protobuf-net fills tag
        /// 13 by adding to this list, and callers get an empty list rather than null when no
        /// connections were sent.
        /// </summary>
        private readonly List<BSCIConnection> _ClientConnections = new List<BSCIConnection>();
        private ConfigOperation _CmdCode;
        private uint _site_id;
        private byte[] _Guid;
        private RIOSGlobalConfig _Config;
        /// <summary>
        /// Starts as an empty string, so a message that omits tag 5 still reads as having no error
        /// text. DefaultValue("") on the property keeps an empty message off the wire.
        /// </summary>
        private string _error_message = "";
        private int _error_code;
        private RIOSServerConfig _ServerSettings;
        private RIOSServerConfigValidation _ServerValidation;
        private SiteWorkBackup _Workspace;
        private bool _Restart_Required;
        private bool _SSL_Mode;
        private bradavan.rios.udb.RIOSSitePorts _site_ports;
        private IExtension extensionObject;

        /// <summary>
        /// Tag numbers are the wire identity of each field, so renumbering or reusing one breaks
        /// any peer or stored data built with the old layout. IsRequired makes protobuf-net write
        /// this value even when it is zero.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="CmdCode", DataFormat=DataFormat.TwosComplement)]
        public ConfigOperation CmdCode
        {
            get
            {
                return _CmdCode;
            }
            set
            {
                _CmdCode = value;
                OnPropertyChanged("CmdCode");
            }
        }

        [ProtoMember(2, IsRequired=true, Name="site_id", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(3, IsRequired=false, Name="Guid", DataFormat=DataFormat.Default), DefaultValue((string)null)]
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

        [DefaultValue((string)null), ProtoMember(4, IsRequired=false, Name="Config", DataFormat=DataFormat.Default)]
        public RIOSGlobalConfig Config
        {
            get
            {
                return _Config;
            }
            set
            {
                _Config = value;
                OnPropertyChanged("Config");
            }
        }

        [ProtoMember(5, IsRequired=false, Name="error_message", DataFormat=DataFormat.Default), DefaultValue("")]
        public string error_message
        {
            get
            {
                return _error_message;
            }
            set
            {
                _error_message = value;
                OnPropertyChanged("error_message");
            }
        }

        /// <summary>
        /// TwosComplement encodes this as a plain varint, so a negative code such as -1 takes ten
        /// bytes on the wire. Zero matches the declared default and is omitted.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="error_code", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int error_code
        {
            get
            {
                return _error_code;
            }
            set
            {
                _error_code = value;
                OnPropertyChanged("error_code");
            }
        }

        [DefaultValue((string)null), ProtoMember(7, IsRequired=false, Name="ServerSettings", DataFormat=DataFormat.Default)]
        public RIOSServerConfig ServerSettings
        {
            get
            {
                return _ServerSettings;
            }
            set
            {
                _ServerSettings = value;
                OnPropertyChanged("ServerSettings");
            }
        }

        [ProtoMember(8, IsRequired=false, Name="ServerValidation", DataFormat=DataFormat.Default), DefaultValue((string)null)]
        public RIOSServerConfigValidation ServerValidation
        {
            get
            {
                return _ServerValidation;
            }
            set
            {
                _ServerValidation = value;
                OnPropertyChanged("ServerValidation");
            }
        }

        [ProtoMember(9, IsRequired=false, Name="Workspace", DataFormat=DataFormat.Default), DefaultValue((string)null)]
        public SiteWorkBackup Workspace
        {
            get
            {
                return _Workspace;
            }
            set
            {
                _Workspace = value;
                OnPropertyChanged("Workspace");
            }
        }

        /// <summary>
        /// Both flags default to false, so only a true value puts the field on the wire. A reader
        /// that finds the tag absent keeps false.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="Restart_Required", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool Restart_Required
        {
            get
            {
                return _Restart_Required;
            }
            set
            {
                _Restart_Required = value;
                OnPropertyChanged("Restart_Required");
            }
        }

        [ProtoMember(11, IsRequired=false, Name="SSL_Mode", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool SSL_Mode
        {
            get
            {
                return _SSL_Mode;
            }
            set
            {
                _SSL_Mode = value;
                OnPropertyChanged("SSL_Mode");
            }
        }

        [DefaultValue((string)null), ProtoMember(12, IsRequired=false, Name="site_ports", DataFormat=DataFormat.Default)]
        public bradavan.rios.udb.RIOSSitePorts site_ports
        {
            get
            {
                return _site_ports;
            }
            set
            {
                _site_ports = value;
                OnPropertyChanged("site_ports");
            }
        }

        /// <summary>
        /// No IsRequired and no setter. An empty list writes nothing, and each element received
        /// under tag 13 is appended to the existing list.
        /// </summary>
        [ProtoMember(13, Name="ClientConnections", DataFormat=DataFormat.Default)]
        public List<BSCIConnection> ClientConnections
        {
            get
            {
                return _ClientConnections;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires on every set, even when the new value equals the old one. The null check skips the
        /// call when nothing is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lets protobuf-net store unknown fields in extensionObject, creating the store only when
        /// createIfMissing is true, so fields from a peer with extra tags survive a read and
        /// resend.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
