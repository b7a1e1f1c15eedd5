/*
 * Defines the protobuf-net data contracts for a server's configuration: LDAP connection settings,
 * the main server record with its storage paths, certificates, users and nested
 * sub-configurations, a record of per-path validation statuses, and a site list with its
 * individual site entries. Every class keeps its values in private fields behind properties. Each
 * setter writes the field and then raises PropertyChanged with the property's name, so the same
 * objects can be serialized and also bound to a UI. Fields marked required are always written.
 * Optional fields are skipped when they equal their declared default. Fields with unknown tags are
 * kept in a per-instance extension object so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Xml.Serialization;
using ProtoBuf;

using bradavan.rios.api;
using bradavan.rios.udb;

namespace bradavan.rios.config
{
	/// <summary>
	/// Holds five optional string settings under tags 1 to 5. Each backing field starts as "",
	/// which matches its DefaultValue. An empty value is therefore not written, and when the field
	/// is absent from the incoming data the constructor's "" remains instead of null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LDAPServiceInfo")]
	public class LDAPServiceInfo : global::ProtoBuf.IExtensible, INotifyPropertyChanged
	{
		/// <summary>
		/// The initial value must stay equal to the DefaultValue on the property. If they differed,
		/// a value that is skipped on write would read back as something else.
		/// </summary>
		private string _domain = "";
		private string _ipaddress = "";
		private string _root_dn = "";
		private string _username = "";
		private string _password = "";

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Reads the event once and raises it only when a handler is attached. With no subscribers,
    /// setters do nothing beyond storing the value.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

		/// <summary>
		/// The tag number, not the property name, identifies this field in serialized data.
		/// Changing a tag, or reusing it for another property, means data that is already stored
		/// will no longer map to this property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"domain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string domain
    {
      get { return _domain; }
      // Raises the event on every assignment, even when the new value equals the old one.
      // Assigning "x" twice notifies twice.
      set {
        _domain = value;
        OnPropertyChanged("domain");
      }
    }
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"ipaddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string ipaddress
    {
      get { return _ipaddress; }
      set {
        _ipaddress = value;
        OnPropertyChanged("ipaddress");
      }
    }
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"root_dn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string root_dn
    {
      get { return _root_dn; }
      set {
        _root_dn = value;
        OnPropertyChanged("root_dn");
      }
    }
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string username
    {
      get { return _username; }
      set {
        _username = value;
        OnPropertyChanged("username");
      }
    }
		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string password
    {
      get { return _password; }
      set {
        _password = value;
        OnPropertyChanged("password");
      }
    }
  /// <summary>
  /// Stores fields read from the wire whose tags match no property here, so they are written back
  /// out unchanged.
  /// </summary>
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// Implemented explicitly, so it is reachable only through IExtensible. With createIfMissing
  /// false it can return null when no unknown fields were read.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The main server record. Tags 1 to 15 are required and are always written, while tags 16
	/// onward are optional or are collections. Nested objects such as the client config, site list
	/// and LDAP settings are held by reference, and replacing one raises a change for that property
	/// only.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RIOSServerConfig")]
	public class RIOSServerConfig : global::ProtoBuf.IExtensible, INotifyPropertyChanged
	{
		#region Members

		/// <summary>
		/// Fields with no initializer start as null or 0 until they are set or deserialized. Unlike
		/// the string fields given "" below, they have no default.
		/// </summary>
		private uint _SiteID;
		private string _SiteName;
		private string _ServerRoot;
    private FeatureSet _LicensedFeatures;
		private uint _IRBufferLength;
		private string _CommDB_Path;

		private string _WorkDir_Path;
		private string _AlertSignals_Path;
		private string _Presets_Path;
		private string _AudioFiles_Path;
		private string _VideoFiles_Path;
		/// <summary>
		/// Starts as "" to match its DefaultValue, because this is the only path field that is
		/// optional.
		/// </summary>
		private string _Backup_Path = "";
		private RIOSClientCFG _ClientCFG;
		private RIOSSiteList _SiteList;

		private string _Site_Chat_Aliases;

		/// <summary>
		/// The key and certificate-name strings start as "" to match their DefaultValue("")
		/// attributes. The certificate byte arrays start as null, which matches DefaultValue(null).
		/// </summary>
		private string _CA_PK = "";
		private byte[] _CA_Cert;
		private string _Server_PK = "";
		private byte[] _Server_Cert;
		private string _CA_Cert_Name = "";
		private string _Server_Cert_Name = "";
    /// <summary>
    /// These nested configurations are optional and stay null until assigned or read. Callers must
    /// check for null before dereferencing them.
    /// </summary>
    private LDAPServiceInfo _LdapConfig;
    private SQLDBConfiguration _SQLConfig;
    private ServerSIPConfig _SIP_Settings;
    private bool _Enable_Channels;

    /// <summary>
    /// The lists are readonly and created once. The deserializer adds items to these same
    /// instances, and the properties expose no setter to replace them.
    /// </summary>
    private readonly List<RIOSCertificate> _RevokedCerts = new List<RIOSCertificate>();
		private readonly List<RIOSCertificate> _AcceptedCACerts = new List<RIOSCertificate>();
    private readonly List<RIOSUserRecord> _Global_Users = new List<RIOSUserRecord>();
		#endregion

		#region Methods

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

		#endregion

		#region Data Member Accessors

		/// <summary>
		/// FixedSize writes the uint as four bytes no matter its value. SiteID 1 takes 4 bytes
		/// instead of the 1 byte a varint would use, and 4294967295 takes 4 bytes instead of 5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"SiteID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint SiteID
    {
      get { return _SiteID; }
      set {
        _SiteID = value;
        OnPropertyChanged("SiteID");
      }
    }

		/// <summary>
		/// Marked required, so it is written on every save, unlike the optional string fields that
		/// are skipped when empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"SiteName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string SiteName
    {
      get { return _SiteName; }
      set {
        _SiteName = value;
        OnPropertyChanged("SiteName");
      }
    }

		[global::ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"ServerRoot", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ServerRoot
    {
      get { return _ServerRoot; }
      set {
        _ServerRoot = value;
        OnPropertyChanged("ServerRoot");
      }
    }
    /// <summary>
    /// Required, so the feature set is always written. Its contents are defined by FeatureSet
    /// itself.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"LicensedFeatures", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FeatureSet LicensedFeatures
    {
      get { return _LicensedFeatures; }
      set
      {
        _LicensedFeatures = value;
        OnPropertyChanged("LicensedFeatures");
      }
    }

		/// <summary>
		/// Another fixed-width uint, written as exactly four bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired=true, Name=@"IRBufferLength", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint IRBufferLength
    {
      get { return _IRBufferLength; }
      set {
        _IRBufferLength = value;
        OnPropertyChanged("IRBufferLength");
      }
    }

		[global::ProtoBuf.ProtoMember(6, IsRequired=true, Name=@"CommDB_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CommDB_Path
    {
      get { return _CommDB_Path; }
      set {
        _CommDB_Path = value;
        OnPropertyChanged("CommDB_Path");
      }
    }

		[global::ProtoBuf.ProtoMember(7, IsRequired=true, Name=@"WorkDir_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string WorkDir_Path
    {
      get { return _WorkDir_Path; }
      set {
        _WorkDir_Path = value;
        OnPropertyChanged("WorkDir_Path");
      }
    }

		[global::ProtoBuf.ProtoMember(8, IsRequired=true, Name=@"AlertSignals_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string AlertSignals_Path
    {
      get { return _AlertSignals_Path; }
      set {
        _AlertSignals_Path = value;
        OnPropertyChanged("AlertSignals_Path");
      }
    }

		[global::ProtoBuf.ProtoMember(9, IsRequired=true, Name=@"Presets_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Presets_Path
    {
      get { return _Presets_Path; }
      set {
        _Presets_Path = value;
        OnPropertyChanged("Presets_Path");
      }
    }

		[global::ProtoBuf.ProtoMember(10, IsRequired=true, Name=@"AudioFiles_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string AudioFiles_Path
    {
      get { return _AudioFiles_Path; }
      set {
        _AudioFiles_Path = value;
        OnPropertyChanged("AudioFiles_Path");
      }
    }

		[global::ProtoBuf.ProtoMember(11, IsRequired=true, Name=@"VideoFiles_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string VideoFiles_Path
    {
      get { return _VideoFiles_Path; }
      set {
        _VideoFiles_Path = value;
        OnPropertyChanged("VideoFiles_Path");
      }
    }

		/// <summary>
		/// Optional, unlike the other path properties. An empty Backup_Path is not written, and
		/// reading data without tag 12 leaves the field at "".
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired=false, Name=@"Backup_Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string Backup_Path
    {
      get { return _Backup_Path; }
      set {
        _Backup_Path = value;
        OnPropertyChanged("Backup_Path");
      }
    }

		/// <summary>
		/// Changes made inside the ClientCFG object do not raise PropertyChanged on this object.
		/// Only assigning a different reference to ClientCFG does.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired=true, Name=@"ClientCFG", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RIOSClientCFG ClientCFG
    {
      get { return _ClientCFG; }
      set {
        _ClientCFG = value;
        OnPropertyChanged("ClientCFG");
      }
    }

		/// <summary>
		/// As with ClientCFG, only replacing the SiteList reference notifies listeners here. Edits
		/// to its fields or to its site entries notify on the inner objects only.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired=true, Name=@"SiteList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RIOSSiteList SiteList
    {
      get { return _SiteList; }
      set {
        _SiteList = value;
        OnPropertyChanged("SiteList");
      }
    }

		[global::ProtoBuf.ProtoMember(15, IsRequired=true, Name=@"Site_Chat_Aliases", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Site_Chat_Aliases
    {
      get { return _Site_Chat_Aliases; }
      set {
        _Site_Chat_Aliases = value;
        OnPropertyChanged("Site_Chat_Aliases");
      }
    }

		/// <summary>
		/// A null array equals the DefaultValue and is not written. The tag order (CA_Cert 16,
		/// CA_PK 17) differs from the field declaration order, and only the tags define the wire
		/// layout.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired=false, Name=@"CA_Cert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
		public byte[] CA_Cert
		{
			get { return _CA_Cert; }
			set 
      {
        _CA_Cert = value;
        OnPropertyChanged("CA_Cert");
      }
		}

		[global::ProtoBuf.ProtoMember(17, IsRequired=false, Name=@"CA_PK", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string CA_PK
    {
      get { return _CA_PK; }
      set {
        _CA_PK = value;
        OnPropertyChanged("CA_PK");
      }
    }

		/// <summary>
		/// Same pattern as CA_Cert. The certificate bytes are written only when the array is not
		/// null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(18, IsRequired=false, Name=@"Server_Cert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
		public byte[] Server_Cert
		{
			get { return _Server_Cert; }
			set 
      {
        _Server_Cert = value;
        OnPropertyChanged("Server_Cert");
      }
		}

		[global::ProtoBuf.ProtoMember(19, IsRequired=false, Name=@"Server_PK", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string Server_PK
    {
      get { return _Server_PK; }
      set {
        _Server_PK = value;
        OnPropertyChanged("Server_PK");
      }
    }

		[global::ProtoBuf.ProtoMember(20, IsRequired=false, Name=@"CA_Cert_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string CA_Cert_Name
    {
      get { return _CA_Cert_Name; }
      set {
        _CA_Cert_Name = value;
        OnPropertyChanged("CA_Cert_Name");
      }
    }

		[global::ProtoBuf.ProtoMember(21, IsRequired=false, Name=@"Server_Cert_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string Server_Cert_Name
    {
      get { return _Server_Cert_Name; }
      set {
        _Server_Cert_Name = value;
        OnPropertyChanged("Server_Cert_Name");
      }
    }

		/// <summary>
		/// Get-only collection. Adding or removing certificates raises no PropertyChanged, because
		/// List&lt;T&gt; sends no change notifications and no setter exists to call.
		/// </summary>
		[global::ProtoBuf.ProtoMember(22, Name=@"RevokedCerts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RIOSCertificate> RevokedCerts
		{
			get { return _RevokedCerts; }
		}

		/// <summary>
		/// Deserialized entries are appended to the list built in the field initializer. Reading
		/// into an object that already holds items keeps those items and adds the new ones after
		/// them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(23, Name=@"AcceptedCACerts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RIOSCertificate> AcceptedCACerts
		{
			get { return _AcceptedCACerts; }
		}

    /// <summary>
    /// Same in-place collection behaviour as the certificate lists. An empty list writes nothing
    /// under tag 24.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, Name = @"Global_Users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<RIOSUserRecord> Global_Users
    {
      get { return _Global_Users; }
    }

    /// <summary>
    /// Optional nested message. When it is null, tag 25 is omitted, and reading data without it
    /// leaves LdapConfig null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"LdapConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public LDAPServiceInfo LdapConfig
    {
      get { return _LdapConfig; }
      set
      {
        _LdapConfig = value;
        OnPropertyChanged("LdapConfig");
      }
    }
    /// <summary>
    /// Optional, and null unless present in the data. SQLDBConfiguration's own fields decide what
    /// is written inside it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"SQLConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public SQLDBConfiguration SQLConfig
    {
      get { return _SQLConfig; }
      set
      {
        _SQLConfig = value;
        OnPropertyChanged("SQLConfig");
      }
    }
    /// <summary>
    /// Optional nested message. Null means no SIP section is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"SIP_Settings", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public ServerSIPConfig SIP_Settings
    {
      get { return _SIP_Settings; }
      set
      {
        _SIP_Settings = value;
        OnPropertyChanged("SIP_Settings");
      }
    }
    /// <summary>
    /// False is the default and is not written. Data saved without tag 28 reads back with channels
    /// disabled.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"Enable_Channels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(false)]
    public bool Enable_Channels
    {
      get { return _Enable_Channels; }
      set
      {
        _Enable_Channels = value;
        OnPropertyChanged("Enable_Channels");
      }
    }
    /// <summary>
    /// Holds tags outside 1 to 28 that were found in incoming data, so writing the object again
    /// keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

  }

  /// <summary>
  /// Holds one status string for each of six path properties of RIOSServerConfig (work, alert
  /// signals, presets, audio, video and backup), plus the site it refers to. CommDB_Path has no
  /// status field here. Every member is optional, so a record with only empty statuses writes
  /// little beyond a non-zero SiteID.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RIOSServerConfigValidation")]
  public class RIOSServerConfigValidation : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
	  #region Members
	  /// <summary>
	  /// Starts at 0, matching the DefaultValue below, so a zero SiteID is not written.
	  /// </summary>
	  private uint _SiteID;
		/// <summary>
		/// Each status starts as "" to match its DefaultValue. An unset status and an empty one are
		/// indistinguishable after a round trip.
		/// </summary>
		private string _WorkDir_Path_Status = "";
		private string _AlertSignals_Path_Status = "";
		private string _Presets_Path_Status = "";
		private string _AudioFiles_Path_Status = "";
		private string _VideoFiles_Path_Status = "";
		private string _Backup_Path_Status = "";
		#endregion
	  #region Methods

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Data Member Accessors

		/// <summary>
		/// Optional here, although SiteID is required in RIOSServerConfig. A SiteID of 0 is omitted
		/// and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"SiteID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [DefaultValue((uint)0)]
    public uint SiteID
		{
			get { return _SiteID; }
			set
			{
				_SiteID = value;
				OnPropertyChanged("SiteID");
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"WorkDir_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string WorkDir_Path_Status
    {
      get { return _WorkDir_Path_Status; }
      set {
        _WorkDir_Path_Status = value;
        OnPropertyChanged("WorkDir_Path_Status");
      }
    }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"AlertSignals_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string AlertSignals_Path_Status
    {
      get { return _AlertSignals_Path_Status; }
      set {
        _AlertSignals_Path_Status = value;
        OnPropertyChanged("AlertSignals_Path_Status");
      }
    }

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Presets_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string Presets_Path_Status
    {
      get { return _Presets_Path_Status; }
      set {
        _Presets_Path_Status = value;
        OnPropertyChanged("Presets_Path_Status");
      }
    }

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"AudioFiles_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string AudioFiles_Path_Status
    {
      get { return _AudioFiles_Path_Status; }
      set {
        _AudioFiles_Path_Status = value;
        OnPropertyChanged("AudioFiles_Path_Status");
      }
    }

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"VideoFiles_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string VideoFiles_Path_Status
    {
      get { return _VideoFiles_Path_Status; }
      set {
        _VideoFiles_Path_Status = value;
        OnPropertyChanged("VideoFiles_Path_Status");
      }
    }

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Backup_Path_Status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string Backup_Path_Status
    {
      get { return _Backup_Path_Status; }
      set {
        _Backup_Path_Status = value;
        OnPropertyChanged("Backup_Path_Status");
      }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  #endregion

  }

  /// <summary>
  /// Describes one site entry: its address, name, flags, VPN settings, a display colour value and
  /// CA certificate bytes. siteID, siteIP and siteName are required, and the rest are optional with
  /// defaults. The tags skip 12 and 18.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RIOSLiteSite")]
  public class RIOSLiteSite : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
	  #region Members
	  /// <summary>
	  /// The fields for required members have no initializer. The optional string fields start as
	  /// "" to match their DefaultValue attributes.
	  /// </summary>
	  private uint _siteID;
    private string _siteIP;
    private uint _sitePort;
    private string _siteName;
    private string _clientName = "";
    private string _riosPin = "";
    private bool _isActive;
    private bool _isLogonSite;
    private bool _isVPN;
    private string _VPNServerIP = "";
    private string _VPNCACert = "";
    private string _VPNGroupName = "";
    private string _VPNType = "";
    private uint _Color;
    private string _IPOverride = "";
    private string _RPIStatus = "";
    private byte[] _CACertData;
    private string _VPNSubnet = "";
    #endregion

    #region Methods

    public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Data Member Accessors

		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"siteID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint siteID
    {
      get { return _siteID; }
      set {
        _siteID = value;
        OnPropertyChanged("siteID");
      }
    }

		[global::ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"siteIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string siteIP
    {
      get { return _siteIP; }
      set {
        _siteIP = value;
        OnPropertyChanged("siteIP");
      }
    }

		/// <summary>
		/// Optional fixed-width uint. A port of 0 is not written, and absent data reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"sitePort", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [DefaultValue((uint)0)]
		public uint sitePort
    {
      get { return _sitePort; }
      set {
        _sitePort = value;
        OnPropertyChanged("sitePort");
      }
    }

		[global::ProtoBuf.ProtoMember(4, IsRequired=true, Name=@"siteName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string siteName
    {
      get { return _siteName; }
      set {
        _siteName = value;
        OnPropertyChanged("siteName");
      }
    }

		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"clientName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string clientName
    {
      get { return _clientName; }
      set {
        _clientName = value;
        OnPropertyChanged("clientName");
      }
    }

		[global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"riosPin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string riosPin
    {
      get { return _riosPin; }
      set {
        _riosPin = value;
        OnPropertyChanged("riosPin");
      }
    }

		/// <summary>
		/// The three flags default to false and are written only when true.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"isActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(false)]
		public bool isActive
    {
      get { return _isActive; }
      set {
        _isActive = value;
        OnPropertyChanged("isActive");
      }
    }

		[global::ProtoBuf.ProtoMember(8, IsRequired=false, Name=@"isLogonSite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(false)]
		public bool isLogonSite
    {
      get { return _isLogonSite; }
      set {
        _isLogonSite = value;
        OnPropertyChanged("isLogonSite");
      }
    }

		[global::ProtoBuf.ProtoMember(9, IsRequired=false, Name=@"isVPN", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(false)]
		public bool isVPN
    {
      get { return _isVPN; }
      set {
        _isVPN = value;
        OnPropertyChanged("isVPN");
      }
    }

		[global::ProtoBuf.ProtoMember(10, IsRequired=false, Name=@"VPNServerIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string VPNServerIP
    {
      get { return _VPNServerIP; }
      set {
        _VPNServerIP = value;
        OnPropertyChanged("VPNServerIP");
      }
    }

		[global::ProtoBuf.ProtoMember(11, IsRequired=false, Name=@"VPNCACert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string VPNCACert
    {
      get { return _VPNCACert; }
      set {
        _VPNCACert = value;
        OnPropertyChanged("VPNCACert");
      }
    }

		/// <summary>
		/// Tag 12 is not used by any property, so numbering jumps from 11 to 13. Incoming data
		/// carrying tag 12 or 18 lands in the extension object instead of a property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired=false, Name=@"VPNGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string VPNGroupName
    {
      get { return _VPNGroupName; }
      set {
        _VPNGroupName = value;
        OnPropertyChanged("VPNGroupName");
      }
    }

		[global::ProtoBuf.ProtoMember(14, IsRequired=false, Name=@"VPNType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string VPNType
    {
      get { return _VPNType; }
      set {
        _VPNType = value;
        OnPropertyChanged("VPNType");
      }
    }

		/// <summary>
		/// Stored and written as a four-byte fixed uint. Any meaning of the bits is left to the
		/// code that reads it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired=false, Name=@"Color", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [DefaultValue((uint)0)]
		public uint Color
    {
      get { return _Color; }
      set {
        _Color = value;
        OnPropertyChanged("Color");
      }
    }

		[global::ProtoBuf.ProtoMember(16, IsRequired=false, Name=@"IPOverride", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string IPOverride
    {
      get { return _IPOverride; }
      set {
        _IPOverride = value;
        OnPropertyChanged("IPOverride");
      }
    }

		/// <summary>
		/// The same property name also appears on RIOSSiteList. Each class keeps its own value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired=false, Name=@"RPIStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string RPIStatus
    {
      get { return _RPIStatus; }
      set {
        _RPIStatus = value;
        OnPropertyChanged("RPIStatus");
      }
    }

		/// <summary>
		/// Tag 19, as 18 is skipped. A null array is omitted from the output.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired=false, Name=@"CACertData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
		public byte[] CACertData
		{
			get { return _CACertData; }
			set 
      {
        _CACertData = value;
        OnPropertyChanged("CACertData");
      }
		}

    /// <summary>
    /// Optional and newest by tag number. Data without tag 20 leaves the subnet as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"VPNSubnet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
    public string VPNSubnet
    {
      get { return _VPNSubnet; }
      set
      {
        _VPNSubnet = value;
        OnPropertyChanged("VPNSubnet");
      }
    }

    /// <summary>
    /// Keeps unrecognised tags, including 12 and 18 if present, across a read and rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  #endregion

  }

  /// <summary>
  /// A versioned list of sites with a profile name, the logon site's ID, a stored site count and a
  /// checksum string, all required, plus the entries themselves. The class does not compute the
  /// count or the checksum. Whoever builds the list must set NumSites and SLChecksum to match the
  /// entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RIOSSiteList")]
  public class RIOSSiteList : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
	  #region Members
	  private uint _siteListVersion;
    private string _profileName;
    private uint _logonSiteID;
    /// <summary>
    /// Readonly list instance that the deserializer fills in place. Reading into a non-empty object
    /// appends to the entries already there.
    /// </summary>
    private readonly List<RIOSLiteSite> _siteList = new List<RIOSLiteSite>();
    /// <summary>
    /// Stored separately from siteList. Adding a site does not change it, so three entries with
    /// NumSites left at 0 serialize as 0.
    /// </summary>
    private uint _NumSites;
    private string _SLChecksum;
    private string _RPIStatus = "";
    #endregion

    #region Methods

    public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Data Member Accessors

		/// <summary>
		/// Fixed-width version number, always written even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"siteListVersion", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint siteListVersion
    {
      get { return _siteListVersion; }
      set {
        _siteListVersion = value;
        OnPropertyChanged("siteListVersion");
      }
    }

		[global::ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"profileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string profileName
    {
      get { return _profileName; }
      set {
        _profileName = value;
        OnPropertyChanged("profileName");
      }
    }

		/// <summary>
		/// Holds a site ID, not a list index. Nothing here checks that an entry with this siteID
		/// exists in siteList.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"logonSiteID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint logonSiteID
    {
      get { return _logonSiteID; }
      set {
        _logonSiteID = value;
        OnPropertyChanged("logonSiteID");
      }
    }

		/// <summary>
		/// Required, so a count of 0 is still written. It is never updated automatically from
		/// siteList.Count.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired=true, Name=@"NumSites", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint NumSites
    {
      get { return _NumSites; }
      set {
        _NumSites = value;
        OnPropertyChanged("NumSites");
      }
    }

		/// <summary>
		/// No setter and no IsRequired. An empty list writes nothing under tag 5, and list edits
		/// raise no PropertyChanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"siteList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RIOSLiteSite> siteList
		{
			get { return _siteList; }
		}

		/// <summary>
		/// Required, so the value set by the caller is always written. Nothing here derives it from
		/// the entries.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired=true, Name=@"SLChecksum", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string SLChecksum
    {
      get { return _SLChecksum; }
      set {
        _SLChecksum = value;
        OnPropertyChanged("SLChecksum");
      }
    }

		/// <summary>
		/// Optional, and an empty status is omitted on write.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"RPIStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
		public string RPIStatus
    {
      get { return _RPIStatus; }
      set {
        _RPIStatus = value;
        OnPropertyChanged("RPIStatus");
      }
    }

    /// <summary>
    /// Preserves tags other than 1 to 7 found in incoming site-list data.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  #endregion

  }

}
