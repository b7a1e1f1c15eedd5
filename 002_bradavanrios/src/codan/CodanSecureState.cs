/*
 * Carries the secure-voice settings as a protobuf-net message with change notification. It holds
 * flags, a voice encryptor choice, two int codes, a key prefix string, separate transmit and
 * receive rates, and a repeated list of rates. Each setter stores its value and raises
 * PropertyChanged; the list only changes through its contents. No member checks or updates
 * another, so related values such as VoiceEncryptor and VoiceEncryptorValid, or TxRate and Rates,
 * are kept consistent only by whoever sets them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace bradavan.rios.codan{
	[global::System.Serializable, ProtoContract(Name=@"CodanSecureState")]
	public class CodanSecureState : IExtensible, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// False is the DefaultValue, so a false flag is never written and an absent tag reads back
		/// false.
		/// </summary>
		private bool _IsSecureVoice = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"IsSecureVoice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool IsSecureVoice
		{
			get { return _IsSecureVoice; }
			set
            {
                _IsSecureVoice = value;
                OnPropertyChanged("IsSecureVoice");
            }
		}

		/// <summary>
		/// The initializer matches the DefaultValue, so when VoiceEncryptor is SE_VoiceCES128 it is
		/// omitted and an absent tag 2 reads back as that same value.
		/// </summary>
		private SecureEncryptor_Type _VoiceEncryptor = SecureEncryptor_Type.SE_VoiceCES128;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"VoiceEncryptor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SecureEncryptor_Type.SE_VoiceCES128)]
		public SecureEncryptor_Type VoiceEncryptor
		{
			get { return _VoiceEncryptor; }
			set
            {
                _VoiceEncryptor = value;
                OnPropertyChanged("VoiceEncryptor");
            }
		}

		private bool _VoiceEncryptionEnabled = default(bool);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"VoiceEncryptionEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool VoiceEncryptionEnabled
		{
			get { return _VoiceEncryptionEnabled; }
			set
            {
                _VoiceEncryptionEnabled = value;
                OnPropertyChanged("VoiceEncryptionEnabled");
            }
		}

		/// <summary>
		/// Key and CIVSCode are signed ints sent as plain varints: 0 is omitted, and a negative
		/// value takes ten bytes on the wire.
		/// </summary>
		private int _Key = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Key
		{
			get { return _Key; }
			set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
		}

		private int _CIVSCode = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"CIVSCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int CIVSCode
		{
			get { return _CIVSCode; }
			set
            {
                _CIVSCode = value;
                OnPropertyChanged("CIVSCode");
            }
		}

		/// <summary>
		/// A string member whose "" value is omitted; a null set here is also not written and reads
		/// back as "".
		/// </summary>
		private string _KeyPrefix = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"KeyPrefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string KeyPrefix
		{
			get { return _KeyPrefix; }
			set
            {
                _KeyPrefix = value;
                OnPropertyChanged("KeyPrefix");
            }
		}

		/// <summary>
		/// TxRate and RxRate are independent members that both start at SecureRate_1200, their
		/// omitted value. Neither is checked against the Rates list.
		/// </summary>
		private SecureRate_Type _TxRate = SecureRate_Type.SecureRate_1200;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"TxRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SecureRate_Type.SecureRate_1200)]
		public SecureRate_Type TxRate
		{
			get { return _TxRate; }
			set
            {
                _TxRate = value;
                OnPropertyChanged("TxRate");
            }
		}

		/// <summary>
		/// Set and serialized separately from TxRate; changing one leaves the other as it was.
		/// </summary>
		private SecureRate_Type _RxRate = SecureRate_Type.SecureRate_1200;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"RxRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SecureRate_Type.SecureRate_1200)]
		public SecureRate_Type RxRate
		{
			get { return _RxRate; }
			set
            {
                _RxRate = value;
                OnPropertyChanged("RxRate");
            }
		}

		private bool _CESStandbyMode = default(bool);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CESStandbyMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool CESStandbyMode
		{
			get { return _CESStandbyMode; }
			set
            {
                _CESStandbyMode = value;
                OnPropertyChanged("CESStandbyMode");
            }
		}

		private bool _CESGlobalMode = default(bool);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"CESGlobalMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool CESGlobalMode
		{
			get { return _CESGlobalMode; }
			set
            {
                _CESGlobalMode = value;
                OnPropertyChanged("CESGlobalMode");
            }
		}

		private bool _CESGlobalPinInUse = default(bool);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"CESGlobalPinInUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool CESGlobalPinInUse
		{
			get { return _CESGlobalPinInUse; }
			set
            {
                _CESGlobalPinInUse = value;
                OnPropertyChanged("CESGlobalPinInUse");
            }
		}

		/// <summary>
		/// Repeated enum written without packing, so each element gets its own tag 12 entry. Order
		/// and duplicates are kept as given, and reading into an existing instance appends to this
		/// list.
		/// </summary>
		private readonly List<SecureRate_Type> _Rates = new List<SecureRate_Type>();
		[global::ProtoBuf.ProtoMember(12, Name=@"Rates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<SecureRate_Type> Rates
		{
			get { return _Rates; }
		}

		/// <summary>
		/// Stored apart from VoiceEncryptor; setting either one leaves the other unchanged.
		/// </summary>
		private bool _VoiceEncryptorValid = default(bool);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"VoiceEncryptorValid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool VoiceEncryptorValid
		{
			get { return _VoiceEncryptorValid; }
			set
            {
                _VoiceEncryptorValid = value;
                OnPropertyChanged("VoiceEncryptorValid");
            }
		}

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged synchronously for the named member; with no subscribers it does
        /// nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
		/// <summary>
		/// Lazily holds unknown tags for round trips.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
