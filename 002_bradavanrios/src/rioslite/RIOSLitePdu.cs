/*
 * Defines the envelope message for one protocol exchange. It holds a required pdu_type, optional
 * asset ids, and optional nested payloads for a keep-alive request or response, a log event, app
 * stats and session info, plus a server keep-alive flag and a control-request delay. Payloads
 * start null, and protobuf-net writes nothing for a null member, so a PDU carries only the blocks
 * that were set. Nothing in this class checks that the payload matches pdu_type, and several
 * payloads may be present at once. Each setter raises PropertyChanged after storing the value.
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
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RIOSLitePdu")]
  public class RIOSLitePdu : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    private PduType _pdu_type;
    /// <summary>
    /// Required with no initializer, so a new PDU holds default(PduType) until assigned, and that
    /// value is still written on every serialize.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pdu_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PduType pdu_type
    {
      get { return _pdu_type; }
      set { 
          _pdu_type = value;
          OnPropertyChanged("pdu_type");
      }
    }
    private uint _assetID = default(uint);
    /// <summary>
    /// assetID and src_assetId default to 0, which is omitted, so a receiver reads 0 for any PDU
    /// that did not set them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"assetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint assetID
    {
      get { return _assetID; }
      set { 
          _assetID = value;
          OnPropertyChanged("assetID");
      }
    }
    private uint _src_assetId = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"src_assetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint src_assetId
    {
      get { return _src_assetId; }
      set { 
          _src_assetId = value;
          OnPropertyChanged("src_assetId");
      }
    }
    private KeepAliveRequest _keep_alive_req = null;
    /// <summary>
    /// Scalars use tags 1 to 3 and payloads begin at tag 10. Tags up to 15 fit their key in one
    /// byte, e.g. tag 10 with length-delimited wire type gives key 0x52.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"keep_alive_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KeepAliveRequest keep_alive_req
    {
      get { return _keep_alive_req; }
      set { 
          _keep_alive_req = value;
          OnPropertyChanged("keep_alive_req");
      }
    }
    private KeepAliveResponse _keep_alive_resp = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"keep_alive_resp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KeepAliveResponse keep_alive_resp
    {
      get { return _keep_alive_resp; }
      set { 
          _keep_alive_resp = value;
          OnPropertyChanged("keep_alive_resp");
      }
    }
    private LiteLogEvent _log_event = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"log_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LiteLogEvent log_event
    {
      get { return _log_event; }
      set { 
          _log_event = value;
          OnPropertyChanged("log_event");
      }
    }
    private RIOSLiteStats _app_stats = null;
    /// <summary>
    /// The same RIOSLiteStats type also appears nested inside the keep-alive request and response,
    /// so one stats block can reach the receiver by more than one path.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"app_stats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RIOSLiteStats app_stats
    {
      get { return _app_stats; }
      set { 
          _app_stats = value;
          OnPropertyChanged("app_stats");
      }
    }
    private bool _server_keepalive;
    /// <summary>
    /// No initializer, but a bool starts false, which matches DefaultValue. False is therefore not
    /// sent, and true appears as key 0x70 then 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"server_keepalive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool server_keepalive
    {
      get { return _server_keepalive; }
      set { 
          _server_keepalive = value;
          OnPropertyChanged("server_keepalive");
      }
    }
    private RIOSLiteSession _session_info = null;
    /// <summary>
    /// Session info is a nested message whose own fields are required, so once assigned it always
    /// carries an IP and a port.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"session_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RIOSLiteSession session_info
    {
      get { return _session_info; }
      set { 
          _session_info = value;
          OnPropertyChanged("session_info");
      }
    }
    private uint _ctrl_req_delay = default(uint);
    /// <summary>
    /// Tag 16 is the first that needs a two-byte key: (16 &lt;&lt; 3) | 0 is 128, written as varint
    /// 0x80 0x01. A delay of 0 is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ctrl_req_delay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint ctrl_req_delay
    {
      get { return _ctrl_req_delay; }
      set { 
          _ctrl_req_delay = value;
          OnPropertyChanged("ctrl_req_delay");
      }
    }
    /// <summary>
    /// Keeps tags from input that this class does not declare, so they are passed along when the
    /// PDU is written again.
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
