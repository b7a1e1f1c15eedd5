/*
 * Defines the keep-alive request message: an asset id, a location and a device stats block, all
 * marked required. Nothing here has an initializer or DefaultValue. So assetID is written even
 * when it is 0, and location and device_stats stay null until assigned. Each setter raises
 * PropertyChanged after storing the value.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Linq;
using global::System.Runtime.Serialization;
using global::ProtoBuf;
#pragma warning disable CS1591

namespace bradavan.rios.rioslite
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeepAliveRequest")]
  public class KeepAliveRequest : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private uint _assetID;
    /// <summary>
    /// IsRequired makes protobuf-net emit tag 1 on every write, so an assetID of 0 still costs two
    /// bytes: key 0x08, then 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"assetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint assetID
    {
      get { return _assetID; }
      set { 
          _assetID = value;
          OnPropertyChanged("assetID");
      }
    }
    private bradavan.rios.gps.Location _location;
    /// <summary>
    /// A class-typed member with Default format is written as a length-delimited nested message
    /// under tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bradavan.rios.gps.Location location
    {
      get { return _location; }
      set { 
          _location = value;
          OnPropertyChanged("location");
      }
    }
    private RIOSLiteStats _device_stats;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"device_stats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RIOSLiteStats device_stats
    {
      get { return _device_stats; }
      set { 
          _device_stats = value;
          OnPropertyChanged("device_stats");
      }
    }
    /// <summary>
    /// Keeps unknown tags seen while reading so they survive a re-serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
