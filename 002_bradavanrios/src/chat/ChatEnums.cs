/*
 * Declares the protobuf-contract enums for chat: the kind of content a chat message holds, and the
 * command codes that mark each chat PDU as a request, a response, a notification or a
 * confirmation. Each member's ProtoEnum attribute repeats its name and number, and protobuf
 * encodes the number, so renumbering a member changes what peers decode.
 */
#pragma warning disable 1591

namespace bradavan.rios.chat {
  
  #region Enums
    /// <summary>
    /// Types of chat message content
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ChatMessageType")]
    public enum ChatMessageType {
        /// <summary>
        /// INVALID is 0, so a message type left at its default reads as invalid rather than as
        /// text.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INVALID", Value = 0)]
        INVALID = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"TEXT_UTF8", Value = 1)]
        TEXT_UTF8 = 1,
        /// <summary>
        /// Non-text kinds start at 16, which leaves 2 to 15 without a name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PICTURE_JPG", Value = 16)]
        PICTURE_JPG = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"FILE_ANY", Value = 17)]
        FILE_ANY = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"MAP_OBJECT", Value = 18)]
        MAP_OBJECT = 18,
        /// <summary>
        /// TEXT is a second name for 1, the same value as TEXT_UTF8; a switch can list one of them
        /// but not both, and Enum.ToString on 1 may return either.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TEXT", Value = 1)]
        TEXT = TEXT_UTF8
    }
  
    /// <summary>
    /// Enumerated command values of the chat PDUs
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"PduType")]
    public enum PduType {
      /// <summary>
      /// NO_COMMAND is 0, the value of a PDU whose type is not set.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"NO_COMMAND", Value = 0)]
      NO_COMMAND = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"CREATE_CHATROOM_REQ", Value = 1)]
      CREATE_CHATROOM_REQ = 1,
      /// <summary>
      /// Each response is its request plus 32: CREATE_CHATROOM_REQ 1 gives 33 and TRANSLATE_REQ 7
      /// gives 39. A new request and response pair keeps this offset to match the rest.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CREATE_CHATROOM_RESP", Value = 33)]
      CREATE_CHATROOM_RESP = 33,
      [global::ProtoBuf.ProtoEnum(Name = @"DELETE_CHATROOM_REQ", Value = 2)]
      DELETE_CHATROOM_REQ = 2,
      [global::ProtoBuf.ProtoEnum(Name = @"DELETE_CHATROOM_RESP", Value = 34)]
      DELETE_CHATROOM_RESP = 34,
      [global::ProtoBuf.ProtoEnum(Name = @"ADD_CHATMEMBERS_REQ", Value = 3)]
      ADD_CHATMEMBERS_REQ = 3,
      [global::ProtoBuf.ProtoEnum(Name = @"ADD_CHATMEMBERS_RESP", Value = 35)]
      ADD_CHATMEMBERS_RESP = 35,
      [global::ProtoBuf.ProtoEnum(Name = @"DELETE_CHATMEMBERS_REQ", Value = 4)]
      DELETE_CHATMEMBERS_REQ = 4,
      [global::ProtoBuf.ProtoEnum(Name = @"DELETE_CHATMEMBERS_RESP", Value = 36)]
      DELETE_CHATMEMBERS_RESP = 36,
      [global::ProtoBuf.ProtoEnum(Name = @"SEND_MESSAGE_REQ", Value = 5)]
      SEND_MESSAGE_REQ = 5,
      [global::ProtoBuf.ProtoEnum(Name = @"SEND_MESSAGE_RESP", Value = 37)]
      SEND_MESSAGE_RESP = 37,
      [global::ProtoBuf.ProtoEnum(Name = @"CHATROOM_HISTORY_REQ", Value = 6)]
      CHATROOM_HISTORY_REQ = 6,
      [global::ProtoBuf.ProtoEnum(Name = @"CHATROOM_HISTORY_RESP", Value = 38)]
      CHATROOM_HISTORY_RESP = 38,
      [global::ProtoBuf.ProtoEnum(Name = @"TRANSLATE_REQ", Value = 7)]
      TRANSLATE_REQ = 7,
      [global::ProtoBuf.ProtoEnum(Name = @"TRANSLATE_RESP", Value = 39)]
      TRANSLATE_RESP = 39,

      /// <summary>
      /// ChatController Notifications
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CHAT_SESSION_PARAMETERS", Value = 64)]
      CHAT_SESSION_PARAMETERS = 64,
      /// <summary>
      /// Indications continue from 65 to 68 after CHAT_SESSION_PARAMETERS 64, well above the
      /// response range of 33 to 39.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"CHATMEMEBER_ALIAS_LIST_IND", Value = 65)]
      CHATMEMEBER_ALIAS_LIST_IND = 65,
      [global::ProtoBuf.ProtoEnum(Name = @"CHATROOM_UPDATED_IND", Value = 66)]
      CHATROOM_UPDATED_IND = 66,
      [global::ProtoBuf.ProtoEnum(Name = @"MESSAGE_IND", Value = 67)]
      MESSAGE_IND = 67,
      [global::ProtoBuf.ProtoEnum(Name = @"TRANSLATION_COMPLETE_IND", Value = 68)]
      TRANSLATION_COMPLETE_IND = 68,
      /// <summary>
      /// MESSAGE_CONF 80 stands apart from the indication block, which leaves 69 to 79 unused.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"MESSAGE_CONF", Value = 80)]
      MESSAGE_CONF = 80
    }
  
  #endregion

}

#pragma warning restore 1591
