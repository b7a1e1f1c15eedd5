/*
 * Describes one remote RPI site as seen from the local side. It holds the site's id and name and
 * two separate groups of fields: an incoming group marked in_conn and an outgoing group marked
 * out_conn. Each group has a remote IP, a state and a last-error text, and the record also has two
 * usage counts. Records are held in RPI_Command.Connections and
 * RPI_Module_State.remote_connections. Strings start as "" and numbers as 0, matching their
 * DefaultValue, so an untouched record serializes to an empty message. Every setter raises
 * PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.rpi
{
    [Serializable]
    [ProtoContract(Name = "RPI_Connection")]
    public class RPI_Connection : IExtensible, INotifyPropertyChanged
    {
        public RPI_Connection()
        {
        }

        /// <summary>
        /// Stored as a fixed32, so an id such as 1234 still takes 4 bytes on the wire. An id of 0
        /// equals the default and is not written.
        /// </summary>
        private uint _remote_site_id;

        // Site Number (4-digit) of remote (connected or potential) RPI Site
        [ProtoMember(1, IsRequired = false, Name = "remote_site_id", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint remote_site_id
        {
            get
            {
                return _remote_site_id;
            }
            set
            {
                _remote_site_id = value;
                OnPropertyChanged("remote_site_id");
            }
        }

        /// <summary>
        /// Initialized to "" so readers see a non-null name even before one is assigned.
        /// </summary>
        private String _remote_site_name = "";

        // Name of remote RPI (connected or potential) Site
        [ProtoMember(2, IsRequired = false, Name = "remote_site_name", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String remote_site_name
        {
            get
            {
                return _remote_site_name;
            }
            set
            {
                _remote_site_name = value;
                OnPropertyChanged("remote_site_name");
            }
        }

        /// <summary>
        /// The value is stored exactly as given. Nothing here parses it or checks that it is an
        /// address.
        /// </summary>
        private String _in_conn_remote_ip = "";

        // IP address of remote site that is initiating this incoming connection
        [ProtoMember(3, IsRequired = false, Name = "in_conn_remote_ip", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String in_conn_remote_ip
        {
            get
            {
                return _in_conn_remote_ip;
            }
            set
            {
                _in_conn_remote_ip = value;
                OnPropertyChanged("in_conn_remote_ip");
            }
        }

        /// <summary>
        /// The field is a uint, so values other than 0 and 1 are accepted without complaint.
        /// Because 0 is the default, a disconnected state is left off the wire and reads back as 0.
        /// </summary>
        private uint _in_conn_state;

        // 0: Disconnected, 1: Connected
        [ProtoMember(4, IsRequired = false, Name = "in_conn_state", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint in_conn_state
        {
            get
            {
                return _in_conn_state;
            }
            set
            {
                _in_conn_state = value;
                OnPropertyChanged("in_conn_state");
            }
        }

        /// <summary>
        /// The empty string default means no tag 5 is sent while there is no text.
        /// </summary>
        private String _in_conn_lasterror = "";

        // Description of reason for connection being in its current state
        [ProtoMember(5, IsRequired = false, Name = "in_conn_lasterror", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String in_conn_lasterror
        {
            get
            {
                return _in_conn_lasterror;
            }
            set
            {
                _in_conn_lasterror = value;
                OnPropertyChanged("in_conn_lasterror");
            }
        }

        /// <summary>
        /// This is the outgoing counterpart of in_conn_remote_ip. The two addresses are set
        /// independently, and either or both can be empty.
        /// </summary>
        private String _out_conn_remote_ip = "";

        // IP address of remote site to connect to
        [ProtoMember(6, IsRequired = false, Name = "out_conn_remote_ip", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String out_conn_remote_ip
        {
            get
            {
                return _out_conn_remote_ip;
            }
            set
            {
                _out_conn_remote_ip = value;
                OnPropertyChanged("out_conn_remote_ip");
            }
        }

        /// <summary>
        /// Kept separately from in_conn_state, so one record can show the incoming and outgoing
        /// links in different states at the same time.
        /// </summary>
        private uint _out_conn_state;

        // 0: Disconnected, 1: Connected
        [ProtoMember(7, IsRequired = false, Name = "out_conn_state", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint out_conn_state
        {
            get
            {
                return _out_conn_state;
            }
            set
            {
                _out_conn_state = value;
                OnPropertyChanged("out_conn_state");
            }
        }

        /// <summary>
        /// Paired with out_conn_state in the same way in_conn_lasterror goes with in_conn_state.
        /// </summary>
        private String _out_conn_lasterror = "";

        // Description of reason for connection being in its current state
        [ProtoMember(8, IsRequired = false, Name = "out_conn_lasterror", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String out_conn_lasterror
        {
            get
            {
                return _out_conn_lasterror;
            }
            set
            {
                _out_conn_lasterror = value;
                OnPropertyChanged("out_conn_lasterror");
            }
        }

        /// <summary>
        /// A text field in the outgoing group that has no counterpart in the incoming group. It
        /// defaults to "" like the other strings.
        /// </summary>
        private String _out_conn_initiator = "";

        [ProtoMember(9, IsRequired = false, Name = "out_conn_initiator", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public String out_conn_initiator
        {
            get
            {
                return _out_conn_initiator;
            }
            set
            {
                _out_conn_initiator = value;
                OnPropertyChanged("out_conn_initiator");
            }
        }

        /// <summary>
        /// The setter replaces the count and does not adjust it. Code that increments it with ++
        /// goes through the getter and then the setter, so each step raises a notification.
        /// </summary>
        private uint _shared_nets;

        // Number of nets we are sharing with this connection
        [ProtoMember(10, IsRequired = false, Name = "shared_nets", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint shared_nets
        {
            get
            {
                return _shared_nets;
            }
            set
            {
                _shared_nets = value;
                OnPropertyChanged("shared_nets");
            }
        }

        /// <summary>
        /// A uint in the default unchecked context, so decrementing it from 0 wraps around to
        /// 4294967295.
        /// </summary>
        private uint _local_clients;

        // Number of local clients sharing this connection
        [ProtoMember(11, IsRequired = false, Name = "local_clients", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue((uint)0)]
        public uint local_clients
        {
            get
            {
                return _local_clients;
            }
            set
            {
                _local_clients = value;
                OnPropertyChanged("local_clients");
            }
        }


        /// <summary>
        /// Handlers run on the thread that called the setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Any tags beyond 11 that a newer sender includes are kept here.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
