/*
 * Protobuf-net message batching several Location fixes under one required sourceAssetID (tag 1,
 * fixed32). The locations list (tag 2) is filled in place during reading and raises no
 * PropertyChanged when it changes; only assigning sourceAssetID does.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"PduMultiLocationUpdate")]
  public class PduMultiLocationUpdate : IExtensible, INotifyPropertyChanged
  {
    private uint _sourceAssetID;
    public PduMultiLocationUpdate()
    {
    }

    [ProtoMember(1, IsRequired = true, Name = @"sourceAssetID", DataFormat = DataFormat.FixedSize)]
    public uint sourceAssetID
    {
      get
      {
        return _sourceAssetID;
      }
      set
      {
        _sourceAssetID = value;
        OnPropertyChanged("sourceAssetID");
      }
    }

    /// <summary>
    /// Each Location also has its own optional sourceAssetID at tag 7. This class does not check
    /// that those values agree with the outer one.
    /// </summary>
    private readonly List<Location> _locations = new List<Location>();
    [ProtoMember(2, Name = @"locations", DataFormat = DataFormat.Default)]
    public List<Location> locations
    {
      get
      {
        return _locations;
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
