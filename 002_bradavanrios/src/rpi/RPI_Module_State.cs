/*
 * Reports the state of one RPI module: its own site id, a record for each remote connection, the
 * list of authorized site ids and, optionally, the configuration in use. The two lists are
 * readonly and created up front, so they are never null and are filled by adding items. Only
 * site_id and rpi_config have setters, so only those two raise PropertyChanged; changes to list
 * contents do not.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace bradavan.rios.rpi
{
    [Serializable]
    [ProtoContract(Name = "RPI_Module_State")]
    public class RPI_Module_State : IExtensible, INotifyPropertyChanged
    {
        public RPI_Module_State()
        {
        }

        /// <summary>
        /// A fixed32 that defaults to 0. Site 0 is therefore never written and reads back as 0.
        /// </summary>
        private uint _site_id;

        [ProtoMember(1, IsRequired = false, Name = "site_id", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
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

        /// <summary>
        /// Holds the same RPI_Connection records that RPI_Command uses, so one record type serves
        /// both the command and the status message.
        /// </summary>
        private readonly List<RPI_Connection> _remote_connections = new List<RPI_Connection>();

        [ProtoMember(2, IsRequired = false, Name = "remote_connections", DataFormat = DataFormat.Default)]
        public List<RPI_Connection> remote_connections
        {
            get
            {
                return _remote_connections;
            }
        }

        /// <summary>
        /// Not packed, so each id costs 5 bytes. For example, four authorized sites take 20 bytes.
        /// </summary>
        private readonly List<uint> _authorized_sites = new List<uint>();
        [ProtoMember(3, IsRequired = false, Name = "authorized_sites", DataFormat = DataFormat.FixedSize)]
        public List<uint> authorized_sites
        {
            get
            {
                return _authorized_sites;
            }
        }

        /// <summary>
        /// Null unless it was set or received. Callers need a null check before reading the timing
        /// values from it.
        /// </summary>
        private RPI_Configuration _rpi_config = null;

        [ProtoMember(4, IsRequired = false, Name = "rpi_config", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue((RPI_Configuration)null)]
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




        /// <summary>
        /// Raised only through the two setters above.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds unknown fields read from the wire so they can be sent on again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
