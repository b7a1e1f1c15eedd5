/*
 * Defines a log-entry message: a numeric level, message text and user id, all required, plus an
 * optional log type. The required fields have no initializers, so LogMessage and UserId start
 * null, and Level is written even when it is 0. LogType starts empty and is left out while empty.
 * Each setter raises PropertyChanged after storing the value.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LiteLogEvent")]
  public class LiteLogEvent : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private uint _Level;
    /// <summary>
    /// Level is a plain uint with no enum or range check here. For example, 3 encodes as key 0x08
    /// followed by 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Level
    {
      get { return _Level; }
      set { 
          _Level = value;
          OnPropertyChanged("Level");
      }
    }
    private string _LogMessage;
    /// <summary>
    /// Written as length-delimited UTF-8 text under tag 2 on every serialize because it is
    /// required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LogMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string LogMessage
    {
      get { return _LogMessage; }
      set { 
          _LogMessage = value;
          OnPropertyChanged("LogMessage");
      }
    }
    private string _UserId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string UserId
    {
      get { return _UserId; }
      set { 
          _UserId = value;
          OnPropertyChanged("UserId");
      }
    }
    private string _LogType = "";
    /// <summary>
    /// This is the only optional member. An empty LogType is not written, and a missing tag 4 reads
    /// back as empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LogType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string LogType
    {
      get { return _LogType; }
      set { 
          _LogType = value;
          OnPropertyChanged("LogType");
      }
    }
    private global::ProtoBuf.IExtension extensionObject;

    public event PropertyChangedEventHandler PropertyChanged;
    // Create the OnPropertyChanged method to raise the event
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Avoids invoking a null delegate when nothing has subscribed.
        if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591
