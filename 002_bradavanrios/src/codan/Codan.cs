#pragma warning disable 1591

namespace bradavan.rios.codan {
  
  #region Enums
    /// <summary>
    /// Indicates the direction of a call
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallDirectionType")]
    public enum CallDirectionType {
      /// <summary>
      /// Zero is Incoming, so an unset direction reads as incoming.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallDir_Incoming", Value = 0)]
      CallDir_Incoming = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CALL_DIRECTION_OUT", Value = 1)]
      CALL_DIRECTION_OUT = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"CALL_DIRECTION_IN", Value = 0)]
      CALL_DIRECTION_IN = 0,

      [global::ProtoBuf.ProtoEnum(Name = @"Sent", Value = 1)]
      Sent = 1
    }
  
    /// <summary>
    /// States of a Codan transceiver / call event
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallEventType")]
    public enum CallEventType {
        /// <summary>
        /// Outgoing
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnTryingChannel", Value = 1)]
        OnTryingChannel = 1,
        /// <summary>
        /// Values 1-8 are outgoing call events. This enum has no zero member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"Selective_Success", Value = 2)]
        Selective_Success = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"OnMessageSent", Value = 3)]
        OnMessageSent = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"OnWaitingForConfirmation", Value = 4)]
        OnWaitingForConfirmation = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"OnWaitingForResponse", Value = 5)]
        OnWaitingForResponse = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"OutgoingCall", Value = 6)]
        OutgoingCall = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallUpdated", Value = 7)]
        OnCallUpdated = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"OnOutgoingCallError", Value = 8)]
        OnOutgoingCallError = 8,

        /// <summary>
        /// Incoming
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"IncomingCall", Value = 9)]
        IncomingCall = 9,
        /// <summary>
        /// Values 9-20 are incoming call events.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnAllCallsEnded", Value = 10)]
        OnAllCallsEnded = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"OnActiveCallsUpdated", Value = 11)]
        OnActiveCallsUpdated = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"OnActiveCallRemoved", Value = 12)]
        OnActiveCallRemoved = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"PhoneHangup", Value = 13)]
        PhoneHangup = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"Selective_Abort", Value = 14)]
        Selective_Abort = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"OnOtherTransceiverEndedCall", Value = 15)]
        OnOtherTransceiverEndedCall = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"OnTodMessageReceived", Value = 16)]
        OnTodMessageReceived = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"OnNoPositionReceived", Value = 17)]
        OnNoPositionReceived = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"OnPositionReceived", Value = 18)]
        OnPositionReceived = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"IncomingMessage", Value = 19)]
        IncomingMessage = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"OnIncomingCallError", Value = 20)]
        OnIncomingCallError = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"Selective_Incompatible", Value = 21)]
        Selective_Incompatible = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"Selective_NoAnswer", Value = 22)]
        Selective_NoAnswer = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"Selective_UserAbort", Value = 23)]
        Selective_UserAbort = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"Selective_OutOfRange", Value = 24)]
        Selective_OutOfRange = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"Selective_BusyReject", Value = 25)]
        Selective_BusyReject = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageOneEventMin", Value = 26)]
        MessageOneEventMin = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageOneEventMax", Value = 27)]
        MessageOneEventMax = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageManyEventMin", Value = 28)]
        MessageManyEventMin = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageManyEventMax", Value = 29)]
        MessageManyEventMax = 29
    }
  
    /// <summary>
    /// AMD Addressing level
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallGroupType")]
    public enum CallGroupType {
      /// <summary>
      /// Zero is no group addressing, so an unset field reads as none.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_None", Value = 0)]
      GroupType_None = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_All", Value = 1)]
      GroupType_All = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_Any", Value = 2)]
      GroupType_Any = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_GroupSelective", Value = 3)]
      GroupType_GroupSelective = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_Wildcard", Value = 4)]
      GroupType_Wildcard = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"GroupType_Net", Value = 5)]
      GroupType_Net = 5
    }
  
    /// <summary>
    /// Content type of a call message. Text is zero and therefore the unset value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallMsgType")]
    public enum CallMsgType {
      [global::ProtoBuf.ProtoEnum(Name = @"CallMsgType_Text", Value = 0)]
      CallMsgType_Text = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CallMsgType_Binary", Value = 1)]
      CallMsgType_Binary = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"CallMsgType_GPS", Value = 2)]
      CallMsgType_GPS = 2
    }
  
    /// <summary>
    /// Enumerated command values of the Codan PDUs
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CodanPduType")]
    public enum CodanPduType {
      /// <summary>
      /// Zero means no command.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"NO_COMMAND", Value = 0)]
      NO_COMMAND = 0,
      /// <summary>
      /// Values 1-11 are state or data PDUs.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"DISPLAY_STATE", Value = 1)]
      DISPLAY_STATE = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"NEXT_CHANNEL", Value = 2)]
      NEXT_CHANNEL = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"PREV_CHANNEL", Value = 3)]
      PREV_CHANNEL = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_SEARCH", Value = 4)]
      CDN_RFU_SEARCH = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_CONTACTS", Value = 5)]
      CDN_RFU_CONTACTS = 5,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_CALLLOG", Value = 6)]
      CDN_RFU_CALLLOG = 6,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_CALL_EVENT", Value = 7)]
      CDN_RFU_CALL_EVENT = 7,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_AUDIO_RX", Value = 8)]
      CDN_RFU_AUDIO_RX = 8,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_AUDIO_DATA", Value = 9)]
      CDN_RFU_AUDIO_DATA = 9,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_SECURE_STATE", Value = 10)]
      CDN_RFU_SECURE_STATE = 10,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_MUTE_STATE", Value = 11)]
      CDN_RFU_MUTE_STATE = 11,
      /// <summary>
      /// CDN_RFU_LOG is 197, outside both the state range 1-11 and the action range 160-175.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_LOG", Value = 197)]
      CDN_RFU_LOG = 197,
      /// <summary>
      /// Actions run consecutively from 160 to 175. A new action takes 176, clear of 197.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"MakeCall", Value = 160)]
      MakeCall = 160,
      [global::ProtoBuf.ProtoEnum(Name = @"Hangup", Value = 161)]
      Hangup = 161,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_PTT_DOWN", Value = 162)]
      CDN_RFU_ACTION_PTT_DOWN = 162,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_PTT_UP", Value = 163)]
      CDN_RFU_ACTION_PTT_UP = 163,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_ANSWER", Value = 164)]
      CDN_RFU_ACTION_ANSWER = 164,
      [global::ProtoBuf.ProtoEnum(Name = @"ScanOn", Value = 165)]
      ScanOn = 165,
      [global::ProtoBuf.ProtoEnum(Name = @"ScanOff", Value = 166)]
      ScanOff = 166,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelUp", Value = 167)]
      ChannelUp = 167,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelDown", Value = 168)]
      ChannelDown = 168,
      [global::ProtoBuf.ProtoEnum(Name = @"LoadCallLog", Value = 169)]
      LoadCallLog = 169,
      [global::ProtoBuf.ProtoEnum(Name = @"SaveCallLog", Value = 170)]
      SaveCallLog = 170,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteOn", Value = 171)]
      MuteOn = 171,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteOff", Value = 172)]
      MuteOff = 172,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteNextState", Value = 173)]
      MuteNextState = 173,
      [global::ProtoBuf.ProtoEnum(Name = @"MakeMessage", Value = 174)]
      MakeMessage = 174,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SET_SECMOD", Value = 175)]
      CDN_RFU_ACTION_SET_SECMOD = 175
    }
  
    /// <summary>
    /// HF transceiver operating mode
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CodanTransceiverMode")]
    public enum CodanTransceiverMode {
      /// <summary>
      /// Zero is channel mode, so an unset mode reads as channel mode rather than Unknown (5).
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"Channel", Value = 0)]
      Channel = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"FreeTune", Value = 1)]
      FreeTune = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"Abandon", Value = 2)]
      Abandon = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"Scanning", Value = 3)]
      Scanning = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"Service", Value = 4)]
      Service = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"noMode", Value = 5)]
      noMode = 5
    }
  
    /// <summary>
    /// what kind of call to make
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ContactCallType")]
    public enum ContactCallType {
      /// <summary>
      /// Zero is Selective, so an unset call type reads as a selective call.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Selective", Value = 0)]
      CallType_Selective = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelTest", Value = 1)]
      ChannelTest = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"Message", Value = 2)]
      Message = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"GetPosition", Value = 3)]
      GetPosition = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"SendPosition", Value = 4)]
      SendPosition = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"Phone", Value = 5)]
      Phone = 5,
      [global::ProtoBuf.ProtoEnum(Name = @"Sms", Value = 6)]
      Sms = 6,
      [global::ProtoBuf.ProtoEnum(Name = @"Email", Value = 7)]
      Email = 7,
      [global::ProtoBuf.ProtoEnum(Name = @"GetStatus", Value = 8)]
      GetStatus = 8,

      /// <summary>
      /// Special call types
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"Emergency", Value = 9)]
      Emergency = 9,
      /// <summary>
      /// Emergency call types run 9-12.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"RfdsEmergency", Value = 10)]
      RfdsEmergency = 10,
      [global::ProtoBuf.ProtoEnum(Name = @"MarineEmergency", Value = 11)]
      MarineEmergency = 11,
      [global::ProtoBuf.ProtoEnum(Name = @"AleSounding", Value = 12)]
      AleSounding = 12,

      /// <summary>
      /// Proprietary / Globals
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"PhoneHangup", Value = 13)]
      PhoneHangup = 13,
      /// <summary>
      /// Values 13-20 are the Proprietary / Globals call types.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"SiteInfo", Value = 14)]
      SiteInfo = 14,
      [global::ProtoBuf.ProtoEnum(Name = @"WebMessage", Value = 15)]
      WebMessage = 15,
      [global::ProtoBuf.ProtoEnum(Name = @"GlobalMessage", Value = 16)]
      GlobalMessage = 16,
      [global::ProtoBuf.ProtoEnum(Name = @"TODBroadcast", Value = 17)]
      TODBroadcast = 17,
      [global::ProtoBuf.ProtoEnum(Name = @"TODRequest", Value = 18)]
      TODRequest = 18,
      [global::ProtoBuf.ProtoEnum(Name = @"HfSms", Value = 19)]
      HfSms = 19,
      [global::ProtoBuf.ProtoEnum(Name = @"VoiceMessage", Value = 20)]
      VoiceMessage = 20,
      [global::ProtoBuf.ProtoEnum(Name = @"Selective", Value = 0)]
      Selective = 0
    }
  
  #endregion

}

#pragma warning restore 1591
