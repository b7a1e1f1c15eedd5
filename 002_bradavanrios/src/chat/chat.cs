/*
 * Declares the protobuf-net contracts for chat. ChatMessage carries an id, a type, payload bytes,
 * a Crid, a timestamp and the sender Cmid, plus optional file, fragment and map-object fields.
 * Chatroom holds a name, an optional Crid and a list of ChatroomMember entries, each wrapping a
 * Cmid. ChatmemberAlias pairs an alias string with a Cmid. Cmid and Crid compare by their single
 * value, so separately deserialized copies match as dictionary or set keys. Every setter raises
 * PropertyChanged after storing, and each class keeps unrecognised wire fields in its extension
 * object.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace bradavan.rios.chat {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatMessage")]
  public class ChatMessage : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public ChatMessage() {}

    private byte[] _message_id;
    /// <summary>
    /// Members 1 to 6 are IsRequired, so protobuf-net writes them even when they hold their default
    /// value. message_id, message_data, crid and senderCmid are null after the parameterless
    /// constructor until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"message_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] message_id
    {
      get { return _message_id; }
      set { _message_id = value; OnPropertyChanged("message_id"); }
    }

    private ChatMessageType _message_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"message_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatMessageType message_type
    {
      get { return _message_type; }
      set { _message_type = value; OnPropertyChanged("message_type"); }
    }

    private byte[] _message_data;
    /// <summary>
    /// Stored and written as raw bytes. Nothing in this class interprets them or checks them
    /// against message_type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"message_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] message_data
    {
      get { return _message_data; }
      set { _message_data = value; OnPropertyChanged("message_data"); }
    }

    private Crid _crid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"crid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Crid crid
    {
      get { return _crid; }
      set { _crid = value; OnPropertyChanged("crid"); }
    }

    private uint _timestamp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; OnPropertyChanged("timestamp"); }
    }

    private Cmid _senderCmid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"senderCmid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cmid senderCmid
    {
      get { return _senderCmid; }
      set { _senderCmid = value; OnPropertyChanged("senderCmid"); }
    }

    private string _file_name = "";
    /// <summary>
    /// Tag 8 is declared before tag 7. Wire identity comes from the ProtoMember number, not from
    /// declaration order, so reordering these members is harmless but changing their numbers is
    /// not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"file_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string file_name
    {
      get { return _file_name; }
      set { _file_name = value; OnPropertyChanged("file_name"); }
    }

    private uint _file_size;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"file_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint file_size
    {
      get { return _file_size; }
      set { _file_size = value; OnPropertyChanged("file_size"); }
    }

    private uint _last_fragment_number;
    /// <summary>
    /// last_fragment_number and fragment_number default to 0 and are then left off the wire.
    /// Nothing in this class checks that fragment_number stays within last_fragment_number or
    /// relates either one to file_size.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"last_fragment_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint last_fragment_number
    {
      get { return _last_fragment_number; }
      set { _last_fragment_number = value; OnPropertyChanged("last_fragment_number"); }
    }

    private uint _fragment_number;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"fragment_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fragment_number
    {
      get { return _fragment_number; }
      set { _fragment_number = value; OnPropertyChanged("fragment_number"); }
    }

    private bradavan.rios.gps.MapObject _map_object;
    /// <summary>
    /// Optional nested message. A null value is not written, and the property stays null when the
    /// input lacks tag 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"map_object", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public bradavan.rios.gps.MapObject map_object
    {
      get { return _map_object; }
      set { _map_object = value; OnPropertyChanged("map_object"); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// With no subscribers this returns without allocating event args. Otherwise the single event
    /// carries the member name passed by the setter.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Both members are required. The alias string travels together with the Cmid it is paired with,
  /// and nothing here checks either for null or empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatmemberAlias")]
  public class ChatmemberAlias : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public ChatmemberAlias() {}

    private string _alias;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alias", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string alias
    {
      get { return _alias; }
      set { _alias = value; OnPropertyChanged("alias"); }
    }

    private Cmid _cmid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cmid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cmid cmid
    {
      get { return _cmid; }
      set { _cmid = value; OnPropertyChanged("cmid"); }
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

  /// <summary>
  /// Identity rests on cmid_str alone: Equals and GetHashCode both derive from it, so two instances
  /// holding the same string are interchangeable as dictionary or HashSet keys.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Cmid")]
  public class Cmid : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
      public override bool Equals(object obj)
      {
          // as yields null for a null or non-Cmid argument, which makes the result false. Strings
          // compare ordinally with ==, so case differences count, and two instances whose cmid_str
          // are both null are equal.
          Cmid cmid = obj as Cmid;
          return cmid != null && cmid.cmid_str == this.cmid_str;
      }

      public Cmid(string cmidStr)
      {
          this.cmid_str = cmidStr;
      }

      /// <summary>
      /// Throws NullReferenceException while cmid_str is null, as it is after the parameterless
      /// constructor. The hash follows a mutable property, so changing cmid_str on an instance
      /// already in a hashed collection leaves it filed under its old hash, where lookups miss it.
      /// </summary>
      public override int GetHashCode()
      {
          return cmid_str.GetHashCode();
      }
    /// <summary>
    /// Required alongside Cmid(string) because protobuf-net creates instances through a
    /// parameterless constructor by default. This one leaves cmid_str null.
    /// </summary>
    public Cmid() {}

    private string _cmid_str;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cmid_str", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cmid_str
    {
      get { return _cmid_str; }
      set { _cmid_str = value; OnPropertyChanged("cmid_str"); }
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

  /// <summary>
  /// Numeric counterpart of Cmid: equality and hashing depend only on crid_num, which is required
  /// on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Crid")]
  public class Crid : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public Crid() {}

    public Crid(uint cridNum)
    {
        this.crid_num = cridNum;
    }

    private uint _crid_num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"crid_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint crid_num
    {
      get { return _crid_num; }
      set { _crid_num = value; OnPropertyChanged("crid_num"); }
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
      public override bool Equals(object obj)
      {
          // A null or non-Crid argument compares unequal. Two Crids with the same crid_num are
          // equal whatever else differs.
          Crid crid = obj as Crid;
          return crid != null && crid.crid_num == this.crid_num;
      }

      public override int GetHashCode()
      {
          // In an unchecked context the cast keeps the bit pattern, so 7 hashes to 7 and
          // 4294967295 hashes to -1. Equal crid_num values therefore always give equal hashes.
          return (int)crid_num;
      }
  }

  /// <summary>
  /// Message holding only a required Cmid. It is the element type of Chatroom.chatroom_members.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatroomMember")]
  public class ChatroomMember : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public ChatroomMember() {}

    private Cmid _cmid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cmid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cmid cmid
    {
      get { return _cmid; }
      set { _cmid = value; OnPropertyChanged("cmid"); }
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Chatroom")]
  public class Chatroom : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public Chatroom() {}

    private string _chatroom_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatroom_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chatroom_name
    {
      get { return _chatroom_name; }
      set { _chatroom_name = value; OnPropertyChanged("chatroom_name"); }
    }

    /// <summary>
    /// Get-only list: protobuf-net appends decoded entries to this instance, and deserializing into
    /// an existing Chatroom adds to the entries already present. Callers change membership through
    /// the list itself, which raises no PropertyChanged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChatroomMember> _chatroom_members = new global::System.Collections.Generic.List<ChatroomMember>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chatroom_members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChatroomMember> chatroom_members
    {
      get { return _chatroom_members; }
    }

    private Crid _crid;
    /// <summary>
    /// Optional here, unlike ChatMessage.crid, which is required. It stays null until assigned and
    /// is left out of the output while null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"crid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Crid crid
    {
      get { return _crid; }
      set { _crid = value; OnPropertyChanged("crid"); }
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
