/*
 * Protobuf-net message for one position fix, used inside MapMarker, MapCircle, MapPath, MapMessage
 * and PduMultiLocationUpdate. Tags 1 to 3 (timestamp, latitude, longitude) are required and always
 * written. Tags 4 to 9 are optional and are skipped on the wire whenever they equal their
 * DefaultValue. Every setter raises PropertyChanged on each assignment, so a UI bound to a
 * Location refreshes field by field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Windows;

namespace bradavan.rios.gps
{
  [global::System.Serializable]
  [ProtoContract(Name = @"Location")]
  public class Location : IExtensible, INotifyPropertyChanged
  {
    private uint _timestamp;
    private double _latitude;
    private double _longitude;
    private double _speed;
    private double _heading;
    private uint _numSatellites;
    private uint _sourceAssetID;
    /// <summary>
    /// Starts as "" to match the DefaultValue("") on sourceName, so a reader gets "" rather than
    /// null when tag 8 is absent from a message.
    /// </summary>
    private string _sourceName = "";

    public Location()
    {
    }

    /// <summary>
    /// Written as fixed32, so it always takes 4 bytes; a varint would need 5 bytes for any value of
    /// 2^28 or more.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"timestamp", DataFormat = DataFormat.FixedSize)]
    public uint timestamp
    {
      get
      {
        return _timestamp;
      }
      set
      {
        _timestamp = value;
        OnPropertyChanged("timestamp");
      }
    }

    [ProtoMember(2, IsRequired = true, Name = @"latitude", DataFormat = DataFormat.FixedSize)]
    public double latitude
    {
      get
      {
        return _latitude;
      }
      set
      {
        _latitude = value;
        OnPropertyChanged("latitude");
      }
    }

    [ProtoMember(3, IsRequired = true, Name = @"longitude", DataFormat = DataFormat.FixedSize)]
    public double longitude
    {
      get
      {
        return _longitude;
      }
      set
      {
        _longitude = value;
        OnPropertyChanged("longitude");
      }
    }

    /// <summary>
    /// Optional from here on. A speed of exactly 0.0 equals the DefaultValue and is not written, so
    /// a reader sees 0.0 whether the sender sent 0 or nothing.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = @"speed", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double speed
    {
      get
      {
        return _speed;
      }
      set
      {
        _speed = value;
        OnPropertyChanged("speed");
      }
    }

    [ProtoMember(5, IsRequired = false, Name = @"heading", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double heading
    {
      get
      {
        return _heading;
      }
      set
      {
        _heading = value;
        OnPropertyChanged("heading");
      }
    }

    [ProtoMember(6, IsRequired = false, Name = @"numSatellites", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint numSatellites
    {
      get
      {
        return _numSatellites;
      }
      set
      {
        _numSatellites = value;
        OnPropertyChanged("numSatellites");
      }
    }

    [ProtoMember(7, IsRequired = false, Name = @"sourceAssetID", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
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

    [ProtoMember(8, IsRequired = false, Name = @"sourceName", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sourceName
    {
      get
      {
        return _sourceName;
      }
      set
      {
        _sourceName = value;
        OnPropertyChanged("sourceName");
      }
    }
    /// <summary>
    /// Declared apart from the other backing fields but behaves the same way. Tag 9 is the highest
    /// in this message, and every tag number must stay fixed for already encoded data to decode.
    /// </summary>
    private double _altitude;

    [ProtoMember(9, IsRequired = false, Name = @"altitude", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double altitude
    {
      get
      {
        return _altitude;
      }
      set
      {
        _altitude = value;
        OnPropertyChanged("altitude");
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
    /// Keeps fields whose tags this class does not know, so a Location read from a newer sender and
    /// written again keeps them. The store is created only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }
}
