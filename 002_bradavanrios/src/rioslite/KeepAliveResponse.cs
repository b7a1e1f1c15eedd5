/*
 * Defines the keep-alive response message: a required asset id and a required nested RIOSLiteStats
 * block. Neither has an initializer, so device_stats is null until set. device_stats sits at tag 2
 * here but at tag 3 in KeepAliveRequest, so the two messages are not interchangeable on the wire.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeepAliveResponse")]
  public class KeepAliveResponse : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private uint _assetID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"assetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint assetID
    {
      get { return _assetID; }
      set { 
          _assetID = value;
          OnPropertyChanged("assetID");
      }
    }
    private RIOSLiteStats _device_stats;
    /// <summary>
    /// The nested stats block carries its own assetID, and nothing in this class keeps the two
    /// values equal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"device_stats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RIOSLiteStats device_stats
    {
      get { return _device_stats; }
      set { 
          _device_stats = value;
          OnPropertyChanged("device_stats");
      }
    }
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Skips raising the event when no handler is attached.
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
