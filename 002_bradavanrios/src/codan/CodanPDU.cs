/*
 * Defines the envelope message that protobuf-net sends as one unit: a required PduType plus
 * optional payloads. The payloads are nested state messages, indices, text, a call log of
 * CallInfoType records and raw audio bytes. Nested messages and the byte array start as null and
 * are left off the wire while null, so a reader must check them before use. As in the other
 * message classes, each setter stores its value and then raises PropertyChanged, and unknown tags
 * are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.codan{
	[global::System.Serializable, ProtoContract(Name=@"CodanPDU")]
	public class CodanPDU : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The only member marked IsRequired, so it is written on every serialization, even when it
		/// holds the enum's zero value.
		/// </summary>
		private CodanPduType _PduType;
		[ProtoMember(1, IsRequired = true, Name=@"PduType", DataFormat = DataFormat.TwosComplement)]
		public CodanPduType PduType
		{
			get { return _PduType; }
			set
            {
                _PduType = value;
                OnPropertyChanged("PduType");
            }
		}

		/// <summary>
		/// A nested message written as tag 2 when not null. The PDU only keeps a reference, so
		/// later changes to the nested object raise events on that object, not on this PDU.
		/// </summary>
		private RFUSearchResult _SearchResult = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SearchResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RFUSearchResult SearchResult
		{
			get { return _SearchResult; }
			set
            {
                _SearchResult = value;
                OnPropertyChanged("SearchResult");
            }
		}

		/// <summary>
		/// Empty by default and then left off the wire, like TextMessage and SecureModeName below.
		/// </summary>
		private string _log_message = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"log_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string log_message
		{
			get { return _log_message; }
			set
            {
                _log_message = value;
                OnPropertyChanged("log_message");
            }
		}

		private CodanRadioState _RadioState = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RadioState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public CodanRadioState RadioState
		{
			get { return _RadioState; }
			set
            {
                _RadioState = value;
                OnPropertyChanged("RadioState");
            }
		}

		private ContactList _Contacts = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Contacts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public ContactList Contacts
		{
			get { return _Contacts; }
			set
            {
                _Contacts = value;
                OnPropertyChanged("Contacts");
            }
		}

		/// <summary>
		/// A zero index equals the DefaultValue, so it is never written and reads back as 0; on the
		/// wire, index 0 and "no index" look the same.
		/// </summary>
		private uint _ContactIndex = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ContactIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint ContactIndex
		{
			get { return _ContactIndex; }
			set
            {
                _ContactIndex = value;
                OnPropertyChanged("ContactIndex");
            }
		}

		private uint _CallIndex = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"CallIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint CallIndex
		{
			get { return _CallIndex; }
			set
            {
                _CallIndex = value;
                OnPropertyChanged("CallIndex");
            }
		}

		private string _TextMessage = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"TextMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string TextMessage
		{
			get { return _TextMessage; }
			set
            {
                _TextMessage = value;
                OnPropertyChanged("TextMessage");
            }
		}

		/// <summary>
		/// Here the initializer and the attribute agree, so a message without tag 9 reads back as
		/// CallType_Selective.
		/// </summary>
		private ContactCallType _CallType = ContactCallType.CallType_Selective;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CallType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ContactCallType.CallType_Selective)]
		public ContactCallType CallType
		{
			get { return _CallType; }
			set
            {
                _CallType = value;
                OnPropertyChanged("CallType");
            }
		}

		private CodanCallEvent _CallEvent = null;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"CallEvent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public CodanCallEvent CallEvent
		{
			get { return _CallEvent; }
			set
            {
                _CallEvent = value;
                OnPropertyChanged("CallEvent");
            }
		}

		/// <summary>
		/// Readonly list filled by adding, so reading into an existing PDU appends to its call log;
		/// changes to the list raise no event.
		/// </summary>
		private readonly List<CallInfoType> _CallLog = new List<CallInfoType>();
		[global::ProtoBuf.ProtoMember(11, Name=@"CallLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<CallInfoType> CallLog
		{
			get { return _CallLog; }
		}

		private bool _AudioRXState = default(bool);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"AudioRXState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool AudioRXState
		{
			get { return _AudioRXState; }
			set
            {
                _AudioRXState = value;
                OnPropertyChanged("AudioRXState");
            }
		}

		/// <summary>
		/// The setter keeps the caller's array reference, so later writes into that array show up
		/// in this PDU. Null is omitted, while an empty array is written as a zero-length field.
		/// </summary>
		private byte[] _AudioData = null;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"AudioData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public byte[] AudioData
		{
			get { return _AudioData; }
			set
            {
                _AudioData = value;
                OnPropertyChanged("AudioData");
            }
		}

		private CodanSecureState _SecureState = null;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"SecureState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public CodanSecureState SecureState
		{
			get { return _SecureState; }
			set
            {
                _SecureState = value;
                OnPropertyChanged("SecureState");
            }
		}

		private CodanMuteState _MuteState = null;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"MuteState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public CodanMuteState MuteState
		{
			get { return _MuteState; }
			set
            {
                _MuteState = value;
                OnPropertyChanged("MuteState");
            }
		}

		private string _SecureModeName = "";
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"SecureModeName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string SecureModeName
		{
			get { return _SecureModeName; }
			set
            {
                _SecureModeName = value;
                OnPropertyChanged("SecureModeName");
            }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event synchronously on the setter's thread and does nothing when no handler
        /// is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		/// <summary>
		/// Holds tags this class does not declare so they survive a read and write cycle.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
