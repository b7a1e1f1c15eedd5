/*
 * Defines a protobuf-net message named LiteAudioBlock with optional username, password,
 * application type, audio codec and logon-to-asset fields. Its tag numbers, types and defaults are
 * identical to LiteAllNets and LiteLogonRequest, so the wire bytes alone do not say which of the
 * three was sent. Each setter raises PropertyChanged after storing the value.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LiteAudioBlock")]
  public class LiteAudioBlock : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    /// <summary>
    /// Empty strings are both the initial value and DefaultValue, so they are not serialized, and
    /// missing tags 1 and 2 read back as empty strings.
    /// </summary>
    private string _Username = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Username
    {
      get { return _Username; }
      set { 
          _Username = value;
          OnPropertyChanged("Username");
      }
    }
    private string _Password = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Password
    {
      get { return _Password; }
      set { 
          _Password = value;
          OnPropertyChanged("Password");
      }
    }
    private uint _ApplicationType = default(uint);
    /// <summary>
    /// A raw uint with no range check here. A value of 0 is not written, and anything else is a
    /// varint, e.g. 150 becomes key 0x18 then 0x96 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ApplicationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint ApplicationType
    {
      get { return _ApplicationType; }
      set { 
          _ApplicationType = value;
          OnPropertyChanged("ApplicationType");
      }
    }
    private uint _AudioCodec = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AudioCodec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint AudioCodec
    {
      get { return _AudioCodec; }
      set { 
          _AudioCodec = value;
          OnPropertyChanged("AudioCodec");
      }
    }
    private bool _LogonToAsset = default(bool);
    /// <summary>
    /// Only true is written for this flag, because false equals its DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"LogonToAsset", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool LogonToAsset
    {
      get { return _LogonToAsset; }
      set { 
          _LogonToAsset = value;
          OnPropertyChanged("LogonToAsset");
      }
    }
    /// <summary>
    /// Receives tags this class does not declare during reading and hands them back when writing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Raises the event only when a handler is attached.
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
