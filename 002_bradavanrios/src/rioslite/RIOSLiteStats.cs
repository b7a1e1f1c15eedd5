/*
 * Defines the device statistics block that KeepAliveRequest, KeepAliveResponse and RIOSLitePdu
 * carry as a nested message. It holds traffic counters, round-trip time, network type, signal and
 * battery readings, plus optional plug state, device type, ids, uptime and alert fields. Tags 1 to
 * 7 are required with no initializers, so they start at zero and are always written. Tags 8 to 13
 * are optional and left off the wire while equal to their defaults. Each setter raises
 * PropertyChanged after storing the value, and nothing here computes or checks the readings.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RIOSLiteStats")]
  public class RIOSLiteStats : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private uint _assetID;
    /// <summary>
    /// This assetID is set on its own and is not tied to any assetID in the message that carries
    /// the block.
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
    private long _sent_bytes;
    /// <summary>
    /// Byte counters are signed 64-bit values written as plain varints. A count like 1,000,000
    /// takes three bytes, but any negative value takes ten, because two's complement sign-extends
    /// to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sent_bytes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long sent_bytes
    {
      get { return _sent_bytes; }
      set { 
          _sent_bytes = value;
          OnPropertyChanged("sent_bytes");
      }
    }
    private long _received_bytes;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"received_bytes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long received_bytes
    {
      get { return _received_bytes; }
      set { 
          _received_bytes = value;
          OnPropertyChanged("received_bytes");
      }
    }
    private uint _roundtrip_time;
    /// <summary>
    /// A raw uint; this class fixes no unit for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roundtrip_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roundtrip_time
    {
      get { return _roundtrip_time; }
      set { 
          _roundtrip_time = value;
          OnPropertyChanged("roundtrip_time");
      }
    }
    private uint _network_type;
    /// <summary>
    /// A plain numeric code, not an enum, so any uint is accepted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"network_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint network_type
    {
      get { return _network_type; }
      set { 
          _network_type = value;
          OnPropertyChanged("network_type");
      }
    }
    private double _signal_strength;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"signal_strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double signal_strength
    {
      get { return _signal_strength; }
      set { 
          _signal_strength = value;
          OnPropertyChanged("signal_strength");
      }
    }
    private double _battery_power;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"battery_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double battery_power
    {
      get { return _battery_power; }
      set { 
          _battery_power = value;
          OnPropertyChanged("battery_power");
      }
    }
    private bool _is_plugged;
    /// <summary>
    /// is_plugged relies on the bool default false matching DefaultValue, so only true is written,
    /// as key 0x40 then 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_plugged", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_plugged
    {
      get { return _is_plugged; }
      set { 
          _is_plugged = value;
          OnPropertyChanged("is_plugged");
      }
    }
    private DeviceType _device_type = DeviceType.RIOS_WINDOWS;
    /// <summary>
    /// Initialized to RIOS_WINDOWS to match its DefaultValue. That value is omitted on write, so a
    /// receiver reads a missing tag 9 as RIOS_WINDOWS.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"device_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(DeviceType.RIOS_WINDOWS)]
    public DeviceType device_type
    {
      get { return _device_type; }
      set { 
          _device_type = value;
          OnPropertyChanged("device_type");
      }
    }
    private string _device_id = "";
    /// <summary>
    /// device_id and device_pn_id start empty, which is not written, so a block without them reads
    /// back with empty strings rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_id
    {
      get { return _device_id; }
      set { 
          _device_id = value;
          OnPropertyChanged("device_id");
      }
    }
    private string _device_pn_id = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"device_pn_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_pn_id
    {
      get { return _device_pn_id; }
      set { 
          _device_pn_id = value;
          OnPropertyChanged("device_pn_id");
      }
    }
    private ulong _device_uptime = default(ulong);
    /// <summary>
    /// Unsigned 64-bit uptime. A value of 0 is not written, and the largest values need ten varint
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"device_uptime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong device_uptime
    {
      get { return _device_uptime; }
      set { 
          _device_uptime = value;
          OnPropertyChanged("device_uptime");
      }
    }
    private bool _alert_state;
    /// <summary>
    /// As with is_plugged, only a true alert_state reaches the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"alert_state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool alert_state
    {
      get { return _alert_state; }
      set { 
          _alert_state = value;
          OnPropertyChanged("alert_state");
      }
    }
    /// <summary>
    /// Stores undeclared tags seen while reading so they are carried along when the block is
    /// written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Raises nothing when no handler is attached, since PropertyChanged is then null.
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
