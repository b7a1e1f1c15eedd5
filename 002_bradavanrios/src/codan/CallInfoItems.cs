using System;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.codan{
	/// <summary>
	/// A message item with a timestamp and four text fields. Every member is optional, so an
	/// instance holding only defaults serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"CallInfoMsgItem")]
	public class CallInfoMsgItem : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// A uint is sent as a plain varint after its tag. Zero is left out, values up to 127 take
		/// one byte, and the largest values take five.
		/// </summary>
		private uint _TimeStamp = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint TimeStamp
		{
			get { return _TimeStamp; }
			set
            {
                _TimeStamp = value;
                OnPropertyChanged("TimeStamp");
            }
		}

		/// <summary>
		/// This is free text, not an enum. It is sent as UTF-8 with a length prefix. Null and ""
		/// are both left out and read back as "".
		/// </summary>
		private string _CallDirection = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CallDirection", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string CallDirection
		{
			get { return _CallDirection; }
			set
            {
                _CallDirection = value;
                OnPropertyChanged("CallDirection");
            }
		}

		private string _SourceAddress = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SourceAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string SourceAddress
		{
			get { return _SourceAddress; }
			set
            {
                _SourceAddress = value;
                OnPropertyChanged("SourceAddress");
            }
		}

		private string _Message = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Message
		{
			get { return _Message; }
			set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
		}

		private string _PrivacyMode = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PrivacyMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string PrivacyMode
		{
			get { return _PrivacyMode; }
			set
            {
                _PrivacyMode = value;
                OnPropertyChanged("PrivacyMode");
            }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		/// <summary>
		/// Tags this class does not declare are kept here and written back out when the item is
		/// re-serialized.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Tag numbers count per message type. TimeStamp can use tag 1 both here and in
	/// CallInfoMsgItem, and renumbering one does not affect the other.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"CallInfoMemberItem")]
	public class CallInfoMemberItem : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		private uint _TimeStamp = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint TimeStamp
		{
			get { return _TimeStamp; }
			set
            {
                _TimeStamp = value;
                OnPropertyChanged("TimeStamp");
            }
		}

		private string _Action = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Action", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Action
		{
			get { return _Action; }
			set
            {
                _Action = value;
                OnPropertyChanged("Action");
            }
		}

		private string _Address = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Address", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Address
		{
			get { return _Address; }
			set
            {
                _Address = value;
                OnPropertyChanged("Address");
            }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Channel and Mode are text; only Freq is numeric. All three are optional, so an empty
	/// channel, an empty mode and Freq 0 together send nothing.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"CallInfoChannelItem")]
	public class CallInfoChannelItem : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		private string _Channel = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Channel
		{
			get { return _Channel; }
			set
            {
                _Channel = value;
                OnPropertyChanged("Channel");
            }
		}

		private string _Mode = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Mode
		{
			get { return _Mode; }
			set
            {
                _Mode = value;
                OnPropertyChanged("Mode");
            }
		}

		/// <summary>
		/// Zero is left out, so an unset frequency and Freq 0 read back the same. The largest uint
		/// takes five bytes plus the tag.
		/// </summary>
		private uint _Freq = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Freq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint Freq
		{
			get { return _Freq; }
			set
            {
                _Freq = value;
                OnPropertyChanged("Freq");
            }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
