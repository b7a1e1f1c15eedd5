/*
 * Protobuf-net wrapper holding a numeric obj_type (required, tag 1) and three optional child
 * slots: a MapMarker in map_pin, a MapPath in map_path and a MapCircle in map_circle. The class
 * does not tie obj_type to any slot, and it does not require exactly one slot to be set, so
 * readers must check each for null. MapMessage carries these singly or in a list.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"MapObject")]
  public class MapObject : IExtensible, INotifyPropertyChanged
  {
    private uint _obj_type;
    private MapMarker _map_pin;
    private MapPath _map_path;
    private MapCircle _map_circle;

    public MapObject()
    {
    }

    /// <summary>
    /// A plain uint, not an enum, written as fixed32. The code places no range on its value.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"obj_type", DataFormat = DataFormat.FixedSize)]
    public uint obj_type
    {
      get
      {
        return _obj_type;
      }
      set
      {
        _obj_type = value;
        OnPropertyChanged("obj_type");
      }
    }

    /// <summary>
    /// Each child slot defaults to null and is written only when set. Replacing a child raises
    /// PropertyChanged here, but edits inside the child do not.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = @"map_pin", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MapMarker map_pin
    {
      get
      {
        return _map_pin;
      }
      set
      {
        _map_pin = value;
        OnPropertyChanged("map_pin");
      }
    }

    [ProtoMember(3, IsRequired = false, Name = @"map_path", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MapPath map_path
    {
      get
      {
        return _map_path;
      }
      set
      {
        _map_path = value;
        OnPropertyChanged("map_path");
      }
    }

    [ProtoMember(4, IsRequired = false, Name = @"map_circle", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MapCircle map_circle
    {
      get
      {
        return _map_circle;
      }
      set
      {
        _map_circle = value;
        OnPropertyChanged("map_circle");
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
