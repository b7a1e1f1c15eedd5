/*
 * Declares the protobuf-net contracts for nets. NetMember identifies a participant by type, site
 * and port, with an optional priority and sub id. Net groups members with an id, type, parent,
 * owner, access settings and authorized site numbers. SwMessage pairs a required operation type
 * with one Net and a list of nets. NetFile holds counters, the next net id and a list of nets, and
 * NetMembers is a bare member list. Lists are get-only and filled in place, member setters raise
 * PropertyChanged, and NetMember.CPPID packs site and port into one unserialized value.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace bradavan.rios.sw {

  /// <summary>
  /// Wraps a list of NetMember so it can be written as a message of its own. Net.net_members uses
  /// the same element type under tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetMembers")]
  public class NetMembers : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public NetMembers() {}

    /// <summary>
    /// Repeated field 1. With no setter, decoded entries are appended to this list, and edits made
    /// through it raise no PropertyChanged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetMember> _net_member = new global::System.Collections.Generic.List<NetMember>();
    [global::ProtoBuf.ProtoMember(1, Name=@"net_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetMember> net_member
    {
      get { return _net_member; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetMember")]
  public class NetMember : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public NetMember() {}

    private NetMemberType _net_member_type;
    /// <summary>
    /// net_member_type and siteID are required and so are written even when zero. priority,
    /// portIndex and subID are optional and left off the wire while they equal 0 or the empty
    /// string, so an absent field reads back as that default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"net_member_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMemberType net_member_type
    {
      get { return _net_member_type; }
      set { _net_member_type = value; OnPropertyChanged("net_member_type"); }
    }

    private uint _siteID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"siteID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint siteID
    {
      get { return _siteID; }
      set { _siteID = value; OnPropertyChanged("siteID"); }
    }

    private uint _priority;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint priority
    {
      get { return _priority; }
      set { _priority = value; OnPropertyChanged("priority"); }
    }

    private uint _portIndex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"portIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint portIndex
    {
      get { return _portIndex; }
      set { _portIndex = value; OnPropertyChanged("portIndex"); }
    }

    private string _subID = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string subID
    {
      get { return _subID; }
      set { _subID = value; OnPropertyChanged("subID"); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      /// <summary>
      /// Not a ProtoMember, so only siteID and portIndex are serialized. CPPID is recomputed from
      /// those two on every get.
      /// </summary>
      public uint CPPID
      {
          set
          {
              // >> binds tighter than &, so bits 16 to 31 become siteID and bits 0 to 15 become
              // portIndex: 0x00030005 gives siteID 3 and portIndex 5. Both assignments go through
              // properties, raising PropertyChanged for siteID and then portIndex, but never for
              // CPPID.
              this.siteID = value >> 16 & 0xFFFF;
              this.portIndex = value & 0xFFFF;
          }


          get
          {
              // Reverses the setter: siteID 3 with portIndex 5 gives (3 << 16) | 5 = 0x00030005.
              // This round-trips only while both parts fit in 16 bits. A siteID above 0xFFFF loses
              // its high bits to the shift, and a portIndex above 0xFFFF overlaps the site bits.
              return (uint)(this.siteID << 16) | (this.portIndex);
          }
      }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Net")]
  public class Net : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public Net() {}

    private string _name = "";
    /// <summary>
    /// Optional and initialised to the empty string, so an unnamed net sends no name field and
    /// reads back as an empty string rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; OnPropertyChanged("name"); }
    }                                

    private uint _net_id;
    /// <summary>
    /// The only required member of Net, so it is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"net_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint net_id
    {
      get { return _net_id; }
      set { _net_id = value; OnPropertyChanged("net_id"); }
    }

    private NetType _net_type;
    /// <summary>
    /// The contract's declared default is NT_INVALID, and protobuf-net omits the field whenever
    /// net_type equals that value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"net_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NetType.NT_INVALID)]
    public NetType net_type
    {
      get { return _net_type; }
      set { _net_type = value; OnPropertyChanged("net_type"); }
    }

    private readonly global::System.Collections.Generic.List<NetMember> _net_members = new global::System.Collections.Generic.List<NetMember>();
    [global::ProtoBuf.ProtoMember(4, Name=@"net_members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetMember> net_members
    {
      get { return _net_members; }
    }

    private uint _private_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"private_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint private_id
    {
      get { return _private_id; }
      set { _private_id = value; OnPropertyChanged("private_id"); }
    }

    /// <summary>
    /// Initialised to true to match DefaultValue(true). An enabled net is written without this
    /// field, and input lacking it yields true because the initializer runs when protobuf-net
    /// constructs the object, so only false is ever sent.
    /// </summary>
    private bool _net_enabled = true;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"net_enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool net_enabled
    {
      get { return _net_enabled; }
      set { _net_enabled = value; OnPropertyChanged("net_enabled"); }
    }

    private uint _parent_net_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"parent_net_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint parent_net_id
    {
      get { return _parent_net_id; }
      set { _parent_net_id = value; OnPropertyChanged("parent_net_id"); }
    }

    private uint _net_owner_id;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"net_owner_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint net_owner_id
    {
      get { return _net_owner_id; }
      set { _net_owner_id = value; OnPropertyChanged("net_owner_id"); }
    }

    private bool _is_private;
    /// <summary>
    /// Only true is written, since false is the omitted default. private_id is a separate number,
    /// and nothing in this class ties the two together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"is_private", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool is_private
    {
      get { return _is_private; }
      set { _is_private = value; OnPropertyChanged("is_private"); }
    }

    private uint _access_mode;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"access_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint access_mode
    {
      get { return _access_mode; }
      set { _access_mode = value; OnPropertyChanged("access_mode"); }
    }

    /// <summary>
    /// Repeated uint list encoded as varints without IsPacked, so each site number is written with
    /// its own tag. Like the other lists it has no setter and is filled in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _authorized_sites = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(11, Name=@"authorized_sites", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> authorized_sites
    {
      get { return _authorized_sites; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SwMessage")]
  public class SwMessage : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public SwMessage() {}

    private SwOperationType _op_type;
    /// <summary>
    /// op_type is the only required member. Nothing in this class requires net or nets to be set,
    /// or stops both from being set together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"op_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SwOperationType op_type
    {
      get { return _op_type; }
      set { _op_type = value; OnPropertyChanged("op_type"); }
    }

    private Net _net;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"net", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Net net
    {
      get { return _net; }
      set { _net = value; OnPropertyChanged("net"); }
    }

    private readonly global::System.Collections.Generic.List<Net> _nets = new global::System.Collections.Generic.List<Net>();
    [global::ProtoBuf.ProtoMember(3, Name=@"nets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Net> nets
    {
      get { return _nets; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetFile")]
  public class NetFile : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public NetFile() {}

    private uint _last_updated;
    /// <summary>
    /// All three scalars are required, so they are written even when zero. Nothing in this class
    /// changes write_count or next_netid: they hold whatever was last assigned or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"last_updated", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint last_updated
    {
      get { return _last_updated; }
      set { _last_updated = value; OnPropertyChanged("last_updated"); }
    }

    private uint _write_count;    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"write_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint write_count
    {
      get { return _write_count; }
      set { _write_count = value; OnPropertyChanged("write_count"); }
    }

    private uint _next_netid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"next_netid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint next_netid
    {
      get { return _next_netid; }
      set { _next_netid = value; OnPropertyChanged("next_netid"); }
    }

    private readonly global::System.Collections.Generic.List<Net> _nets = new global::System.Collections.Generic.List<Net>();
    /// <summary>
    /// Same Net contract type that SwMessage carries, so entries can move between the two without
    /// conversion. Appended to in place during deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"nets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Net> nets
    {
      get { return _nets; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

} 

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
