/*
 * Protobuf-net message for a line drawn on the map. Id bytes, sender id, name and description are
 * required (tags 1 to 4); color, width and arrows are optional. The ordered points sit in path
 * (tag 7), each a full Location. MapObject carries it in map_path. Scalar setters raise
 * PropertyChanged, but the path list raises nothing when points are added or removed.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"MapPath")]
  public class MapPath : IExtensible, INotifyPropertyChanged
  {
    private byte[] _obj_id;
    private uint _sender_id;
    private string _name;
    private string _description;
    private uint _color;
    private uint _width;
    private MapLineArrows _arrows;
    public MapPath() { }

    [ProtoMember(1, IsRequired = true, Name = @"obj_id", DataFormat = DataFormat.Default)]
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

    [ProtoMember(2, IsRequired = true, Name = @"sender_id", DataFormat = DataFormat.FixedSize)]
    public uint sender_id
    {
      get
      {
        return _sender_id;
      }
      set
      {
        _sender_id = value;
        OnPropertyChanged("sender_id");
      }
    }

    [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
    public string name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
        OnPropertyChanged("name");
      }
    }

    [ProtoMember(4, IsRequired = true, Name = @"description", DataFormat = DataFormat.Default)]
    public string description
    {
      get
      {
        return _description;
      }
      set
      {
        _description = value;
        OnPropertyChanged("description");
      }
    }

    /// <summary>
    /// color and width are optional fixed32 values with a DefaultValue of 0, and 0 is not written.
    /// A width of 0 and a missing width therefore read back the same.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name = @"color", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint color
    {
      get
      {
        return _color;
      }
      set
      {
        _color = value;
        OnPropertyChanged("color");
      }
    }

    [ProtoMember(6, IsRequired = false, Name = @"width", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint width
    {
      get
      {
        return _width;
      }
      set
      {
        _width = value;
        OnPropertyChanged("width");
      }
    }

    /// <summary>
    /// Readonly and getter-only, so protobuf-net adds decoded points to this same list in wire
    /// order: three tag-7 entries become path[0], path[1] and path[2]. An empty list writes
    /// nothing.
    /// </summary>
    private readonly List<Location> _path = new List<Location>();
    [ProtoMember(7, Name = @"path", DataFormat = DataFormat.Default)]
    public List<Location> path
    {
      get
      {
        return _path;
      }
    }

    /// <summary>
    /// Tag 8 is declared after the list; protobuf matches fields by tag number, not by declaration
    /// order. The member is omitted when it equals ARW_NONE.
    /// </summary>
    [ProtoMember(8, IsRequired = false, Name = @"arrows", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(MapLineArrows.ARW_NONE)]
    public MapLineArrows arrows
    {
      get
      {
        return _arrows;
      }
      set
      {
        _arrows = value;
        OnPropertyChanged("arrows");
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
