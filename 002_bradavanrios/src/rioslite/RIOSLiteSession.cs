/*
 * Defines a small session message holding a device IP string and a port. Both are required and
 * have no initializers, so device_ip is null and device_port is 0 until set, and both are written
 * on every serialize. Each setter raises PropertyChanged after storing the value.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RIOSLiteSession")]
  public class RIOSLiteSession : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private string _device_ip;
    /// <summary>
    /// The address is kept as free text; nothing here parses or validates it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"device_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string device_ip
    {
      get { return _device_ip; }
      set { 
          _device_ip = value;
          OnPropertyChanged("device_ip");
      }
    }
    private uint _device_port;
    /// <summary>
    /// A uint with no range check here, so values above 65535 are stored and sent as given. For
    /// example, 8080 encodes as varint 0x90 0x3F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"device_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint device_port
    {
      get { return _device_port; }
      set { 
          _device_port = value;
          OnPropertyChanged("device_port");
      }
    }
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
