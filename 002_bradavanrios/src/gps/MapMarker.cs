/*
 * Protobuf-net message for a single pinned point. Required id bytes, sender id, name, description
 * and a nested Location take tags 1 to 5, followed by optional icon_type and color. It has the
 * same fields as MapCircle minus radius, which moves icon_type to tag 6 and color to tag 7, so the
 * two types use different tag numbers for the same field names. MapObject carries it in map_pin.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"MapMarker")]
  public class MapMarker : IExtensible, INotifyPropertyChanged
  {
    private byte[] _obj_id;
    private uint _sender_id;
    private string _name;
    private string _description;
    private Location _location;
    private MapOverlayType _icon_type;
    private uint _color;

    public MapMarker() { }

    /// <summary>
    /// The array is stored as given, not copied, so changes to the caller's array change this
    /// marker without raising PropertyChanged.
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

    /// <summary>
    /// Always written as 4 bytes, and a sender id of 0 is still written because the member is
    /// required.
    /// </summary>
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

    [ProtoMember(6, IsRequired = false, Name = @"icon_type", DataFormat = DataFormat.FixedSize)]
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
    /// This is tag 7 here, tag 8 in MapCircle and tag 5 in MapPath. A value of 0 is left off the
    /// wire.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name = @"color", DataFormat = DataFormat.FixedSize)]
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

    /// <summary>
    /// Lets protobuf-net keep fields it cannot map to a member, so they survive a read followed by
    /// a write. The store is created lazily.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }
}
