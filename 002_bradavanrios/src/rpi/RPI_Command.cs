/*
 * Carries one command between RPI parties: a command code, the sender's id, a list of connection
 * records, a list of site ids and an optional configuration. The scalar and config properties
 * raise PropertyChanged when set. The two lists are get-only and always exist, so protobuf-net
 * fills them by adding items. Adding to or removing from a list raises no notification, because
 * only setters call OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace bradavan.rios.rpi
{
    [Serializable]
    [ProtoContract(Name = "RPI_Command")]
    public class RPI_Command : IExtensible, INotifyPropertyChanged
    {
        public RPI_Command()
        {
        }

        /// <summary>
        /// The initial code is the same value named in DefaultValue. A command carrying
        /// RPICMD_LIST_REMOTE_SITES therefore sends no tag 1, and the reader gets that code back
        /// from this initializer.
        /// </summary>
        private RPI_CommandCode _CmdCode = RPI_CommandCode.RPICMD_LIST_REMOTE_SITES;
        [ProtoMember(1, IsRequired = false, Name = "CmdCode", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue(RPI_CommandCode.RPICMD_LIST_REMOTE_SITES)]
        public RPI_CommandCode CmdCode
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

        private uint _Sender_ID;
        [ProtoMember(2, IsRequired = false, Name = "Sender_ID", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint Sender_ID
        {
            get
            {
                return _Sender_ID;
            }
            set
            {
                _Sender_ID = value;
                OnPropertyChanged("Sender_ID");
            }
        }

        /// <summary>
        /// Readonly and created here, so Connections is never null and callers add to it instead of
        /// replacing it. Reading into an instance that already holds items adds to them.
        /// </summary>
        private readonly List<RPI_Connection> _Connections = new List<RPI_Connection>();
        [ProtoMember(3, IsRequired = false, Name = "Connections", DataFormat = DataFormat.Default)]
        public List<RPI_Connection> Connections
        {
            get
            {
                return _Connections;
            }
        }

        private readonly List<uint> _Sites = new List<uint>();
        /// <summary>
        /// Each id is a fixed32 and is not packed, so each element has its own 1-byte tag plus 4
        /// bytes. For example, three site ids take 15 bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "Sites", DataFormat = DataFormat.FixedSize)]
        public List<uint> Sites
        {
            get
            {
                return _Sites;
            }
        }

        /// <summary>
        /// Null by default, and a null config is not written. Code reading rpi_config after
        /// deserialization has to allow for it being absent.
        /// </summary>
        private RPI_Configuration _rpi_config = null;

        [ProtoMember(5, IsRequired = false, Name = "rpi_config", DataFormat = DataFormat.Default)]
        [DefaultValue((RPI_Configuration)null)]
        public RPI_Configuration rpi_config
        {
            get
            {
                return _rpi_config;
            }
            set
            {
                _rpi_config = value;
                OnPropertyChanged("rpi_config");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
