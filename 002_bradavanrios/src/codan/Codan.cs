/*
 * Declares the protobuf-contract enums for Codan HF radio control: call direction, call event
 * states, addressing group levels, call message kinds, command codes of Codan PDUs, transceiver
 * operating modes and call types. Each member's ProtoEnum attribute repeats its name and number,
 * and protobuf carries only the number, so renumbering a member changes what peers decode. Most
 * enums pair a long prefixed name with a short alias of the same number. C# treats an alias as the
 * same value, so a switch can list only one of the two names, and Enum.ToString may return either.
 */
#pragma warning disable 1591

namespace bradavan.rios.codan {
  
  #region Enums
    /// <summary>
    /// Indicates the direction of a call
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallDirectionType")]
    public enum CallDirectionType {
      /// <summary>
      /// CallDir_Incoming is 0, so a direction left at its default reads as incoming.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallDir_Incoming", Value = 0)]
      CallDir_Incoming = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CallDir_Outgoing", Value = 1)]
      CallDir_Outgoing = 1,
      /// <summary>
      /// CALL_DIRECTION_IN repeats 0 as a literal rather than referring to CallDir_Incoming, so the
      /// two stay equal only while both literals say 0.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CALL_DIRECTION_IN", Value = 0)]
      CALL_DIRECTION_IN = 0,

      /// <summary>
      /// Sent is a third name for 1, also written as a literal. Together with CallDir_Outgoing and
      /// CALL_DIRECTION_OUT, the value 1 has three names and the value 0 has two.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"Sent", Value = 1)]
      Sent = 1,
      /// <summary>
      /// CALL_DIRECTION_OUT is set from CallDir_Outgoing, so its C# value follows that member, but
      /// the attribute's Value of 1 is a literal and would need the same edit by hand.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CALL_DIRECTION_OUT", Value = 1)]
      CALL_DIRECTION_OUT = CallDir_Outgoing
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
        /// Outgoing events run from 1 to 8. No member is 0, so a CallEventType left at its default
        /// holds a value with no name. OnCallConnected 2 is also named Selective_Success further
        /// down.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallConnected", Value = 2)]
        OnCallConnected = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"OnMessageSent", Value = 3)]
        OnMessageSent = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"OnWaitingForConfirmation", Value = 4)]
        OnWaitingForConfirmation = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"OnWaitingForResponse", Value = 5)]
        OnWaitingForResponse = 5,
        /// <summary>
        /// OnCallPlaced 6 can also be reached as OutgoingCall.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallPlaced", Value = 6)]
        OnCallPlaced = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallUpdated", Value = 7)]
        OnCallUpdated = 7,
        /// <summary>
        /// OnOutgoingCallError 8 closes the outgoing block, and the incoming block starts at 9 with
        /// no gap.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnOutgoingCallError", Value = 8)]
        OnOutgoingCallError = 8,

        /// <summary>
        /// Incoming
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallReceived", Value = 9)]
        OnCallReceived = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"OnAllCallsEnded", Value = 10)]
        OnAllCallsEnded = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"OnActiveCallsUpdated", Value = 11)]
        OnActiveCallsUpdated = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"OnActiveCallRemoved", Value = 12)]
        OnActiveCallRemoved = 12,
        /// <summary>
        /// OnCallHangupComplete 13 is also named PhoneHangup, and the next member, OnCallAborted
        /// 14, is also named Selective_Abort.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallHangupComplete", Value = 13)]
        OnCallHangupComplete = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"OnCallAborted", Value = 14)]
        OnCallAborted = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"OnOtherTransceiverEndedCall", Value = 15)]
        OnOtherTransceiverEndedCall = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"OnTodMessageReceived", Value = 16)]
        OnTodMessageReceived = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"OnNoPositionReceived", Value = 17)]
        OnNoPositionReceived = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"OnPositionReceived", Value = 18)]
        OnPositionReceived = 18,
        /// <summary>
        /// OnInlinkMessageReceived 19 also has the name IncomingMessage.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnInlinkMessageReceived", Value = 19)]
        OnInlinkMessageReceived = 19,
        /// <summary>
        /// OnIncomingCallError 20 ends the incoming block. Values from 21 on carry Selective_ and
        /// Message prefixes instead of On.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"OnIncomingCallError", Value = 20)]
        OnIncomingCallError = 20,
        /// <summary>
        /// The Selective_ results take 21 to 25. Selective_UserAbort 23 is a different number from
        /// Selective_Abort, which is 14, the value of OnCallAborted, so a test against one of these
        /// names does not match the other.
        /// </summary>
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

        /// <summary>
        /// MessageOneEventMin through MessageManyEventMax are four consecutive members from 26 to
        /// 29, the highest values in the enum; a new event added after them would take 30.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MessageOneEventMin", Value = 26)]
        MessageOneEventMin = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageOneEventMax", Value = 27)]
        MessageOneEventMax = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageManyEventMin", Value = 28)]
        MessageManyEventMin = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"MessageManyEventMax", Value = 29)]
        MessageManyEventMax = 29,
        /// <summary>
        /// Each member from here to the end is an alias set from an earlier member, so it takes
        /// that member's number, here 2, and adds no new value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"Selective_Success", Value = 2)]
        Selective_Success = OnCallConnected,
        [global::ProtoBuf.ProtoEnum(Name = @"OutgoingCall", Value = 6)]
        OutgoingCall = OnCallPlaced,
        [global::ProtoBuf.ProtoEnum(Name = @"IncomingCall", Value = 9)]
        IncomingCall = OnCallReceived,
        [global::ProtoBuf.ProtoEnum(Name = @"PhoneHangup", Value = 13)]
        PhoneHangup = OnCallHangupComplete,
        [global::ProtoBuf.ProtoEnum(Name = @"Selective_Abort", Value = 14)]
        Selective_Abort = OnCallAborted,
        [global::ProtoBuf.ProtoEnum(Name = @"IncomingMessage", Value = 19)]
        IncomingMessage = OnInlinkMessageReceived
    }
  
    /// <summary>
    /// AMD Addressing level
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CallGroupType")]
    public enum CallGroupType {
      /// <summary>
      /// GroupType_None is 0, so an addressing level left at its default reads as none. The levels
      /// run 0 to 5 with no gaps and no aliases.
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
    /// CallMsgType has three members, 0 to 2, and no aliases. Text is 0 and is also the default.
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
      /// NO_COMMAND is 0, so a Codan PDU whose type is not set carries no command.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"NO_COMMAND", Value = 0)]
      NO_COMMAND = 0,
      /// <summary>
      /// Codes 1 to 11 form the first consecutive block.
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
      /// CDN_RFU_LOG 197 is listed before the action block but is higher than all of it;
      /// declaration order has no effect on the values.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_LOG", Value = 197)]
      CDN_RFU_LOG = 197,
      /// <summary>
      /// The action codes run 160 to 175 with no gaps. Twelve of them get a short alias below;
      /// PTT_DOWN 162, PTT_UP 163, ANSWER 164 and SET_SECMOD 175 have none, so they can be reached
      /// only by their CDN_RFU_ACTION_ names.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_CALL", Value = 160)]
      CDN_RFU_ACTION_CALL = 160,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_HANGUP", Value = 161)]
      CDN_RFU_ACTION_HANGUP = 161,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_PTT_DOWN", Value = 162)]
      CDN_RFU_ACTION_PTT_DOWN = 162,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_PTT_UP", Value = 163)]
      CDN_RFU_ACTION_PTT_UP = 163,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_ANSWER", Value = 164)]
      CDN_RFU_ACTION_ANSWER = 164,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SCANON", Value = 165)]
      CDN_RFU_ACTION_SCANON = 165,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SCANOFF", Value = 166)]
      CDN_RFU_ACTION_SCANOFF = 166,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_CH_UP", Value = 167)]
      CDN_RFU_ACTION_CH_UP = 167,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_CH_DOWN", Value = 168)]
      CDN_RFU_ACTION_CH_DOWN = 168,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_LOAD_CALLLOG", Value = 169)]
      CDN_RFU_ACTION_LOAD_CALLLOG = 169,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SAVE_CALLLOG", Value = 170)]
      CDN_RFU_ACTION_SAVE_CALLLOG = 170,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_MUTE_ON", Value = 171)]
      CDN_RFU_ACTION_MUTE_ON = 171,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_MUTE_OFF", Value = 172)]
      CDN_RFU_ACTION_MUTE_OFF = 172,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_MUTE_NEXT", Value = 173)]
      CDN_RFU_ACTION_MUTE_NEXT = 173,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SEND_MSG", Value = 174)]
      CDN_RFU_ACTION_SEND_MSG = 174,
      [global::ProtoBuf.ProtoEnum(Name = @"CDN_RFU_ACTION_SET_SECMOD", Value = 175)]
      CDN_RFU_ACTION_SET_SECMOD = 175,
      /// <summary>
      /// The aliases start here. Each one is set from an action member, for example MakeCall from
      /// CDN_RFU_ACTION_CALL 160, so its C# value follows that member, while its attribute Value is
      /// a literal that needs the same edit by hand.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"MakeCall", Value = 160)]
      MakeCall = CDN_RFU_ACTION_CALL,
      [global::ProtoBuf.ProtoEnum(Name = @"Hangup", Value = 161)]
      Hangup = CDN_RFU_ACTION_HANGUP,
      [global::ProtoBuf.ProtoEnum(Name = @"ScanOn", Value = 165)]
      ScanOn = CDN_RFU_ACTION_SCANON,
      [global::ProtoBuf.ProtoEnum(Name = @"ScanOff", Value = 166)]
      ScanOff = CDN_RFU_ACTION_SCANOFF,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelUp", Value = 167)]
      ChannelUp = CDN_RFU_ACTION_CH_UP,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelDown", Value = 168)]
      ChannelDown = CDN_RFU_ACTION_CH_DOWN,
      [global::ProtoBuf.ProtoEnum(Name = @"LoadCallLog", Value = 169)]
      LoadCallLog = CDN_RFU_ACTION_LOAD_CALLLOG,
      [global::ProtoBuf.ProtoEnum(Name = @"SaveCallLog", Value = 170)]
      SaveCallLog = CDN_RFU_ACTION_SAVE_CALLLOG,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteOn", Value = 171)]
      MuteOn = CDN_RFU_ACTION_MUTE_ON,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteOff", Value = 172)]
      MuteOff = CDN_RFU_ACTION_MUTE_OFF,
      [global::ProtoBuf.ProtoEnum(Name = @"MuteNextState", Value = 173)]
      MuteNextState = CDN_RFU_ACTION_MUTE_NEXT,
      [global::ProtoBuf.ProtoEnum(Name = @"MakeMessage", Value = 174)]
      MakeMessage = CDN_RFU_ACTION_SEND_MSG
    }
  
    /// <summary>
    /// HF transceiver operating mode
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CodanTransceiverMode")]
    public enum CodanTransceiverMode {
      /// <summary>
      /// Modes run 0 to 5. Channel mode is 0, so a mode left at its default reads as channel mode,
      /// not as HQgblTCVRMode_Unknown 5.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_Chan", Value = 0)]
      HQgblTCVRMode_Chan = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_Freq", Value = 1)]
      HQgblTCVRMode_Freq = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_Abandon", Value = 2)]
      HQgblTCVRMode_Abandon = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_Scan", Value = 3)]
      HQgblTCVRMode_Scan = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_ServMode", Value = 4)]
      HQgblTCVRMode_ServMode = 4,
      /// <summary>
      /// HQgblTCVRMode_Unknown 5 is the highest mode, and its alias is noMode.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"HQgblTCVRMode_Unknown", Value = 5)]
      HQgblTCVRMode_Unknown = 5,
      /// <summary>
      /// Each short name below takes the number of the prefixed member it is set from; for example
      /// FreeTune takes HQgblTCVRMode_Freq, which is 1.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"Channel", Value = 0)]
      Channel = HQgblTCVRMode_Chan,
      [global::ProtoBuf.ProtoEnum(Name = @"FreeTune", Value = 1)]
      FreeTune = HQgblTCVRMode_Freq,
      [global::ProtoBuf.ProtoEnum(Name = @"Abandon", Value = 2)]
      Abandon = HQgblTCVRMode_Abandon,
      [global::ProtoBuf.ProtoEnum(Name = @"Scanning", Value = 3)]
      Scanning = HQgblTCVRMode_Scan,
      [global::ProtoBuf.ProtoEnum(Name = @"Service", Value = 4)]
      Service = HQgblTCVRMode_ServMode,
      [global::ProtoBuf.ProtoEnum(Name = @"noMode", Value = 5)]
      noMode = HQgblTCVRMode_Unknown
    }
  
    /// <summary>
    /// what kind of call to make
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ContactCallType")]
    public enum ContactCallType {
      /// <summary>
      /// CallType_Selective is 0, so a contact call type left unset reads as a selective call.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Selective", Value = 0)]
      CallType_Selective = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_ChannelTest", Value = 1)]
      CallType_ChannelTest = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Message", Value = 2)]
      CallType_Message = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_GetPosition", Value = 3)]
      CallType_GetPosition = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_SendPosition", Value = 4)]
      CallType_SendPosition = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Phone", Value = 5)]
      CallType_Phone = 5,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Sms", Value = 6)]
      CallType_Sms = 6,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Email", Value = 7)]
      CallType_Email = 7,
      /// <summary>
      /// The ordinary call types end at 8, and the special types follow at 9.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_GetStatus", Value = 8)]
      CallType_GetStatus = 8,

      /// <summary>
      /// Special call types
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_Emergency", Value = 9)]
      CallType_Emergency = 9,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_RfdsEmergency", Value = 10)]
      CallType_RfdsEmergency = 10,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_MarineEmergency", Value = 11)]
      CallType_MarineEmergency = 11,
      /// <summary>
      /// CallType_AleSounding 12 is the last of the special types. The next block starts at 13 with
      /// no gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_AleSounding", Value = 12)]
      CallType_AleSounding = 12,

      /// <summary>
      /// Proprietary / Globals
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_PhoneHangup", Value = 13)]
      CallType_PhoneHangup = 13,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_SiteInfo", Value = 14)]
      CallType_SiteInfo = 14,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_WebMessage", Value = 15)]
      CallType_WebMessage = 15,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_GlobalMessage", Value = 16)]
      CallType_GlobalMessage = 16,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_TODBroadcast", Value = 17)]
      CallType_TODBroadcast = 17,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_TODRequest", Value = 18)]
      CallType_TODRequest = 18,
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_HfSms", Value = 19)]
      CallType_HfSms = 19,
      /// <summary>
      /// CallType_VoiceMessage 20 is the highest call type. A new type would take 21 and, to keep
      /// the pattern, gets both a prefixed member and a short alias.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CallType_VoiceMessage", Value = 20)]
      CallType_VoiceMessage = 20,
      /// <summary>
      /// Selective sets 0 as a literal, while every other short alias below is set from its
      /// CallType_ member. Both ways give the same number now, but only Selective would not follow
      /// if CallType_Selective were renumbered.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"Selective", Value = 0)]
      Selective = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"ChannelTest", Value = 1)]
      ChannelTest = CallType_ChannelTest,
      [global::ProtoBuf.ProtoEnum(Name = @"Message", Value = 2)]
      Message = CallType_Message,
      [global::ProtoBuf.ProtoEnum(Name = @"GetPosition", Value = 3)]
      GetPosition = CallType_GetPosition,
      [global::ProtoBuf.ProtoEnum(Name = @"SendPosition", Value = 4)]
      SendPosition = CallType_SendPosition,
      [global::ProtoBuf.ProtoEnum(Name = @"Phone", Value = 5)]
      Phone = CallType_Phone,
      [global::ProtoBuf.ProtoEnum(Name = @"Sms", Value = 6)]
      Sms = CallType_Sms,
      [global::ProtoBuf.ProtoEnum(Name = @"Email", Value = 7)]
      Email = CallType_Email,
      [global::ProtoBuf.ProtoEnum(Name = @"GetStatus", Value = 8)]
      GetStatus = CallType_GetStatus,
      [global::ProtoBuf.ProtoEnum(Name = @"Emergency", Value = 9)]
      Emergency = CallType_Emergency,
      [global::ProtoBuf.ProtoEnum(Name = @"RfdsEmergency", Value = 10)]
      RfdsEmergency = CallType_RfdsEmergency,
      [global::ProtoBuf.ProtoEnum(Name = @"MarineEmergency", Value = 11)]
      MarineEmergency = CallType_MarineEmergency,
      [global::ProtoBuf.ProtoEnum(Name = @"AleSounding", Value = 12)]
      AleSounding = CallType_AleSounding,
      /// <summary>
      /// PhoneHangup here is 13 in ContactCallType. The CallEventType member of the same name is
      /// also 13, but it belongs to a different enum type, so the two cannot be compared without a
      /// cast.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"PhoneHangup", Value = 13)]
      PhoneHangup = CallType_PhoneHangup,
      [global::ProtoBuf.ProtoEnum(Name = @"SiteInfo", Value = 14)]
      SiteInfo = CallType_SiteInfo,
      [global::ProtoBuf.ProtoEnum(Name = @"WebMessage", Value = 15)]
      WebMessage = CallType_WebMessage,
      [global::ProtoBuf.ProtoEnum(Name = @"GlobalMessage", Value = 16)]
      GlobalMessage = CallType_GlobalMessage,
      [global::ProtoBuf.ProtoEnum(Name = @"TODBroadcast", Value = 17)]
      TODBroadcast = CallType_TODBroadcast,
      [global::ProtoBuf.ProtoEnum(Name = @"TODRequest", Value = 18)]
      TODRequest = CallType_TODRequest,
      [global::ProtoBuf.ProtoEnum(Name = @"HfSms", Value = 19)]
      HfSms = CallType_HfSms,
      /// <summary>
      /// With this entry, the alias block gives every CallType_ member from 0 to 20 a short name,
      /// 21 in all.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"VoiceMessage", Value = 20)]
      VoiceMessage = CallType_VoiceMessage
    }
  
  #endregion

}

#pragma warning restore 1591
