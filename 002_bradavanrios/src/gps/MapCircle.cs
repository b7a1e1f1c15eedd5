/*
 * Protobuf-net message for a circle overlay. An id byte array, the sender's id, name, description,
 * a nested Location and a radius are required (tags 1 to 6), while icon_type and color are
 * optional. MapObject carries it in its map_circle field. As in the other messages, each setter
 * raises PropertyChanged even when the value does not change.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"MapCircle")]
  public class MapCircle : IExtensible, INotifyPropertyChanged
  {
    private byte[] _obj_id;
    private uint _sender_id;
    private string _name;
    private string _description;
    private Location _location;
    private uint _radius;
    private MapOverlayType _icon_type;
    private uint _color;

    public MapCircle() { }

    /// <summary>
    /// The setter keeps the caller's array reference without copying. Later changes to that array
    /// show up here and in the next serialization, and they raise no PropertyChanged.
    /// </summary>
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
    /// Holds a whole nested Location message, written as a length-prefixed sub-message. Changes
    /// made inside that Location raise its own PropertyChanged, not this object's.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"location", DataFormat = DataFormat.Default)]
    public Location location
    {
      get
      {
        return _location;
      }
      set
      {
        _location = value;
        OnPropertyChanged("location");
      }
    }

    [ProtoMember(6, IsRequired = true, Name = @"radius", DataFormat = DataFormat.FixedSize)]
    public uint radius
    {
      get
      {
        return _radius;
      }
      set
      {
        _radius = value;
        OnPropertyChanged("radius");
      }
    }

    /// <summary>
    /// Omitted on the wire when equal to MOT_NONE. The backing field starts at the enum's zero
    /// value, which matches that default only if MOT_NONE is zero.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name = @"icon_type", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(MapOverlayType.MOT_NONE)]
    public MapOverlayType icon_type
    {
      get
      {
        return _icon_type;
      }
      set
      {
        _icon_type = value;
        OnPropertyChanged("icon_type");
      }
    }

    /// <summary>
    /// A color of 0 equals the DefaultValue and is not sent, so a reader cannot tell 0 from absent.
    /// A nonzero value always takes a fixed 4 bytes.
    /// </summary>
    [ProtoMember(8, IsRequired = false, Name = @"color", DataFormat = DataFormat.FixedSize)]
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
