/*
 * Defines the protobuf-net message Pdu. Each contract-member setter stores its value and then
 * raises PropertyChanged with that member's name. Optional members carry DefaultValue attributes,
 * and protobuf-net leaves a member out of the output when it equals that default. RequestID is a
 * Guid view over the request_id bytes. It is not a contract member itself, so only the bytes are
 * serialized. The second constructor stamps a fresh request id and starts a one-shot Windows Forms
 * timer that calls the caller's handler when the given number of seconds has passed.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace bradavan.rios.api {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Pdu")]
  public class Pdu : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    public Pdu() {}

    private bradavan.rios.api.ApiSessionPduType _api_session_pdu_type;
    /// <summary>
    /// Field numbers 1 to 8 and 64 identify members on the wire. Renumbering any of them breaks
    /// exchange with peers built from the same contract, while moving declarations around does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"api_session_pdu_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ApiSessionPduType.NO_COMMAND)]
    public bradavan.rios.api.ApiSessionPduType api_session_pdu_type
    {
      get { return _api_session_pdu_type; }
      set { _api_session_pdu_type = value; OnPropertyChanged("api_session_pdu_type"); }
    }

    private byte[] _sessionID = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sessionID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] sessionID
    {
      get { return _sessionID; }
      set { _sessionID = value; OnPropertyChanged("sessionID"); }
    }

    private uint _timestamp = default;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; OnPropertyChanged("timestamp"); }
    }

    private string _response = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string response
    {
      get { return _response; }
      set { _response = value; OnPropertyChanged("response"); }
    }

    private ApiSessionFlags _flags;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"flags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ApiSessionFlags.EMPTY)]
    public ApiSessionFlags flags
    {
      get { return _flags; }
      set { _flags = value; OnPropertyChanged("flags"); }
    }

    private int _keepalive_receive_timeout_sec = default;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"keepalive_receive_timeout_sec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int keepalive_receive_timeout_sec
    {
      get { return _keepalive_receive_timeout_sec; }
      set { _keepalive_receive_timeout_sec = value; OnPropertyChanged("keepalive_receive_timeout_sec"); }
    }

    private int _keepalive_send_interval_sec = default;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"keepalive_send_interval_sec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int keepalive_send_interval_sec
    {
      get { return _keepalive_send_interval_sec; }
      set { _keepalive_send_interval_sec = value; OnPropertyChanged("keepalive_send_interval_sec"); }
    }

    private byte[] _request_id = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] request_id
    {
        get { return _request_id; }
        set { _request_id = value; OnPropertyChanged("request_id"); }
    }

      /// <summary>
      /// Cached Guid behind RequestID. It stays Guid.Empty until the getter parses request_id or
      /// the setter assigns a value.
      /// </summary>
      private System.Guid m_requestID;
      public System.Guid RequestID { get
          {
              // Parses only while nothing is cached and bytes exist. new Guid(byte[]) throws
              // ArgumentException unless request_id holds exactly 16 bytes. Once a non-empty Guid
              // is cached, later direct assignments to request_id are not reflected by this
              // getter.
              if (m_requestID == System.Guid.Empty && this.request_id != null)
              {
                  m_requestID = new System.Guid(this.request_id); }
              return m_requestID;
          }
          set
          {
              // Updates both the cache and the serialized bytes. PropertyChanged is raised once,
              // for request_id, through that property's setter.
              m_requestID = value;
              this.request_id = m_requestID.ToByteArray();
          }
      }

      private bradavan.rios.chat.ChatPdu _chat_pdu = null;
    [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name=@"chat_pdu", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public bradavan.rios.chat.ChatPdu chat_pdu
    {
      get { return _chat_pdu; }
      set { _chat_pdu = value; OnPropertyChanged("chat_pdu"); }
    }
    /// <summary>
    /// Holds fields read from input that match no member of this class, created lazily by
    /// GetExtensionObject when createIfMissing is true, so protobuf-net can write them back out
    /// unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

      /// <summary>
      /// With timeout at or below zero nothing is set: request_id stays null and no timer starts.
      /// Otherwise timeout counts seconds, so 5 gives an Interval of 5000 ms. Because timeout*1000
      /// must fit an int, timeout can be at most 2147483.
      /// </summary>
      public Pdu(int timeout, System.EventHandler messageTimeoutHandler)
      {
          if (timeout > 0)
          {
              this.request_id = System.Guid.NewGuid().ToByteArray();
              // A Windows Forms timer raises Tick through the message loop of the thread that
              // created it, so this constructor needs a thread that pumps messages.
              System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
              t.Interval = timeout * 1000;
              // On the first tick the handlers run in subscription order. Stop runs first so later
              // ticks cannot follow, then the caller's handler, then Dispose. The timer is not
              // stored on the Pdu, so these lambdas reach it only through the captured local t.
              t.Tick += (s, e) => t.Stop();
              t.Tick += messageTimeoutHandler;
              t.Tick += (s, e) => t.Dispose();
              t.Start();
          }
      }
  }

} 

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
