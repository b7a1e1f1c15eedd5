/*
 * Defines a control message and the transmission record it may carry, both as protobuf-net
 * contracts. A PCTRLMessage always carries its command code and status code. It can also carry a
 * port mask word, a RIOSSitePorts value and one NetTrasmission, which is encoded as a nested
 * message under tag 5. Every setter on both types stores the value and then raises
 * PropertyChanged. Each type keeps unknown fields in its own extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using bradavan.rios.udb;

namespace bradavan.rios.pctrl
{
    /// <summary>
    /// Describes one transmission by ids and two timestamps. Every member is an optional uint in
    /// fixed four-byte form, and zero is the DefaultValue and goes unwritten, so a reader cannot
    /// tell an id of 0 from a missing one.
    /// </summary>
    [Serializable()]
    [ProtoContract(Name="NetTrasmission")]
    public class NetTrasmission : IExtensible, INotifyPropertyChanged
    {
        private uint _transmission_id = default(uint);
        [ProtoMember(1, IsRequired = false, Name="transmission_id", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint transmission_id
        {
            get { return _transmission_id; }
            set { _transmission_id = value; OnPropertyChanged("transmission_id"); }
        }

        private uint _net_id = default(uint);
        [ProtoMember(2, IsRequired = false, Name="net_id", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint net_id
        {
            get { return _net_id; }
            set { _net_id = value; OnPropertyChanged("net_id"); }
        }

        private uint _source_asset_id = default(uint);
        [ProtoMember(3, IsRequired = false, Name="source_asset_id", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint source_asset_id
        {
            get { return _source_asset_id; }
            set { _source_asset_id = value; OnPropertyChanged("source_asset_id"); }
        }

        private uint _user_id = default(uint);
        [ProtoMember(4, IsRequired = false, Name="user_id", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint user_id
        {
            get { return _user_id; }
            set { _user_id = value; OnPropertyChanged("user_id"); }
        }

        /// <summary>
        /// Nothing here orders the two timestamps. A reader subtracting them as uint in an
        /// unchecked context gets a wrapped result when the up value is smaller; for example, 5
        /// minus 10 yields 4,294,967,291.
        /// </summary>
        private uint _ptt_down_ts = default(uint);
        [ProtoMember(5, IsRequired = false, Name="ptt_down_ts", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint ptt_down_ts
        {
            get { return _ptt_down_ts; }
            set { _ptt_down_ts = value; OnPropertyChanged("ptt_down_ts"); }
        }

        private uint _ptt_up_ts = default(uint);
        [ProtoMember(6, IsRequired = false, Name="ptt_up_ts", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint ptt_up_ts
        {
            get { return _ptt_up_ts; }
            set { _ptt_up_ts = value; OnPropertyChanged("ptt_up_ts");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    

    [Serializable()]
    [ProtoContract(Name="PCTRLMessage")]
    public class PCTRLMessage : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// CommandCode and status_code are required, so both are written on every message this
        /// class produces, even at zero.
        /// </summary>
        private PCtrlCommandCode _CommandCode = default(PCtrlCommandCode);
        [ProtoMember(1, IsRequired = true, Name="CommandCode", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public PCtrlCommandCode CommandCode
        {
            get { return _CommandCode; }
            set { _CommandCode = value; OnPropertyChanged("CommandCode"); }
        }

        private uint _status_code = default(uint);
        [ProtoMember(2, IsRequired = true, Name="status_code", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public uint status_code
        {
            get { return _status_code; }
            set { _status_code = value; OnPropertyChanged("status_code"); }
        }

        /// <summary>
        /// Optional with zero as default: a zero mask omits tag 3, and a reader without tag 3 sees
        /// zero.
        /// </summary>
        private uint _port_masks = default(uint);
        [ProtoMember(3, IsRequired = false, Name="port_masks", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint port_masks
        {
            get { return _port_masks; }
            set { _port_masks = value; OnPropertyChanged("port_masks"); }
        }

        /// <summary>
        /// Until assigned, this holds the default that the DefaultValue names, and at that value
        /// tag 4 is left out.
        /// </summary>
        private RIOSSitePorts _SitePorts = default(RIOSSitePorts);
        [ProtoMember(4, IsRequired = false, Name="SitePorts", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(RIOSSitePorts))]
        public RIOSSitePorts SitePorts
        {
            get { return _SitePorts; }
            set { _SitePorts = value; OnPropertyChanged("SitePorts"); }
        }

        /// <summary>
        /// Starts null, and a null record is not written, so a receiver must check for null before
        /// reading its ids. When set, it is written as a nested message whose own zero-valued
        /// members are also skipped.
        /// </summary>
        private NetTrasmission _transmission = default(NetTrasmission);
        [ProtoMember(5, IsRequired = false, Name="transmission", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(NetTrasmission))]
        public NetTrasmission transmission
        {
            get { return _transmission; }
            set { _transmission = value; OnPropertyChanged("transmission");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires only when the transmission reference itself is assigned. Changes to the nested
        /// record's members raise events on that record, not here.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
