/*
 * Defines protobuf-net message contracts for client settings and window or editor preferences,
 * each also serving as a change-notifying model for data binding. ClientGeneralSettings holds flat
 * scalar settings. WindowLocation is a bounds record that the channel-editor, direct-channel and
 * control-head preference types nest. ChannelsFeaturePreferences and ControlHeadFeaturePreferences
 * gather those into lists and sub-objects. Every setter stores the value and then raises
 * PropertyChanged with the property's name, with no equality check, so assigning the same value
 * again still notifies. Each type keeps an extension object, so fields this contract does not
 * declare survive a read-then-write round trip.
 */
namespace bradavan.rios.config {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	/// <summary>
	/// Tags 1 to 18 are required and always written. Tags 19 to 23 are optional with declared
	/// defaults: a value equal to its default is left out of the output, and when the tag is absent
	/// on read the field keeps its initial value.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ClientGeneralSettings")]
	public class ClientGeneralSettings : IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// Stored by reference, so changing bytes inside the array later alters this object's state
		/// without raising PropertyChanged.
		/// </summary>
		private byte[] _ClientGUID;
		private bool _AllowMultipleInstances;
		private string _ClientName;
		private string _FTPath;
		private string _FootPedalPort;
		private uint _AutoReturnToHomeSite;
		private bool _CanLogonToAnySite;
		private bool _Snapshots_AutoOpen;
		private uint _KeepAliveInterval;
		private uint _GPSReportInterval;
		private uint _NumTopAssets;
		private uint _ChatWindowSize;
		private uint _TopAssetMuteOverlay;
		private bool _ShowBackground;
		private bool _PlayAlertTone;
		private uint _RXAlertInterval;
		private uint _PageSentAlertInterval;
		private uint _LogonSiteID;
		private bool _HideInactiveAssets;
		private bool _SSLMode;
		private uint _CertStoreMode;
		private int _SelectedCertIndex;
		/// <summary>
		/// Initialised to match its DefaultValue, so an omitted tag 23 reads back as the same
		/// value, and a fresh instance serializes without this field.
		/// </summary>
		private string _AcceptableCAs = "";
		/// <summary>
		/// Holds the serializer's store of fields this contract does not declare. It is created
		/// lazily through GetExtensionObject and is not exposed in any other way.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire. Renumbering a member
		/// breaks previously stored data, while renaming only the C# property does not.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "ClientGUID", DataFormat = DataFormat.Default)]
		public byte[] ClientGUID {
			get { return _ClientGUID; }
			set {
				_ClientGUID = value;
				OnPropertyChanged("ClientGUID");
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "AllowMultipleInstances", DataFormat = DataFormat.Default)]
		public bool AllowMultipleInstances {
			get { return _AllowMultipleInstances; }
			set {
				_AllowMultipleInstances = value;
				OnPropertyChanged("AllowMultipleInstances");
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "ClientName", DataFormat = DataFormat.Default)]
		public string ClientName {
			get { return _ClientName; }
			set {
				_ClientName = value;
				OnPropertyChanged("ClientName");
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "FTPath", DataFormat = DataFormat.Default)]
		public string FTPath {
			get { return _FTPath; }
			set {
				_FTPath = value;
				OnPropertyChanged("FTPath");
			}
		}

		[ProtoMember(5, IsRequired = true, Name = "FootPedalPort", DataFormat = DataFormat.Default)]
		public string FootPedalPort {
			get { return _FootPedalPort; }
			set {
				_FootPedalPort = value;
				OnPropertyChanged("FootPedalPort");
			}
		}

		/// <summary>
		/// TwosComplement writes the uint as a plain varint: 5 takes one byte, 300 takes two (0xAC
		/// 0x02), and the largest values take five.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = "AutoReturnToHomeSite", DataFormat = DataFormat.TwosComplement)]
		public uint AutoReturnToHomeSite {
			get { return _AutoReturnToHomeSite; }
			set {
				_AutoReturnToHomeSite = value;
				OnPropertyChanged("AutoReturnToHomeSite");
			}
		}

		[ProtoMember(7, IsRequired = true, Name = "CanLogonToAnySite", DataFormat = DataFormat.Default)]
		public bool CanLogonToAnySite {
			get { return _CanLogonToAnySite; }
			set {
				_CanLogonToAnySite = value;
				OnPropertyChanged("CanLogonToAnySite");
			}
		}

		[ProtoMember(8, IsRequired = true, Name = "Snapshots_AutoOpen", DataFormat = DataFormat.Default)]
		public bool Snapshots_AutoOpen {
			get { return _Snapshots_AutoOpen; }
			set {
				_Snapshots_AutoOpen = value;
				OnPropertyChanged("Snapshots_AutoOpen");
			}
		}

		[ProtoMember(9, IsRequired = true, Name = "KeepAliveInterval", DataFormat = DataFormat.TwosComplement)]
		public uint KeepAliveInterval {
			get { return _KeepAliveInterval; }
			set {
				_KeepAliveInterval = value;
				OnPropertyChanged("KeepAliveInterval");
			}
		}

		[ProtoMember(10, IsRequired = true, Name = "GPSReportInterval", DataFormat = DataFormat.TwosComplement)]
		public uint GPSReportInterval {
			get { return _GPSReportInterval; }
			set {
				_GPSReportInterval = value;
				OnPropertyChanged("GPSReportInterval");
			}
		}

		[ProtoMember(11, IsRequired = true, Name = "NumTopAssets", DataFormat = DataFormat.TwosComplement)]
		public uint NumTopAssets {
			get { return _NumTopAssets; }
			set {
				_NumTopAssets = value;
				OnPropertyChanged("NumTopAssets");
			}
		}

		[ProtoMember(12, IsRequired = true, Name = "ChatWindowSize", DataFormat = DataFormat.TwosComplement)]
		public uint ChatWindowSize {
			get { return _ChatWindowSize; }
			set {
				_ChatWindowSize = value;
				OnPropertyChanged("ChatWindowSize");
			}
		}

		[ProtoMember(13, IsRequired = true, Name = "TopAssetMuteOverlay", DataFormat = DataFormat.TwosComplement)]
		public uint TopAssetMuteOverlay {
			get { return _TopAssetMuteOverlay; }
			set {
				_TopAssetMuteOverlay = value;
				OnPropertyChanged("TopAssetMuteOverlay");
			}
		}

		[ProtoMember(14, IsRequired = true, Name = "ShowBackground", DataFormat = DataFormat.Default)]
		public bool ShowBackground {
			get { return _ShowBackground; }
			set {
				_ShowBackground = value;
				OnPropertyChanged("ShowBackground");
			}
		}

		[ProtoMember(15, IsRequired = true, Name = "PlayAlertTone", DataFormat = DataFormat.Default)]
		public bool PlayAlertTone {
			get { return _PlayAlertTone; }
			set {
				_PlayAlertTone = value;
				OnPropertyChanged("PlayAlertTone");
			}
		}

		[ProtoMember(16, IsRequired = true, Name = "RXAlertInterval", DataFormat = DataFormat.TwosComplement)]
		public uint RXAlertInterval {
			get { return _RXAlertInterval; }
			set {
				_RXAlertInterval = value;
				OnPropertyChanged("RXAlertInterval");
			}
		}

		[ProtoMember(17, IsRequired = true, Name = "PageSentAlertInterval", DataFormat = DataFormat.TwosComplement)]
		public uint PageSentAlertInterval {
			get { return _PageSentAlertInterval; }
			set {
				_PageSentAlertInterval = value;
				OnPropertyChanged("PageSentAlertInterval");
			}
		}

		[ProtoMember(18, IsRequired = true, Name = "LogonSiteID", DataFormat = DataFormat.TwosComplement)]
		public uint LogonSiteID {
			get { return _LogonSiteID; }
			set {
				_LogonSiteID = value;
				OnPropertyChanged("LogonSiteID");
			}
		}

		/// <summary>
		/// From here on the members are optional. Because of DefaultValue, protobuf-net skips
		/// writing false, so only true appears in the output, and data without this tag leaves the
		/// field false.
		/// </summary>
		[ProtoMember(19, IsRequired = false, Name = "HideInactiveAssets", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool HideInactiveAssets {
			get { return _HideInactiveAssets; }
			set {
				_HideInactiveAssets = value;
				OnPropertyChanged("HideInactiveAssets");
			}
		}

		[ProtoMember(20, IsRequired = false, Name = "SSLMode", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool SSLMode {
			get { return _SSLMode; }
			set {
				_SSLMode = value;
				OnPropertyChanged("SSLMode");
			}
		}

		[ProtoMember(21, IsRequired = false, Name = "CertStoreMode", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint CertStoreMode {
			get { return _CertStoreMode; }
			set {
				_CertStoreMode = value;
				OnPropertyChanged("CertStoreMode");
			}
		}

		/// <summary>
		/// A signed int with TwosComplement is written as the varint of its sign-extended value, so
		/// a negative index such as -1 costs ten bytes. Zero matches the default and is not written
		/// at all.
		/// </summary>
		[ProtoMember(22, IsRequired = false, Name = "SelectedCertIndex", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int SelectedCertIndex {
			get { return _SelectedCertIndex; }
			set {
				_SelectedCertIndex = value;
				OnPropertyChanged("SelectedCertIndex");
			}
		}

		[ProtoMember(23, IsRequired = false, Name = "AcceptableCAs", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string AcceptableCAs {
			get { return _AcceptableCAs; }
			set {
				_AcceptableCAs = value;
				OnPropertyChanged("AcceptableCAs");
			}
		}

		/// <summary>
		/// Raised synchronously from each setter after the backing field is updated, so handlers
		/// that read the property see the new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing when no handler is attached. It is protected virtual so a subclass can
		/// intercept or extend notifications. The argument is the literal property name that each
		/// setter passes, which is what bindings match against.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		/// <summary>
		/// Explicit interface implementation used by protobuf-net. With createIfMissing true, the
		/// extension store is allocated on first need and kept in extensionObject; otherwise a
		/// missing store stays absent and null is returned.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Window bounds as four doubles. The preference types below nest it as their optional location
	/// member.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "WindowLocation")]
	public class WindowLocation : IExtensible, INotifyPropertyChanged {
		private double _Top;
		private double _Left;
		private double _Width;
		private double _Height;
		private IExtension extensionObject;

		/// <summary>
		/// Required, so each of the four values is written even when it is zero.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "Top", DataFormat = DataFormat.TwosComplement)]
		public double Top {
			get { return _Top; }
			set {
				_Top = value;
				OnPropertyChanged("Top");
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "Left", DataFormat = DataFormat.TwosComplement)]
		public double Left {
			get { return _Left; }
			set {
				_Left = value;
				OnPropertyChanged("Left");
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "Width", DataFormat = DataFormat.TwosComplement)]
		public double Width {
			get { return _Width; }
			set {
				_Width = value;
				OnPropertyChanged("Width");
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "Height", DataFormat = DataFormat.TwosComplement)]
		public double Height {
			get { return _Height; }
			set {
				_Height = value;
				OnPropertyChanged("Height");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Preferences for the channels editor window: an optional location and sort column, each left
	/// out of the output while it holds its default.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ChannelsEditorPreferences")]
	public class ChannelsEditorPreferences : IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// Null by default, and a null location is not written. After a read it stays null unless
		/// tag 1 was present, so callers must check it before using its coordinates.
		/// </summary>
		private WindowLocation _location;
		/// <summary>
		/// Starts equal to its DefaultValue, so a new instance writes nothing for tag 2 and an
		/// absent tag reads back unchanged.
		/// </summary>
		private string _sort_column = "";
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = "location", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public WindowLocation location {
			get { return _location; }
			set {
				_location = value;
				OnPropertyChanged("location");
			}
		}

		[ProtoMember(2, IsRequired = false, Name = "sort_column", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string sort_column {
			get { return _sort_column; }
			set {
				_sort_column = value;
				OnPropertyChanged("sort_column");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Preferences for a single channel's editor, held in
	/// ChannelsFeaturePreferences.channel_editor_preferences. channel_id tells entries apart, but
	/// nothing here stops two entries in that list from sharing an id.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ChannelEditorPreferences")]
	public class ChannelEditorPreferences : IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// Zero is the default and is not written, so an entry for channel 0 reads back the same as
		/// an entry with no id set.
		/// </summary>
		private uint _channel_id;
		private WindowLocation _location;
		private string _sort_column = "";
		private bool _visible;
		private double _volume;
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = "channel_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint channel_id {
			get { return _channel_id; }
			set {
				_channel_id = value;
				OnPropertyChanged("channel_id");
			}
		}

		[ProtoMember(2, IsRequired = false, Name = "location", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public WindowLocation location {
			get { return _location; }
			set {
				_location = value;
				OnPropertyChanged("location");
			}
		}

		[ProtoMember(3, IsRequired = false, Name = "sort_column", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string sort_column {
			get { return _sort_column; }
			set {
				_sort_column = value;
				OnPropertyChanged("sort_column");
			}
		}

		/// <summary>
		/// Only true is written, so a hidden entry and an entry that never recorded visibility both
		/// read back as false.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "visible", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool visible {
			get { return _visible; }
			set {
				_visible = value;
				OnPropertyChanged("visible");
			}
		}

		/// <summary>
		/// A volume of 0 matches the default and is omitted; any nonzero value is written.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name = "volume", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0D)]
		public double volume {
			get { return _volume; }
			set {
				_volume = value;
				OnPropertyChanged("volume");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Same fields and tags as ChannelsEditorPreferences but a separate contract type, referenced
	/// here only from ChannelsFeaturePreferences.direct_channels_preferences.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "DirectChannelsPreferences")]
	public class DirectChannelsPreferences : IExtensible, INotifyPropertyChanged {
		private WindowLocation _location;
		private string _sort_column = "";
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = "location", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public WindowLocation location {
			get { return _location; }
			set {
				_location = value;
				OnPropertyChanged("location");
			}
		}

		[ProtoMember(2, IsRequired = false, Name = "sort_column", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string sort_column {
			get { return _sort_column; }
			set {
				_sort_column = value;
				OnPropertyChanged("sort_column");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Window state for one control head: asset_id and sw_id together with visibility and an
	/// optional location. Entries are held in
	/// ControlHeadFeaturePreferences.control_head_preferences.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ControlHeadPreferences")]
	public class ControlHeadPreferences : IExtensible, INotifyPropertyChanged {
		private uint _asset_id;
		private uint _sw_id;
		private bool _visible;
		private WindowLocation _location;
		private IExtension extensionObject;

		/// <summary>
		/// A zero id is the default and is not written, which is the same as leaving it unset;
		/// sw_id below behaves the same way.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "asset_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint asset_id {
			get { return _asset_id; }
			set {
				_asset_id = value;
				OnPropertyChanged("asset_id");
			}
		}

		[ProtoMember(2, IsRequired = false, Name = "sw_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint sw_id {
			get { return _sw_id; }
			set {
				_sw_id = value;
				OnPropertyChanged("sw_id");
			}
		}

		[ProtoMember(3, IsRequired = false, Name = "visible", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool visible {
			get { return _visible; }
			set {
				_visible = value;
				OnPropertyChanged("visible");
			}
		}

		[ProtoMember(4, IsRequired = false, Name = "location", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public WindowLocation location {
			get { return _location; }
			set {
				_location = value;
				OnPropertyChanged("location");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Gathers channel-related preferences: a selected channel id, the required channels-editor
	/// sub-message, a repeated per-channel list and an optional direct-channels sub-message.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ChannelsFeaturePreferences")]
	public class ChannelsFeaturePreferences : IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// Readonly and created with the object, so the getter never returns null. protobuf-net
		/// adds decoded items into this existing list instead of replacing it, and adding or
		/// removing items raises no PropertyChanged.
		/// </summary>
		private readonly List<ChannelEditorPreferences> _channel_editor_preferences = new List<ChannelEditorPreferences>();
		private uint _ptt_selected_channel_id;
		private ChannelsEditorPreferences _channels_editor_preferences;
		private DirectChannelsPreferences _direct_channels_preferences;
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = "ptt_selected_channel_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint ptt_selected_channel_id {
			get { return _ptt_selected_channel_id; }
			set {
				_ptt_selected_channel_id = value;
				OnPropertyChanged("ptt_selected_channel_id");
			}
		}

		/// <summary>
		/// Marked required, unlike direct_channels_preferences, but it has no initializer, so a new
		/// instance holds null here until a caller assigns one.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "channels_editor_preferences", DataFormat = DataFormat.Default)]
		public ChannelsEditorPreferences channels_editor_preferences {
			get { return _channels_editor_preferences; }
			set {
				_channels_editor_preferences = value;
				OnPropertyChanged("channels_editor_preferences");
			}
		}

		/// <summary>
		/// Repeated field: each element is written as its own tag-3 record, so an empty list writes
		/// nothing and element order is kept on read.
		/// </summary>
		[ProtoMember(3, Name = "channel_editor_preferences", DataFormat = DataFormat.Default)]
		public List<ChannelEditorPreferences> channel_editor_preferences {
			get { return _channel_editor_preferences; }
		}

		/// <summary>
		/// Optional with a null default, so it is written only when an object has been assigned.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "direct_channels_preferences", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public DirectChannelsPreferences direct_channels_preferences {
			get { return _direct_channels_preferences; }
			set {
				_direct_channels_preferences = value;
				OnPropertyChanged("direct_channels_preferences");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Wraps the repeated control-head entries. Its only member uses tag 5, and no member of this
	/// contract uses tags 1 to 4.
	/// </summary>
	[Serializable]
	[ProtoContract(Name = "ControlHeadFeaturePreferences")]
	public class ControlHeadFeaturePreferences : IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// Same pattern as the channel list: readonly, never null, filled in place during
		/// deserialization, and its content changes go unreported.
		/// </summary>
		private readonly List<ControlHeadPreferences> _control_head_preferences = new List<ControlHeadPreferences>();
		private IExtension extensionObject;

		[ProtoMember(5, Name = "control_head_preferences", DataFormat = DataFormat.Default)]
		public List<ControlHeadPreferences> control_head_preferences {
			get { return _control_head_preferences; }
		}

		/// <summary>
		/// Nothing in this class raises it, because the only member is a get-only list whose
		/// content changes are not reported.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region IExtensible Members

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}
}
