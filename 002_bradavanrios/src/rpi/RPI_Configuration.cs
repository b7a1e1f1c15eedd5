/*
 * Groups five unsigned settings for RPI connections: three timing values whose names end in _Sec,
 * a maximum number of connect attempts, and an authorized-sites value. Each value is a fixed32
 * that defaults to 0, and zero values are left off the wire. A reader therefore cannot tell an
 * explicit 0 from a field that was never sent; both come back as 0. Instances travel inside
 * RPI_Command and RPI_Module_State as their rpi_config member, and every setter raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.rpi
{
    [Serializable]
    [ProtoContract(Name = "RPI_Configuration")]
    public class RPI_Configuration : IExtensible, INotifyPropertyChanged
    {
        public RPI_Configuration()
        {
        }

        /// <summary>
        /// The property name gives the unit as seconds. Nothing here checks the range, so 0 and
        /// very large values are both stored as given.
        /// </summary>
        private uint _RPIC_KeepAliveInterval_Sec;

        [ProtoMember(1, IsRequired = false, Name = "RPIC_KeepAliveInterval_Sec", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint RPIC_KeepAliveInterval_Sec
        {
            get
            {
                return _RPIC_KeepAliveInterval_Sec;
            }
            set
            {
                _RPIC_KeepAliveInterval_Sec = value;
                OnPropertyChanged("RPIC_KeepAliveInterval_Sec");
            }
        }

        /// <summary>
        /// Also in seconds. It is kept separate from the interval above, and the setter does not
        /// check one against the other.
        /// </summary>
        private uint _RPIC_KeepAliveResponseTimeout_Sec;

        [ProtoMember(2, IsRequired = false, Name = "RPIC_KeepAliveResponseTimeout_Sec", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint RPIC_KeepAliveResponseTimeout_Sec
        {
            get
            {
                return _RPIC_KeepAliveResponseTimeout_Sec;
            }
            set
            {
                _RPIC_KeepAliveResponseTimeout_Sec = value;
                OnPropertyChanged("RPIC_KeepAliveResponseTimeout_Sec");
            }
        }

        /// <summary>
        /// Seconds, like the two fields above. A value of 0 is not written and reads back as 0.
        /// </summary>
        private uint _RPIC_CloseConnection_Sec;

        [ProtoMember(3, IsRequired = false, Name = "RPIC_CloseConnection_Sec", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint RPIC_CloseConnection_Sec
        {
            get
            {
                return _RPIC_CloseConnection_Sec;
            }
            set
            {
                _RPIC_CloseConnection_Sec = value;
                OnPropertyChanged("RPIC_CloseConnection_Sec");
            }
        }

        /// <summary>
        /// A count rather than a time. Like the others it is an unchecked uint, so any value from 0
        /// to 4294967295 is accepted.
        /// </summary>
        private uint _RPIC_MaxConnectAttempts;

        [ProtoMember(4, IsRequired = false, Name = "RPIC_MaxConnectAttempts", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint RPIC_MaxConnectAttempts
        {
            get
            {
                return _RPIC_MaxConnectAttempts;
            }
            set
            {
                _RPIC_MaxConnectAttempts = value;
                OnPropertyChanged("RPIC_MaxConnectAttempts");
            }
        }

        /// <summary>
        /// A single uint, unlike RPI_Module_State.authorized_sites, which is a list of site ids.
        /// The two are not kept in step by any code in these classes.
        /// </summary>
        private uint _RPIS_AuthorizedSites;

        [ProtoMember(5, IsRequired = false, Name = "RPIS_AuthorizedSites", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint RPIS_AuthorizedSites
        {
            get
            {
                return _RPIS_AuthorizedSites;
            }
            set
            {
                _RPIS_AuthorizedSites = value;
                OnPropertyChanged("RPIS_AuthorizedSites");
            }
        }


        /// <summary>
        /// Called by each setter after the field is stored, so a handler reading the property sees
        /// the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unknown tags found while reading are kept here for the next write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
