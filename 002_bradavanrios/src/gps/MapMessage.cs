/*
 * Protobuf-net envelope message with a required op_type (tag 1). It also has optional slots for an
 * id, a single MapObject, a list of MapObjects, a map_net_id number, a CollabTeam and an asset
 * Location. Null references and a zero map_net_id are skipped when writing, so only the slots a
 * sender fills travel on the wire. Scalar and reference setters raise PropertyChanged; the
 * map_objects list does not.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"MapMessage")]
  public class MapMessage : IExtensible, INotifyPropertyChanged
  {
    private MapOperationType _op_type;
    private byte[] _obj_id;
    private MapObject _map_object;
    private uint _map_net_id;
    private CollabTeam _collab_team;
    private Location _asset_location;
    public MapMessage()
    {
      // Intentionally left blank.
    }

    /// <summary>
    /// An enum written with FixedSize. It is always sent, since it is the only required member of
    /// this message.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.FixedSize)]
    public MapOperationType op_type
    {
      get
      {
        return _op_type;
      }
      set
      {
        _op_type = value;
        OnPropertyChanged("op_type");
      }
    }

    [ProtoMember(2, IsRequired = false, Name = @"obj_id", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] obj_id
    {
      get
      {
        return _obj_id;
      }
      set
      {
        _obj_id = value;
        OnPropertyChanged("obj_id");
      }
    }

    [ProtoMember(3, IsRequired = false, Name = @"map_object", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MapObject map_object
    {
      get
      {
        return _map_object;
      }
      set
      {
        _map_object = value;
        OnPropertyChanged("map_object");
      }
    }

    /// <summary>
    /// A readonly list exposed by a getter only, into which protobuf-net appends decoded items.
    /// Nothing here keeps it consistent with map_object at tag 3: a message may fill both, either
    /// one or neither.
    /// </summary>
    private readonly List<MapObject> _map_objects = new List<MapObject>();
    [ProtoMember(4, Name = @"map_objects", DataFormat = DataFormat.Default)]
    public List<MapObject> map_objects
    {
      get
      {
        return _map_objects;
      }
    }

    /// <summary>
    /// A map_net_id of 0 equals the default and is never written, so it reads back the same as
    /// absent.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name = @"map_net_id", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint map_net_id
    {
      get
      {
        return _map_net_id;
      }
      set
      {
        _map_net_id = value;
        OnPropertyChanged("map_net_id");
      }
    }

    /// <summary>
    /// A null team is omitted when writing. After reading, it stays null unless tag 6 was present.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name = @"collab_team", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CollabTeam collab_team
    {
      get
      {
        return _collab_team;
      }
      set
      {
        _collab_team = value;
        OnPropertyChanged("collab_team");
      }
    }

    [ProtoMember(7, IsRequired = false, Name = @"asset_location", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Location asset_location
    {
      get
      {
        return _asset_location;
      }
      set
      {
        _asset_location = value;
        OnPropertyChanged("asset_location");
      }
    }

    private IExtension extensionObject;
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }
}
