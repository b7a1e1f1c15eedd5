using ProtoBuf;
using bradavan.rios.udb;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;


namespace bradavan.rios.config
{


  /// <summary>
  /// This class handles the System Attributes from the iplicense.ini 
  /// </summary>
  [ProtoBuf.ProtoContractAttribute(Name = "SiteSystemProfile")]
  [Serializable]
  public class SiteSystemProfile : IExtensible, INotifyPropertyChanged
  {


    /// <summary>
    /// This command is the system manager control command
    /// </summary>
    private ManageCommand _SystemCmd = default;
    /// <summary>
    /// Field numbers are the wire contract for stored and exchanged profiles. Keep them unique and
    /// unchanged, and give new members new numbers. Because IsRequired is false and a DefaultValue
    /// is set, protobuf-net leaves this field out when the value equals SM_None. A reader then
    /// keeps whatever the field was initialised to.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "SystemCmd", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(ManageCommand.SM_None)]
    public ManageCommand SystemCmd
    {
      get
      {
        return _SystemCmd;
      }
      set
      {
        _SystemCmd = value;
        // The event is raised on every assignment, even when the value does not change. It fires
        // only after the field holds the new value, so handlers read the new one. The string must
        // match the property name or bound views stop refreshing.
        OnPropertyChanged("SystemCmd");
      }
    }


    /// <summary>
    /// This string represents the MAC Address of the Linux or Windows Machine
    /// </summary>
    private string _System_Id = "";
    /// <summary>
    /// An empty string equals the DefaultValue and is not written. A null value is also left out,
    /// and after reading either one the property holds the empty initializer.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "System_Id", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string System_Id
    {
      get
      {
        return _System_Id;
      }
      set
      {
        _System_Id = value;
        OnPropertyChanged("System_Id");
      }
    }


    /// <summary>
    /// This string is a RIOS depended value, based on what the system can encrypt on the license server
    /// </summary>
    private string _System_Lic = "";
    [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "System_Lic", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string System_Lic
    {
      get
      {
        return _System_Lic;
      }
      set
      {
        _System_Lic = value;
        OnPropertyChanged("System_Lic");
      }
    }


    /// <summary>
    /// This string is an additional value for multi-keyfile feature codes
    /// </summary>
    private string _System_Lic2 = "";
    [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "System_Lic2", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string System_Lic2
    {
      get
      {
        return _System_Lic2;
      }
      set
      {
        _System_Lic2 = value;
        OnPropertyChanged("System_Lic2");
      }
    }


    /// <summary>
    /// Represents in the iplicense.ini this boolean value for Lic_Valid
    /// </summary>
    private bool _Lic_Valid = default;
    /// <summary>
    /// False is the DefaultValue, so only true reaches the wire. A message without this field reads
    /// back as false.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "Lic_Valid", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Lic_Valid
    {
      get
      {
        return _Lic_Valid;
      }
      set
      {
        _Lic_Valid = value;
        OnPropertyChanged("Lic_Valid");
      }
    }


    /// <summary>
    /// System features from the iplicense.ini
    /// </summary>
    private FeatureSet _Features = default;
    /// <summary>
    /// Null is not written. Code reading a deserialized profile must allow for a null feature set.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "Features", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public FeatureSet Features
    {
      get
      {
        return _Features;
      }
      set
      {
        _Features = value;
        OnPropertyChanged("Features");
      }
    }

    /// <summary>
    /// Site Common Databse List
    /// </summary>
    private readonly List<RIOSLitePort> _CommDB = new List<RIOSLitePort>();
    /// <summary>
    /// The list has no setter, so protobuf-net fills the existing instance by adding items. Reading
    /// into a profile that already holds entries appends to them rather than replacing them. An
    /// empty list writes nothing, and adding or removing entries raises no PropertyChanged event.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(7, Name = "CommDB", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<RIOSLitePort> CommDB
    {
      get { return _CommDB; }
    }

    /// <summary>
    /// This flag represents the Lib Level Copy of the RIOSSystem DLL file for Windows and Linux
    /// </summary>
    private uint _Build_Type;
    /// <summary>
    /// TwosComplement stores the unsigned value as a plain varint. A zero value equals the default,
    /// so it is omitted and reads back as zero.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "Build_Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint Build_Type
    {
      get
      {
        return _Build_Type;
      }
      set
      {
        _Build_Type = value;
        OnPropertyChanged("Build_Type");
      }
    }


    /// <summary>
    /// This is SR Number of Ports Licensed on the System
    /// </summary>
    private uint _NumSRPorts;
    [ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = "NumSRPorts", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint NumSRPorts
    {
      get
      {
        return _NumSRPorts;
      }
      set
      {
        _NumSRPorts = value;
        OnPropertyChanged("NumSRPorts");
      }
    }


    /// <summary>
    /// This is the AI Number of Ports Licensed on the System
    /// </summary>
    private uint _NumAIPorts;
    [ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = "NumAIPorts", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint NumAIPorts
    {
      get
      {
        return _NumAIPorts;
      }
      set
      {
        _NumAIPorts = value;
        OnPropertyChanged("NumAIPorts");
      }
    }


    /// <summary>
    /// This is the Total Number of Ports Licensed on the System
    /// </summary>
    private uint _TotalPorts;
    /// <summary>
    /// Nothing here ties TotalPorts to NumSRPorts or NumAIPorts. Each count is set and sent on its
    /// own, and no sum is computed.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = "TotalPorts", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint TotalPorts
    {
      get
      {
        return _TotalPorts;
      }
      set
      {
        _TotalPorts = value;
        OnPropertyChanged("TotalPorts");
      }
    }


    /// <summary>
    /// This value is the site ID that was created on RCS
    /// </summary>
    private uint _SiteID = default;
    /// <summary>
    /// Zero is omitted like the other counters. On the wire a site ID of zero cannot be told apart
    /// from an absent one.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = "SiteID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint SiteID
    {
      get
      {
        return _SiteID;
      }
      set
      {
        _SiteID = value;
        OnPropertyChanged("SiteID");
      }
    }

    #region Implement INotifyPropertyChanged interface

    /// <summary>
    /// Deserialization assigns through the property setters. Merging data into an instance that
    /// already has handlers attached therefore raises one event per field read.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    /// <summary>
    /// Protected and virtual so a subclass can intercept notifications. It does nothing when no
    /// handler is attached.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    /// <summary>
    /// Holds fields whose numbers this class does not know. Data written with a wider contract
    /// therefore survives a read followed by a re-write. It takes no part in change notification.
    /// </summary>
    IExtension extensionObject;

    /// <summary>
    /// With createIfMissing false this returns null until an unknown field has been read.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This class handles the SiteWork Backup tables, it is a complte snapshot of how the server is configured to import and export on new systems
  /// </summary>
  [ProtoBuf.ProtoContractAttribute(Name = "SiteWorkBackup")]
  [Serializable]
  public class SiteWorkBackup : IExtensible, INotifyPropertyChanged
  {


    /// <summary>
    /// This is the Name of the Workspace
    /// </summary>
    private string _workspace_Name = default;
    /// <summary>
    /// Every member up to field 13 is marked IsRequired, so protobuf-net writes it even when it
    /// holds zero or false. A backup therefore records each include flag explicitly. Keep the
    /// numbers stable so existing backup files still restore.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "workspace_Name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string workspace_Name
    {
      get
      {
        return _workspace_Name;
      }
      set
      {
        _workspace_Name = value;
        OnPropertyChanged("workspace_Name");
      }
    }


    /// <summary>
    /// This is the server settings configuration for the Name of the Server
    /// </summary>
    private RIOSServerConfig _Server_Settings = default;
    [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = "Server_Settings", DataFormat = ProtoBuf.DataFormat.Default)]
    public RIOSServerConfig Server_Settings
    {
      get
      {
        return _Server_Settings;
      }
      set
      {
        _Server_Settings = value;
        OnPropertyChanged("Server_Settings");
      }
    }


    /// <summary>
    /// This flag helps manage the backup files created on the system
    /// </summary>
    private uint _backup_date;
    [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = "backup_date", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint backup_date
    {
      get
      {
        return _backup_date;
      }
      set
      {
        _backup_date = value;
        OnPropertyChanged("backup_date");
      }
    }


    /// <summary>
    /// This is where the backup files are stored in the Config folder
    /// </summary>
    private string _backup_location = default;
    [ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = "backup_location", DataFormat = ProtoBuf.DataFormat.Default)]
    public string backup_location
    {
      get
      {
        return _backup_location;
      }
      set
      {
        _backup_location = value;
        OnPropertyChanged("backup_location");
      }
    }


    /// <summary>
    /// This flag si used to capture the Status of the backup files for export
    /// </summary>
    private uint _backup_status;
    [ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = "backup_status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint backup_status
    {
      get
      {
        return _backup_status;
      }
      set
      {
        _backup_status = value;
        OnPropertyChanged("backup_status");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include hardware configuration
    /// </summary>
    private bool _Include_Ports;
    /// <summary>
    /// The include flags start as false in a new object, so a backup includes none of these parts
    /// until each option is switched on.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name = "Include_Ports", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Ports
    {
      get
      {
        return _Include_Ports;
      }
      set
      {
        _Include_Ports = value;
        OnPropertyChanged("Include_Ports");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include LMR Talkgroup settings so there are no wasted cycles
    /// </summary>
    private bool _Include_Talkgroups;
    [ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name = "Include_Talkgroups", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Talkgroups
    {
      get
      {
        return _Include_Talkgroups;
      }
      set
      {
        _Include_Talkgroups = value;
        OnPropertyChanged("Include_Talkgroups");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include Command and Control Chat History
    /// </summary>
    private bool _Include_Chat_History;
    [ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name = "Include_Chat_History", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Chat_History
    {
      get
      {
        return _Include_Chat_History;
      }
      set
      {
        _Include_Chat_History = value;
        OnPropertyChanged("Include_Chat_History");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include Audio Files
    /// </summary>
    private bool _Include_Audio_Files;
    [ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, Name = "Include_Audio_Files", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Audio_Files
    {
      get
      {
        return _Include_Audio_Files;
      }
      set
      {
        _Include_Audio_Files = value;
        OnPropertyChanged("Include_Audio_Files");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include Video Stills, and Draw Maps with Files
    /// </summary>
    private bool _Include_Map_Collab_Data;
    [ProtoBuf.ProtoMemberAttribute(10, IsRequired = true, Name = "Include_Map_Collab_Data", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Map_Collab_Data
    {
      get
      {
        return _Include_Map_Collab_Data;
      }
      set
      {
        _Include_Map_Collab_Data = value;
        OnPropertyChanged("Include_Map_Collab_Data");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include File Transfers send over RIOS File Transfer Platform
    /// </summary>
    private bool _Include_File_Transfers;
    [ProtoBuf.ProtoMemberAttribute(11, IsRequired = true, Name = "Include_File_Transfers", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_File_Transfers
    {
      get
      {
        return _Include_File_Transfers;
      }
      set
      {
        _Include_File_Transfers = value;
        OnPropertyChanged("Include_File_Transfers");
      }
    }


    /// <summary>
    /// This Boolean Value represents is the RIOS Points of Contact, or the RIOS Configuration Table
    /// </summary>
    private bool _Include_Configuration;
    [ProtoBuf.ProtoMemberAttribute(12, IsRequired = true, Name = "Include_Configuration", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Configuration
    {
      get
      {
        return _Include_Configuration;
      }
      set
      {
        _Include_Configuration = value;
        OnPropertyChanged("Include_Configuration");
      }
    }


    /// <summary>
    /// This Boolean Value represents is a value selection to include video files
    /// </summary>
    private bool _Include_Video_Files;
    [ProtoBuf.ProtoMemberAttribute(13, IsRequired = true, Name = "Include_Video_Files", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool Include_Video_Files
    {
      get
      {
        return _Include_Video_Files;
      }
      set
      {
        _Include_Video_Files = value;
        OnPropertyChanged("Include_Video_Files");
      }
    }


    /// <summary>
    /// This class represents the System Profile Object that is used to transfer the configuration to another system
    /// </summary>
    private SiteSystemProfile _SystemProfile = default;
    /// <summary>
    /// Unlike the members above, the profile is optional. It is written only when set, so a restore
    /// must handle a null profile. Assigning shares the reference, so later edits made through that
    /// profile object raise notifications on the profile, not here.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = "SystemProfile", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteSystemProfile SystemProfile
    {
      get
      {
        return _SystemProfile;
      }
      set
      {
        _SystemProfile = value;
        OnPropertyChanged("SystemProfile");
      }
    }

    #region Implement INotifyPropertyChanged interface

    /// <summary>
    /// Same notification rule as SiteSystemProfile: every assignment raises the event, and the name
    /// string must match its property.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    /// <summary>
    /// Keeps fields this contract does not know, so a backup written with more fields keeps them
    /// when read and written again.
    /// </summary>
    IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This state represents all state machine managing services of this server
  /// </summary>
  [ProtoBuf.ProtoContractAttribute(Name = "SiteServiceSettings")]
  [Serializable]
  public class SiteServiceSettings : IExtensible, INotifyPropertyChanged
  {


    /// <summary>
    /// This is th available service name
    /// </summary>
    private string _service_name = "";
    /// <summary>
    /// Every member is optional with an empty, zero, false or null default. An unconfigured service
    /// serializes to almost nothing and reads back with empty strings, port zero and both flags
    /// false.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "service_name", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string service_name
    {
      get
      {
        return _service_name;
      }
      set
      {
        _service_name = value;
        OnPropertyChanged("service_name");
      }
    }


    /// <summary>
    /// This is the service protocol that is used to evaluate the website to startup
    /// </summary>
    private string _service_protocol = "";
    [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "service_protocol", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string service_protocol
    {
      get
      {
        return _service_protocol;
      }
      set
      {
        _service_protocol = value;
        OnPropertyChanged("service_protocol");
      }
    }


    /// <summary>
    /// This is the service port reference that is used to connect the website to the proper service
    /// </summary>
    private uint _service_port = default;
    /// <summary>
    /// Zero is omitted from the output and reads back as zero. The uint type allows values above
    /// the 0 to 65535 port range.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "service_port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint service_port
    {
      get
      {
        return _service_port;
      }
      set
      {
        _service_port = value;
        OnPropertyChanged("service_port");
      }
    }


    /// <summary>
    /// This flag represents if the service is enable for use
    /// </summary>
    private bool _is_enabled = default;
    [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "is_enabled", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool is_enabled
    {
      get
      {
        return _is_enabled;
      }
      set
      {
        _is_enabled = value;
        OnPropertyChanged("is_enabled");
      }
    }


    /// <summary>
    /// This flag represents if the service is started and ready to support processing
    /// </summary>
    private bool _is_started = default;
    /// <summary>
    /// is_started and is_enabled are stored independently. Nothing in this class ties one to the
    /// other.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "is_started", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool is_started
    {
      get
      {
        return _is_started;
      }
      set
      {
        _is_started = value;
        OnPropertyChanged("is_started");
      }
    }


    /// <summary>
    /// This represents the text status of the service
    /// </summary>
    private string _service_status = "";
    [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "service_status", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string service_status
    {
      get
      {
        return _service_status;
      }
      set
      {
        _service_status = value;
        OnPropertyChanged("service_status");
      }
    }


    /// <summary>
    /// This represents the peer certificate that is used for TLS HTTPS connections
    /// </summary>
    private byte[] _peer_certificate = default;
    /// <summary>
    /// The getter returns the stored array itself. Changing its bytes alters this object without
    /// raising PropertyChanged, so assign a new array when listeners must be told. A null array is
    /// not written.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = "peer_certificate", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public byte[] peer_certificate
    {
      get
      {
        return _peer_certificate;
      }
      set
      {
        _peer_certificate = value;
        OnPropertyChanged("peer_certificate");
      }
    }


    /// <summary>
    /// This represents the peer key that is used for HTTPS connections
    /// </summary>
    private byte[] _peer_key = default;
    /// <summary>
    /// Same array rules as peer_certificate: null is not written, and the stored array is shared
    /// with callers rather than copied.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "peer_key", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public byte[] peer_key
    {
      get
      {
        return _peer_key;
      }
      set
      {
        _peer_key = value;
        OnPropertyChanged("peer_key");
      }
    }


    /// <summary>
    /// This is the certificate authority used to support TLS HTTPS connections
    /// </summary>
    private byte[] _ca_certificate = default;
    [ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = "ca_certificate", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public byte[] ca_certificate
    {
      get
      {
        return _ca_certificate;
      }
      set
      {
        _ca_certificate = value;
        OnPropertyChanged("ca_certificate");
      }
    }


    /// <summary>
    /// This is the service GUID for the service that is currently referenced.
    /// </summary>
    private byte[] _service_guid = default;
    /// <summary>
    /// Stored as raw bytes rather than a System.Guid, so no length is enforced here.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = "service_guid", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public byte[] service_guid
    {
      get
      {
        return _service_guid;
      }
      set
      {
        _service_guid = value;
        OnPropertyChanged("service_guid");
      }
    }


    string _auth_userid = "";
    /// <summary>
    /// Same optional pattern as the other strings: an empty user ID is not written and reads back
    /// empty. auth_passwd below follows the same rule.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = "auth_userid", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string auth_userid
    {
      get
      {
        return _auth_userid;
      }
      set
      {
        _auth_userid = value;
        OnPropertyChanged("auth_userid");
      }
    }

    string _auth_passwd = "";
    [ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = "auth_passwd", DataFormat = ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
    public string auth_passwd
    {
      get
      {
        return _auth_passwd;
      }
      set
      {
        _auth_passwd = value;
        OnPropertyChanged("auth_passwd");
      }
    }

    #region Implement INotifyPropertyChanged interface

    /// <summary>
    /// Same notification rule as the other records: it is raised on every set, including when the
    /// value is unchanged.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    /// <summary>
    /// Unknown fields read from the wire are kept here and written back on serialization.
    /// </summary>
    IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This class represents all services running on the site
  /// </summary>
  [ProtoBuf.ProtoContractAttribute(Name = "SiteServices")]
  [Serializable]
  public class SiteServices : IExtensible, INotifyPropertyChanged
  {

    /// <summary>
    /// This service is used to represent the RIOS Telnet Service component of the back-end sytem companion interface application over port 443
    /// </summary>
    private SiteServiceSettings _RS_TELNET = default;
    /// <summary>
    /// Each service has its own slot with its own field number, and each slot is null until
    /// assigned. Null slots are not written, so readers must check each one before use. The port
    /// named in each summary is not set by this class; the service_port inside the settings carries
    /// the value.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "RS_TELNET", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_TELNET
    {
      get
      {
        return _RS_TELNET;
      }
      set
      {
        _RS_TELNET = value;
        // Only replacing the whole settings object raises a notification here. Changes to members
        // of the settings raise PropertyChanged on that SiteServiceSettings instance instead.
        OnPropertyChanged("RS_TELNET");
      }
    }


    /// <summary>
    /// This service is used to represent the RIOS BSCIS Service over port 8580
    /// </summary>
    private SiteServiceSettings _RS_BSCIS = default;
    [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "RS_BSCIS", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_BSCIS
    {
      get
      {
        return _RS_BSCIS;
      }
      set
      {
        _RS_BSCIS = value;
        OnPropertyChanged("RS_BSCIS");
      }
    }


    /// <summary>
    /// This service is used to represent the AFCP Service over port 8100
    /// </summary>
    private SiteServiceSettings _RS_AFCP = default;
    [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "RS_AFCP", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_AFCP
    {
      get
      {
        return _RS_AFCP;
      }
      set
      {
        _RS_AFCP = value;
        OnPropertyChanged("RS_AFCP");
      }
    }


    /// <summary>
    /// This service is used to represnt the RProtocol Service over port 5002
    /// </summary>
    private SiteServiceSettings _RS_RPIS = default;
    [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "RS_RPIS", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_RPIS
    {
      get
      {
        return _RS_RPIS;
      }
      set
      {
        _RS_RPIS = value;
        OnPropertyChanged("RS_RPIS");
      }
    }


    /// <summary>
    /// This service is used to represent the web browser using the IIS Services http and https
    /// </summary>
    private SiteServiceSettings _RS_HTTP = default;
    [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "RS_HTTP", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_HTTP
    {
      get
      {
        return _RS_HTTP;
      }
      set
      {
        _RS_HTTP = value;
        OnPropertyChanged("RS_HTTP");
      }
    }


    /// <summary>
    /// This service is used to represent the Websocket Service over port 443
    /// </summary>
    private SiteServiceSettings _RS_WEBSOCK = default;
    [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "RS_WEBSOCK", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_WEBSOCK
    {
      get
      {
        return _RS_WEBSOCK;
      }
      set
      {
        _RS_WEBSOCK = value;
        OnPropertyChanged("RS_WEBSOCK");
      }
    }


    /// <summary>
    /// This service is used to represent the RReplication service used to share system configuration with another system
    /// </summary>
    private SiteServiceSettings _RS_REPLICATION = default;
    [ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = "RS_REPLICATION", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_REPLICATION
    {
      get
      {
        return _RS_REPLICATION;
      }
      set
      {
        _RS_REPLICATION = value;
        OnPropertyChanged("RS_REPLICATION");
      }
    }


    /// <summary>
    /// This service is used to represent the RSIP library for RIOS, this service reference should be starting for support
    /// </summary>
    private SiteServiceSettings _RS_SIP = default;
    [ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "RS_SIP", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public SiteServiceSettings RS_SIP
    {
      get
      {
        return _RS_SIP;
      }
      set
      {
        _RS_SIP = value;
        OnPropertyChanged("RS_SIP");
      }
    }

    #region Implement INotifyPropertyChanged interface

    /// <summary>
    /// Raised only for slot replacement; see the note on RS_TELNET.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    /// <summary>
    /// Keeps unknown service slots read from the wire, so they are written back unchanged on
    /// re-serialization.
    /// </summary>
    IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This class represents the BSCI Conenction Type in the system used for voice network cast messaging and all UDP Packet creation.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute(Name = "BSCIConnection")]
  [Serializable]
  public class BSCIConnection : IExtensible, INotifyPropertyChanged
  {


    /// <summary>
    /// Represents the Controller ID for this connection
    /// </summary>
    private uint _CID;
    /// <summary>
    /// All members are optional with zero, empty or false defaults, so a freshly created connection
    /// record serializes to very little. Field numbers must stay unchanged for peers that read
    /// these records.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "CID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint CID
    {
      get
      {
        return _CID;
      }
      set
      {
        _CID = value;
        OnPropertyChanged("CID");
      }
    }


    /// <summary>
    /// Represents the size of receive buffer
    /// </summary>
    private uint _BufferAllocated;
    [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "BufferAllocated", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint BufferAllocated
    {
      get
      {
        return _BufferAllocated;
      }
      set
      {
        _BufferAllocated = value;
        OnPropertyChanged("BufferAllocated");
      }
    }


    /// <summary>
    /// Represents the remote IP Address of the client
    /// </summary>
    private string _IP = "";
    /// <summary>
    /// An empty string is not written. Nothing in this class parses or checks the address text.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "IP", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string IP
    {
      get
      {
        return _IP;
      }
      set
      {
        _IP = value;
        OnPropertyChanged("IP");
      }
    }


    /// <summary>
    /// Represents the remote port of the client
    /// </summary>
    private uint _ClientPort;
    [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "ClientPort", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint ClientPort
    {
      get
      {
        return _ClientPort;
      }
      set
      {
        _ClientPort = value;
        OnPropertyChanged("ClientPort");
      }
    }


    /// <summary>
    /// Represents the application type, defined in BSCI.h
    /// </summary>
    private uint _ApplicationType;
    [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "ApplicationType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint ApplicationType
    {
      get
      {
        return _ApplicationType;
      }
      set
      {
        _ApplicationType = value;
        OnPropertyChanged("ApplicationType");
      }
    }


    /// <summary>
    /// Represents the Name of this QTMGR client
    /// </summary>
    private string _ClientName = "";
    [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "ClientName", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string ClientName
    {
      get
      {
        return _ClientName;
      }
      set
      {
        _ClientName = value;
        OnPropertyChanged("ClientName");
      }
    }


    /// <summary>
    /// This represents the flag bitmask for the client connection
    /// </summary>
    private uint _Flags;
    /// <summary>
    /// The bitmask is replaced as a whole. Changing one bit means reading Flags, combining and
    /// assigning back, and that raises a single notification for the whole word.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = "Flags", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint Flags
    {
      get
      {
        return _Flags;
      }
      set
      {
        _Flags = value;
        OnPropertyChanged("Flags");
      }
    }


    /// <summary>
    /// This is the agreed audio compression typed GSM/Codec2/PCM depending on how communications is setup
    /// </summary>
    private uint _AudioCompression;
    [ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "AudioCompression", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint AudioCompression
    {
      get
      {
        return _AudioCompression;
      }
      set
      {
        _AudioCompression = value;
        OnPropertyChanged("AudioCompression");
      }
    }


    /// <summary>
    /// Represents the close flag
    /// </summary>
    private bool _Closed;
    /// <summary>
    /// Only true is written. A record read without this field reports the connection as not closed.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = "Closed", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Closed
    {
      get
      {
        return _Closed;
      }
      set
      {
        _Closed = value;
        OnPropertyChanged("Closed");
      }
    }


    /// <summary>
    /// Represents the username of the UDB User asssociated with this connection
    /// </summary>
    private string _UserName = "";
    [ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = "UserName", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string UserName
    {
      get
      {
        return _UserName;
      }
      set
      {
        _UserName = value;
        OnPropertyChanged("UserName");
      }
    }


    /// <summary>
    /// Represents the DRF RECID value of the UDB User associated with this connection
    /// </summary>
    private uint _UserRecordID;
    [ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = "UserRecordID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint UserRecordID
    {
      get
      {
        return _UserRecordID;
      }
      set
      {
        _UserRecordID = value;
        OnPropertyChanged("UserRecordID");
      }
    }


    /// <summary>
    /// Represents the DRF RECID value of the UDB User's primary group associated with this connection
    /// </summary>
    private uint _UserGroupID;
    [ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = "UserGroupID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint UserGroupID
    {
      get
      {
        return _UserGroupID;
      }
      set
      {
        _UserGroupID = value;
        OnPropertyChanged("UserGroupID");
      }
    }


    /// <summary>
    /// Represents the RBSCIAPI Client generated GUID
    /// </summary>
    private byte[] _GUID;
    /// <summary>
    /// Same sharing as the certificate arrays: the stored array is handed out directly, and edits
    /// to its contents raise no notification.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = "GUID", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute(null)]
    public byte[] GUID
    {
      get
      {
        return this._GUID;
      }
      set
      {
        this._GUID = value;
        OnPropertyChanged("GUID");
      }
    }


    /// <summary>
    /// Represents the BSCI Connection Direction Flag, False if the server initiated, True if the client initiated
    /// </summary>
    private uint _SessionFlags;
    [ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = "SessionFlags", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint SessionFlags
    {
      get
      {
        return _SessionFlags;
      }
      set
      {
        _SessionFlags = value;
        OnPropertyChanged("SessionFlags");
      }
    }


    /// <summary>
    /// Represents the value of the buffered Send Queue
    /// </summary>
    private uint _SendQueueSize;
    [ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = "SendQueueSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(0L)]
    public uint SendQueueSize
    {
      get
      {
        return _SendQueueSize;
      }
      set
      {
        _SendQueueSize = value;
        OnPropertyChanged("SendQueueSize");
      }
    }


    /// <summary>
    /// Represents the Connection Eevnt CodeBase for UDP, BSCIS, AFCP event codes
    /// </summary>
    private ConnectionEventCode _EventCode = default;
    /// <summary>
    /// A value equal to ClientEvtConnected is left out of the output, because protobuf-net compares
    /// against the DefaultValue attribute. Reading a message without this field leaves the property
    /// at the value the field was initialised to.
    /// </summary>
    [ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = "EventCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(ConnectionEventCode.ClientEvtConnected)]
    public ConnectionEventCode EventCode
    {
      get
      {
        return _EventCode;
      }
      set
      {
        _EventCode = value;
        OnPropertyChanged("EventCode");
      }
    }
    #region Implement INotifyPropertyChanged interface

    /// <summary>
    /// Raised on every assignment, even one with an unchanged value.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    /// <summary>
    /// Keeps unknown fields read from the wire, so they are written back with the record.
    /// </summary>
    IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
