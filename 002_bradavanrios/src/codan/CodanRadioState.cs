/*
 * Snapshots a radio's status as one protobuf-net message, covering the following: call state and
 * busy reasons, lock and block flags, network and sync text, PTT text, the current channel's name
 * and frequencies, and mute and secure-voice state. It also holds identity and connection fields,
 * the transceiver mode and the scan flags. Tags 1 to 19 and 25 are optional, with empty, false or
 * zero defaults, and are omitted at those values. Tags 20 to 24 are required and carry no
 * DefaultValue. Each setter stores its value and then raises PropertyChanged with the property's
 * own name. Unknown fields ride along in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace bradavan.rios.codan
{
    [Serializable()]
    [ProtoContract(Name="CodanRadioState")]
    public class CodanRadioState : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The optional strings start as the empty string, which is also their DefaultValue. A
        /// reader that finds a tag missing therefore sees empty text rather than null. Assigning
        /// null is likewise not written and comes back as empty.
        /// </summary>
        private string _CallState = "";
        [ProtoMember(1, IsRequired = false, Name="CallState", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string CallState
        {
            get { return _CallState; }
            set { _CallState = value; OnPropertyChanged("CallState"); }
        }

        /// <summary>
        /// Optional bools default to false and are written only when true. A receiver cannot tell
        /// an explicit false from an absent field.
        /// </summary>
        private bool _CallingLocked = default(bool);
        [ProtoMember(2, IsRequired = false, Name="CallingLocked", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CallingLocked
        {
            get { return _CallingLocked; }
            set { _CallingLocked = value; OnPropertyChanged("CallingLocked"); }
        }

        private string _CallBusyReason = "";
        [ProtoMember(3, IsRequired = false, Name="CallBusyReason", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string CallBusyReason
        {
            get { return _CallBusyReason; }
            set { _CallBusyReason = value; OnPropertyChanged("CallBusyReason"); }
        }

        private bool _SystemBlocked = default(bool);
        [ProtoMember(4, IsRequired = false, Name="SystemBlocked", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool SystemBlocked
        {
            get { return _SystemBlocked; }
            set { _SystemBlocked = value; OnPropertyChanged("SystemBlocked"); }
        }

        private string _OtherBusyReason = "";
        [ProtoMember(5, IsRequired = false, Name="OtherBusyReason", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string OtherBusyReason
        {
            get { return _OtherBusyReason; }
            set { _OtherBusyReason = value; OnPropertyChanged("OtherBusyReason"); }
        }

        private string _Easitalk = "";
        [ProtoMember(6, IsRequired = false, Name="Easitalk", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string Easitalk
        {
            get { return _Easitalk; }
            set { _Easitalk = value; OnPropertyChanged("Easitalk"); }
        }

        private string _Ale3GNetwork = "";
        [ProtoMember(7, IsRequired = false, Name="Ale3GNetwork", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string Ale3GNetwork
        {
            get { return _Ale3GNetwork; }
            set { _Ale3GNetwork = value; OnPropertyChanged("Ale3GNetwork"); }
        }

        private string _Ale3GSyncInfo = "";
        [ProtoMember(8, IsRequired = false, Name="Ale3GSyncInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string Ale3GSyncInfo
        {
            get { return _Ale3GSyncInfo; }
            set { _Ale3GSyncInfo = value; OnPropertyChanged("Ale3GSyncInfo"); }
        }

        private bool _Is3gAleScanEnabled = default(bool);
        [ProtoMember(9, IsRequired = false, Name="Is3gAleScanEnabled", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool Is3gAleScanEnabled
        {
            get { return _Is3gAleScanEnabled; }
            set { _Is3gAleScanEnabled = value; OnPropertyChanged("Is3gAleScanEnabled"); }
        }

        private string _PttText = "";
        [ProtoMember(10, IsRequired = false, Name="PttText", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string PttText
        {
            get { return _PttText; }
            set { _PttText = value; OnPropertyChanged("PttText"); }
        }

        private bool _SystemLocked = default(bool);
        [ProtoMember(11, IsRequired = false, Name="SystemLocked", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool SystemLocked
        {
            get { return _SystemLocked; }
            set { _SystemLocked = value; OnPropertyChanged("SystemLocked"); }
        }

        /// <summary>
        /// Only the tag number goes on the wire; the Name string, lowercase here, does not change
        /// the bytes. Renumbering tag 12 would make older readers misplace the value.
        /// </summary>
        private string _currentChannelName = "";
        [ProtoMember(12, IsRequired = false, Name="currentChannelName", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string currentChannelName
        {
            get { return _currentChannelName; }
            set { _currentChannelName = value; OnPropertyChanged("currentChannelName"); }
        }

        private bool _currentChannelHidden = default(bool);
        [ProtoMember(13, IsRequired = false, Name="currentChannelHidden", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool currentChannelHidden
        {
            get { return _currentChannelHidden; }
            set { _currentChannelHidden = value; OnPropertyChanged("currentChannelHidden"); }
        }

        /// <summary>
        /// FixedSize writes the value as four bytes whatever its size. As a varint, 7,100,000 would
        /// also take four bytes, 300,000,000 would take five and 100 would take one. Zero is the
        /// DefaultValue and is skipped.
        /// </summary>
        private uint _currentChannelTxFreq = default(uint);
        [ProtoMember(14, IsRequired = false, Name="currentChannelTxFreq", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint currentChannelTxFreq
        {
            get { return _currentChannelTxFreq; }
            set { _currentChannelTxFreq = value; OnPropertyChanged("currentChannelTxFreq"); }
        }

        private uint _currentChannelRxFreq = default(uint);
        [ProtoMember(15, IsRequired = false, Name="currentChannelRxFreq", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint currentChannelRxFreq
        {
            get { return _currentChannelRxFreq; }
            set { _currentChannelRxFreq = value; OnPropertyChanged("currentChannelRxFreq"); }
        }

        /// <summary>
        /// From tag 16 upward the field key takes two bytes instead of one, because 16 shifted left
        /// by three is 128, past the one-byte varint range.
        /// </summary>
        private string _MuteState = "";
        [ProtoMember(16, IsRequired = false, Name="MuteState", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string MuteState
        {
            get { return _MuteState; }
            set { _MuteState = value; OnPropertyChanged("MuteState"); }
        }

        private bool _IsSecureVoice = default(bool);
        [ProtoMember(17, IsRequired = false, Name="IsSecureVoice", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool IsSecureVoice
        {
            get { return _IsSecureVoice; }
            set { _IsSecureVoice = value; OnPropertyChanged("IsSecureVoice"); }
        }

        private bool _CodanConvoyAvailable = default(bool);
        [ProtoMember(18, IsRequired = false, Name="CodanConvoyAvailable", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CodanConvoyAvailable
        {
            get { return _CodanConvoyAvailable; }
            set { _CodanConvoyAvailable = value; OnPropertyChanged("CodanConvoyAvailable"); }
        }

        private bool _CodanConvoyTermsAccepted = default(bool);
        [ProtoMember(19, IsRequired = false, Name="CodanConvoyTermsAccepted", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool CodanConvoyTermsAccepted
        {
            get { return _CodanConvoyTermsAccepted; }
            set { _CodanConvoyTermsAccepted = value; OnPropertyChanged("CodanConvoyTermsAccepted"); }
        }

        /// <summary>
        /// Tags 20 to 24 are required and have no DefaultValue, so the bool and the enum among them
        /// are written even at false or their zero value. The three required strings start as null,
        /// unlike the optional strings, which start empty.
        /// </summary>
        private string _Alias = default(string);
        [ProtoMember(20, IsRequired = true, Name="Alias", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Alias
        {
            get { return _Alias; }
            set { _Alias = value; OnPropertyChanged("Alias"); }
        }

        private string _IPAddress = default(string);
        [ProtoMember(21, IsRequired = true, Name="IPAddress", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; OnPropertyChanged("IPAddress"); }
        }

        private string _ESN = default(string);
        [ProtoMember(22, IsRequired = true, Name="ESN", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ESN
        {
            get { return _ESN; }
            set { _ESN = value; OnPropertyChanged("ESN"); }
        }

        private bool _IsConnected = default(bool);
        [ProtoMember(23, IsRequired = true, Name="IsConnected", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsConnected
        {
            get { return _IsConnected; }
            set { _IsConnected = value; OnPropertyChanged("IsConnected"); }
        }

        private CodanTransceiverMode _TransceiverMode = default(CodanTransceiverMode);
        [ProtoMember(24, IsRequired = true, Name="TransceiverMode", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public CodanTransceiverMode TransceiverMode
        {
            get { return _TransceiverMode; }
            set { _TransceiverMode = value; OnPropertyChanged("TransceiverMode"); }
        }

        /// <summary>
        /// Optional with a zero default, so a zero value is left out and a reader missing tag 25
        /// sees zero. Any nonzero value is written as four fixed bytes.
        /// </summary>
        private uint _ScanFlags = default(uint);
        [ProtoMember(25, IsRequired = false, Name="ScanFlags", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint ScanFlags
        {
            get { return _ScanFlags; }
            set { _ScanFlags = value; OnPropertyChanged("ScanFlags");}
        }

        private IExtension extensionObject;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Runs inside every setter after the field is assigned, with no equality check. Assigning
        /// the same value twice therefore notifies twice, and a handler reading the property sees
        /// the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Holds fields this contract does not declare. A reader built against this class can pass
        /// along data from a sender that knows more tags.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
