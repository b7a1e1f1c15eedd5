/*
 * Defines the chat protocol's protocol buffer messages, mapped to fixed field tags through
 * protobuf-net attributes. ChatPdu is the envelope. It holds a required pdu_type plus one optional
 * slot for each kind of request, indication, confirmation or response, and shared crid, message_id
 * and session-parameter fields. The other classes are the messages that go into those slots. Each
 * class keeps its values in private fields behind properties whose setters raise PropertyChanged,
 * while repeated fields are get-only lists created with the object; each also keeps a protobuf-net
 * extension store, so unknown fields survive a decode and re-encode.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace bradavan.rios.chat
{
    /// <summary>
    /// Implementation of ChatPdu according to the protocol buffer <a href="https://developers.google.com/protocol-buffers/">interface class IExtensible</a>
    /// Each new ChatPdu shall have next PduID from the Pdu_type field and shall have the field left as NULL if it is not defined by the Pdu_type
    /// For Example - Pdu_type = PDU_TYPE_SEND_GROUP_TEXT_REQ so only the fields associated with it are populated.
    /// Rest are left at null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ChatPdu")]
    public class ChatPdu : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {

        /// <summary>
        /// It has no ProtoMember attribute, so protobuf-net never writes or reads it and the value
        /// exists only in the local object. The typed constructor sets it to 3 and the
        /// parameterless one leaves it at 0.
        /// </summary>
        public int RetriesLeft { get; set; }

        /// <summary>
        /// Leaves pdu_type at the enum's default value and RetriesLeft at 0. Every sub-message slot
        /// stays null until it is assigned.
        /// </summary>
        public ChatPdu()
        {
        }

        /// <summary>
        /// Sets only the type and the retry count. The caller must still assign the sub-message
        /// that matches pduType, because nothing here creates it or checks that it is present.
        /// </summary>
        public ChatPdu(PduType pduType)
        {
            // This goes through the property setter, so OnPropertyChanged runs. No handler can be
            // attached yet inside the constructor, so the event reaches no listener.
            this.pdu_type = pduType;
            // Assigning RetriesLeft never raises PropertyChanged, so subscribers to this PDU do
            // not see retry counts change.
            this.RetriesLeft = 3;
        }



        /// <summary>
        /// Backing field for the required tag 1. It accepts any enum value, with no check that the
        /// value matches which slots are filled.
        /// </summary>
        private bradavan.rios.chat.PduType _pdu_type;
        /// <summary>
        /// Each slot starts as null, the default of a reference type. That matches the rule in the
        /// class summary that fields not used by the pdu_type stay null.
        /// </summary>
        private bradavan.rios.chat.PduCreateChatroomReq _create_chatroom_req = default(bradavan.rios.chat.PduCreateChatroomReq);
        private bradavan.rios.chat.PduDeleteChatroomReq _delete_chatroom_req = default(bradavan.rios.chat.PduDeleteChatroomReq);
        private bradavan.rios.chat.PduAddChatMembersReq _add_chatmembers_req = default(bradavan.rios.chat.PduAddChatMembersReq);
        private bradavan.rios.chat.PduDeleteChatMembersReq _delete_chatmembers_req = default(bradavan.rios.chat.PduDeleteChatMembersReq);
        private bradavan.rios.chat.PduSendMessageReq _send_message_req = default(bradavan.rios.chat.PduSendMessageReq);
        private bradavan.rios.chat.PduChatroomHistoryReq _chatroom_history_req = default(bradavan.rios.chat.PduChatroomHistoryReq);
        private bradavan.rios.chat.PduTranslateReq _translate_req = default(bradavan.rios.chat.PduTranslateReq);
        private bradavan.rios.chat.PduChatMemberAliasListInd _chat_member_alias_list_ind = default(bradavan.rios.chat.PduChatMemberAliasListInd);
        private bradavan.rios.chat.PduChatroomUpdatedInd _chatroom_updated_ind = default(bradavan.rios.chat.PduChatroomUpdatedInd);
        private bradavan.rios.chat.PduMessageInd _message_ind = default(bradavan.rios.chat.PduMessageInd);
        private bradavan.rios.chat.PduTranslationCompleteInd _translation_complete_ind = default(bradavan.rios.chat.PduTranslationCompleteInd);
        private bradavan.rios.chat.PduMessageConf _message_conf = default(bradavan.rios.chat.PduMessageConf);
        private bradavan.rios.chat.PduChatroomHistoryResp _chatroom_history_resp = default(bradavan.rios.chat.PduChatroomHistoryResp);
        private bradavan.rios.chat.PduChatSessionParameters _chat_session_parameters = default(bradavan.rios.chat.PduChatSessionParameters);
        private bradavan.rios.chat.Crid _crid = default(bradavan.rios.chat.Crid);
        /// <summary>
        /// The array is stored and returned by reference, so nothing here copies it on the way in
        /// or out.
        /// </summary>
        private byte[] _message_id = default(byte[]);
        /// <summary>
        /// Store for fields protobuf-net meets during decoding that have no ProtoMember in this
        /// class. It stays null until GetExtensionObject is asked to create it.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;


        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it equals the enum default, so
        /// every encoded ChatPdu carries a type. TwosComplement writes the enum's integer as a
        /// plain varint; a value of 5, for example, takes one byte.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"pdu_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public bradavan.rios.chat.PduType pdu_type
        {
            get { return _pdu_type; }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one. Every setter in this file follows the same pattern.
            set { _pdu_type = value; OnPropertyChanged("pdu_type"); }
        }
        /// <summary>
        /// Request slots use tags 10 to 16, indications 30 to 33, the confirmation and response 40
        /// and 41, and shared fields 50 to 52. These numbers and names are the wire contract, so
        /// renumbering breaks decoding with any peer built from the same definition. With
        /// DefaultValue(null), an unset slot adds no bytes.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"create_chatroom_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduCreateChatroomReq create_chatroom_req
        {
            get { return _create_chatroom_req; }
            // Setting one slot does not clear the others. If code fills several, all of them are
            // encoded and the receiver sees them all.
            set { _create_chatroom_req = value; OnPropertyChanged("create_chatroom_req"); }
        }
        [ProtoMember(11, IsRequired = false, Name = @"delete_chatroom_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduDeleteChatroomReq delete_chatroom_req
        {
            get { return _delete_chatroom_req; }
            set { _delete_chatroom_req = value; OnPropertyChanged("delete_chatroom_req"); }
        }
        [ProtoMember(12, IsRequired = false, Name = @"add_chatmembers_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduAddChatMembersReq add_chatmembers_req
        {
            get { return _add_chatmembers_req; }
            set { _add_chatmembers_req = value; OnPropertyChanged("add_chatmembers_req"); }
        }
        [ProtoMember(13, IsRequired = false, Name = @"delete_chatmembers_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduDeleteChatMembersReq delete_chatmembers_req
        {
            get { return _delete_chatmembers_req; }
            set { _delete_chatmembers_req = value; OnPropertyChanged("delete_chatmembers_req"); }
        }
        /// <summary>
        /// This slot and message_ind at tag 32 both wrap the ChatMessage type, one in
        /// PduSendMessageReq and one in PduMessageInd.
        /// </summary>
        [ProtoMember(14, IsRequired = false, Name = @"send_message_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduSendMessageReq send_message_req
        {
            get { return _send_message_req; }
            set { _send_message_req = value; OnPropertyChanged("send_message_req"); }
        }
        [ProtoMember(15, IsRequired = false, Name = @"chatroom_history_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduChatroomHistoryReq chatroom_history_req
        {
            get { return _chatroom_history_req; }
            set { _chatroom_history_req = value; OnPropertyChanged("chatroom_history_req"); }
        }
        /// <summary>
        /// This slot and translation_complete_ind at tag 33 both carry a string id. Nothing in
        /// these classes links the two, so any pairing of a result with its request is done by the
        /// code that handles them.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"translate_req", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduTranslateReq translate_req
        {
            get { return _translate_req; }
            set { _translate_req = value; OnPropertyChanged("translate_req"); }
        }
        [ProtoMember(30, IsRequired = false, Name = @"chat_member_alias_list_ind", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduChatMemberAliasListInd chat_member_alias_list_ind
        {
            get { return _chat_member_alias_list_ind; }
            set { _chat_member_alias_list_ind = value; OnPropertyChanged("chat_member_alias_list_ind"); }
        }
        [ProtoMember(31, IsRequired = false, Name = @"chatroom_updated_ind", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduChatroomUpdatedInd chatroom_updated_ind
        {
            get { return _chatroom_updated_ind; }
            set { _chatroom_updated_ind = value; OnPropertyChanged("chatroom_updated_ind"); }
        }
        [ProtoMember(32, IsRequired = false, Name = @"message_ind", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduMessageInd message_ind
        {
            get { return _message_ind; }
            set { _message_ind = value; OnPropertyChanged("message_ind"); }
        }
        [ProtoMember(33, IsRequired = false, Name = @"translation_complete_ind", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduTranslationCompleteInd translation_complete_ind
        {
            get { return _translation_complete_ind; }
            set { _translation_complete_ind = value; OnPropertyChanged("translation_complete_ind"); }
        }
        /// <summary>
        /// PduMessageConf holds its own required crid and message_id, separate from the optional
        /// envelope-level crid at 51 and message_id at 52. This class keeps no link between the two
        /// copies.
        /// </summary>
        [ProtoMember(40, IsRequired = false, Name = @"message_conf", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduMessageConf message_conf
        {
            get { return _message_conf; }
            set { _message_conf = value; OnPropertyChanged("message_conf"); }
        }
        [ProtoMember(41, IsRequired = false, Name = @"chatroom_history_resp", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduChatroomHistoryResp chatroom_history_resp
        {
            get { return _chatroom_history_resp; }
            set { _chatroom_history_resp = value; OnPropertyChanged("chatroom_history_resp"); }
        }

        /// <summary>
        /// Contains information about CMID of requesting endp.
        /// </summary>
        [ProtoMember(50, IsRequired = false, Name = @"chat_session_parameters", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.PduChatSessionParameters chat_session_parameters
        {
            get { return _chat_session_parameters; }
            set { _chat_session_parameters = value; OnPropertyChanged("chat_session_parameters"); }
        }
        /// <summary>
        /// The envelope-level room identifier. It is optional, and null leaves it off the wire.
        /// </summary>
        [ProtoMember(51, IsRequired = false, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }

        /// <summary>
        /// This is a 2 part message id. The crid portion followed by an unique integer for that given crid.
        /// </summary>
        [ProtoMember(52, IsRequired = false, Name = @"message_id", DataFormat = ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public byte[] message_id
        {
            // Returns the stored array itself, so writing into its bytes changes the PDU without
            // raising PropertyChanged.
            get { return _message_id; }
            set { _message_id = value; OnPropertyChanged("message_id"); }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Each class declares its own event. Event handlers are not ProtoMembers, so they are
        /// never encoded.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check. A handler removed by
            // another thread between the check and the call then cannot cause a
            // NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The property name comes from a string literal in each setter. If a property is
                // renamed without updating its literal, subscribers keep watching a name that no
                // longer fires.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Explicit IExtensible member called by protobuf-net. With createIfMissing true, it
        /// creates the store in extensionObject and reuses it on later calls; with false, it can
        /// return null when no unknown fields were kept. Because the member is explicit, other code
        /// must cast to IExtensible to reach it.
        /// </summary>
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passing the field by ref lets the helper assign a newly created store back into this
            // instance.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// Carries one ChatMessage as the body of an indication, placed in ChatPdu.message_ind at tag
    /// 32.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduMessageInd")]
    public class PduMessageInd : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.ChatMessage _message;
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag numbering restarts at 1 inside each message, independent of the envelope's tags.
        /// Because the field is required, a ChatPdu holding this indication always carries a
        /// message field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"message", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.ChatMessage message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("message"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Confirmation placed in ChatPdu.message_conf at tag 40. All four of its fields are marked
    /// required.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduMessageConf")]
    public class PduMessageConf : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Raw bytes of the confirmed message's id, stored by reference like the envelope's
        /// message_id.
        /// </summary>
        private byte[] _message_id;
        private uint _timestamp;
        private bradavan.rios.chat.Crid _crid;
        private bradavan.rios.chat.Cmid _receiver_cmid;
        private ProtoBuf.IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"message_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public byte[] message_id
        {
            get { return _message_id; }
            set { _message_id = value; OnPropertyChanged("message_id"); }
        }
        /// <summary>
        /// A uint written as a plain unsigned varint. Being required, a value of 0 is still
        /// written; 300, for example, takes two bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"timestamp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; OnPropertyChanged("timestamp"); }
        }
        [ProtoMember(3, IsRequired = true, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }
        /// <summary>
        /// Tag 4 carries the receiver's Cmid, the same type PduChatSessionParameters uses for
        /// my_cmid.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"receiver_cmid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Cmid receiver_cmid
        {
            get { return _receiver_cmid; }
            set { _receiver_cmid = value; OnPropertyChanged("receiver_cmid"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body placed in ChatPdu.send_message_req at tag 14, wrapping the message to send.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduSendMessageReq")]
    public class PduSendMessageReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.ChatMessage _message;
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Required tag 1, the same layout as PduMessageInd, so the two differ on the wire only by
        /// the envelope tag that holds them.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"message", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.ChatMessage message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("message"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Indication placed at tag 30 that carries only a repeated list of ChatmemberAlias entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduChatMemberAliasListInd")]
    public class PduChatMemberAliasListInd : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Readonly and created with the object, so alias_list is never null, even after decoding a
        /// message with no entries.
        /// </summary>
        private readonly System.Collections.Generic.List<bradavan.rios.chat.ChatmemberAlias> _alias_list = new System.Collections.Generic.List<bradavan.rios.chat.ChatmemberAlias>();



        /// <summary>
        /// A repeated field with no IsRequired. An empty list writes nothing, and decoding such a
        /// message leaves the list empty; entries keep their order on the wire.
        /// </summary>
        [ProtoMember(1, Name = @"alias_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<bradavan.rios.chat.ChatmemberAlias> alias_list
        {
            // There is no setter, so the list cannot be replaced. Decoding fills it through this
            // getter, and adding or removing items raises no PropertyChanged.
            get { return _alias_list; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body at tag 10 that sends a whole Chatroom object rather than only an identifier.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduCreateChatroomReq")]
    public class PduCreateChatroomReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Chatroom _chat_room;
        private ProtoBuf.IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"chat_room", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Chatroom chat_room
        {
            get { return _chat_room; }
            set { _chat_room = value; OnPropertyChanged("chat_room"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body at tag 15 asking for a room's past messages, identified by crid, with a message
    /// count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduChatroomHistoryReq")]
    public class PduChatroomHistoryReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Crid _crid;
        private uint _num_messages;
        private ProtoBuf.IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }
        /// <summary>
        /// A required uint, so a count of 0 is still sent explicitly. How the receiver treats 0 or
        /// counts beyond the stored history is not set here.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"num_messages", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint num_messages
        {
            get { return _num_messages; }
            set { _num_messages = value; OnPropertyChanged("num_messages"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Response body at tag 41 that returns history as a repeated list of ChatMessage.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduChatroomHistoryResp")]
    public class PduChatroomHistoryResp : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Created with the object and never replaced, so message is an empty list rather than null
        /// when the response has no entries.
        /// </summary>
        private readonly System.Collections.Generic.List<bradavan.rios.chat.ChatMessage> _message = new System.Collections.Generic.List<bradavan.rios.chat.ChatMessage>();



        /// <summary>
        /// The property name is singular but holds a repeated list. Entries arrive in the order
        /// they were encoded.
        /// </summary>
        [ProtoMember(1, Name = @"message", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<bradavan.rios.chat.ChatMessage> message
        {
            get { return _message; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body at tag 11 that names the room to delete by its Crid alone.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduDeleteChatroomReq")]
    public class PduDeleteChatroomReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Crid _crid;
        private ProtoBuf.IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body at tag 12 that adds members to the room given by crid.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduAddChatMembersReq")]
    public class PduAddChatMembersReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Crid _crid;
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list does not remove duplicates. The same Cmid added twice is encoded twice, and any
        /// handling of that is up to the receiver.
        /// </summary>
        private readonly System.Collections.Generic.List<bradavan.rios.chat.Cmid> _members = new System.Collections.Generic.List<bradavan.rios.chat.Cmid>();
        [ProtoMember(1, IsRequired = true, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }


        /// <summary>
        /// Repeated, without IsRequired, so a request with an empty members list still encodes,
        /// carrying only crid.
        /// </summary>
        [ProtoMember(2, Name = @"members", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<bradavan.rios.chat.Cmid> members
        {
            get { return _members; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same shape as PduAddChatMembersReq. On the wire the two are told apart only by the envelope
    /// tag (13 here, 12 there) and by pdu_type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduDeleteChatMembersReq")]
    public class PduDeleteChatMembersReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Crid _crid;
        private ProtoBuf.IExtension extensionObject;
        private readonly System.Collections.Generic.List<bradavan.rios.chat.Cmid> _members = new System.Collections.Generic.List<bradavan.rios.chat.Cmid>();
        [ProtoMember(1, IsRequired = true, Name = @"crid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Crid crid
        {
            get { return _crid; }
            set { _crid = value; OnPropertyChanged("crid"); }
        }


        /// <summary>
        /// Decoding adds members through this getter into the list created by the field
        /// initializer.
        /// </summary>
        [ProtoMember(2, Name = @"members", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<bradavan.rios.chat.Cmid> members
        {
            get { return _members; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Envelope field at tag 50 that names the sender's own Cmid.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduChatSessionParameters")]
    public class PduChatSessionParameters : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private bradavan.rios.chat.Cmid _my_cmid;
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Required, so any ChatPdu that includes session parameters always carries my_cmid.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"my_cmid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bradavan.rios.chat.Cmid my_cmid
        {
            get { return _my_cmid; }
            set { _my_cmid = value; OnPropertyChanged("my_cmid"); }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Indication at tag 31 that carries a repeated list of Chatroom objects.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduChatroomUpdatedInd")]
    public class PduChatroomUpdatedInd : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Never null. A decoded indication with no rooms yields an empty list rather than a
        /// missing one.
        /// </summary>
        private readonly System.Collections.Generic.List<bradavan.rios.chat.Chatroom> _updated_chatrooms = new System.Collections.Generic.List<bradavan.rios.chat.Chatroom>();



        [ProtoMember(1, Name = @"updated_chatrooms", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<bradavan.rios.chat.Chatroom> updated_chatrooms
        {
            get { return _updated_chatrooms; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request body at tag 16 that asks for text to be translated. All four string fields are
    /// marked required.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduTranslateReq")]
    public class PduTranslateReq : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private string _id;
        private string _text;
        private string _source_language;
        private string _target_language;


        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Caller-chosen string id. It has the same tag number and type as
        /// PduTranslationCompleteInd.id, so a handler can compare the two directly.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("id"); }
        }
        [ProtoMember(2, IsRequired = true, Name = @"text", DataFormat = ProtoBuf.DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; OnPropertyChanged("text"); }
        }
        /// <summary>
        /// Source and target languages are plain strings. Their format is not checked by this
        /// class.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"source_language", DataFormat = ProtoBuf.DataFormat.Default)]
        public string source_language
        {
            get { return _source_language; }
            set { _source_language = value; OnPropertyChanged("source_language"); }
        }
        [ProtoMember(4, IsRequired = true, Name = @"target_language", DataFormat = ProtoBuf.DataFormat.Default)]
        public string target_language
        {
            get { return _target_language; }
            set { _target_language = value; OnPropertyChanged("target_language"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Indication at tag 33 that returns translated text together with a string id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PduTranslationCompleteInd")]
    public class PduTranslationCompleteInd : global::ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private string _id;
        private string _translated_text;
        private ProtoBuf.IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("id"); }
        }
        /// <summary>
        /// Required tag 2 holding the result text. It sits beside id, which shares its tag and type
        /// with PduTranslateReq.id.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"translated_text", DataFormat = ProtoBuf.DataFormat.Default)]
        public string translated_text
        {
            get { return _translated_text; }
            set { _translated_text = value; OnPropertyChanged("translated_text"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Same helper as in every other class here, so each message keeps its own separate
            // store of unknown fields.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
