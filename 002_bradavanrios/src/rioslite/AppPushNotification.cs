/*
 * Defines a protobuf-net message for one push-notification record: a message code, sender and
 * asset ids, a device id and type, a topic, text, a send status, a response string, a notify flag
 * and a sender ciid. Every member is optional, and each initializer equals its DefaultValue. As a
 * result, a freshly built object writes no fields, and a field missing from the input keeps that
 * same value after reading. Each setter stores the value and then raises PropertyChanged,
 * including when protobuf-net assigns through the property while reading.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AppPushNotification")]
  public class AppPushNotification : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    /// <summary>
    /// This initializer must stay equal to the DefaultValue below. protobuf-net omits a value equal
    /// to DefaultValue when writing, and a reader leaves the field at this initializer, so an unset
    /// code round-trips as APN_RegisterDevie.
    /// </summary>
    private APNMessageCode _msg_code = APNMessageCode.APN_RegisterDevie;
    /// <summary>
    /// The enum's numeric value is written as a varint under tag 1, so renumbering APNMessageCode
    /// members changes what previously written bytes decode to.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msg_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(APNMessageCode.APN_RegisterDevie)]
    public APNMessageCode msg_code
    {
      get { return _msg_code; }
      // The event fires on every assignment, even when the new value equals the old one.
      set { 
          _msg_code = value;
          OnPropertyChanged("msg_code");
      }
    }
    private uint _sender_id = default(uint);
    /// <summary>
    /// Worked example: a sender_id of 0 is skipped entirely. A sender_id of 300 is written as key
    /// byte 0x10 (tag 2, varint wire type), followed by the varint bytes 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sender_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint sender_id
    {
      get { return _sender_id; }
      set { 
          _sender_id = value;
          OnPropertyChanged("sender_id");
      }
    }
    private uint _asset_id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"asset_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint asset_id
    {
      get { return _asset_id; }
      set { 
          _asset_id = value;
          OnPropertyChanged("asset_id");
      }
    }
    /// <summary>
    /// Strings start empty rather than null, so a message without tag 4 reads back with an empty
    /// device_id. An explicitly empty string is not written either.
    /// </summary>
    private string _device_id = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_id
    {
      get { return _device_id; }
      set { 
          _device_id = value;
          OnPropertyChanged("device_id");
      }
    }
    private uint _device_type = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"device_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint device_type
    {
      get { return _device_type; }
      set { 
          _device_type = value;
          OnPropertyChanged("device_type");
      }
    }
    private string _topic_id = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"topic_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string topic_id
    {
      get { return _topic_id; }
      set { 
          _topic_id = value;
          OnPropertyChanged("topic_id");
      }
    }
    private string _message = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string message
    {
      get { return _message; }
      set { 
          _message = value;
          OnPropertyChanged("message");
      }
    }
    /// <summary>
    /// SendStatus_NEW is both the initial value and the omitted one, so a receiver cannot tell an
    /// explicit NEW from an absent field.
    /// </summary>
    private APNMessageState _status = APNMessageState.SendStatus_NEW;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(APNMessageState.SendStatus_NEW)]
    public APNMessageState status
    {
      get { return _status; }
      set { 
          _status = value;
          OnPropertyChanged("status");
      }
    }
    private string _response = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string response
    {
      get { return _response; }
      set { 
          _response = value;
          OnPropertyChanged("response");
      }
    }
    private bool _notify_sender = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"notify_sender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool notify_sender
    {
      get { return _notify_sender; }
      set { 
          _notify_sender = value;
          OnPropertyChanged("notify_sender");
      }
    }
    private uint _sender_ciid = default(uint);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"sender_ciid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint sender_ciid
    {
      get { return _sender_ciid; }
      set { 
          _sender_ciid = value;
          OnPropertyChanged("sender_ciid");
      }
    }
    /// <summary>
    /// Holds fields read from input whose tags this class does not declare, so they are written
    /// back out on the next serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // With no subscribers the event is null, and the check avoids invoking a null delegate,
        // which would throw.
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

/// <summary>
/// Lets protobuf-net reach extensionObject by reference, creating it when createIfMissing is true
/// and otherwise returning what is stored, possibly null.
/// </summary>
IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
