using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWChat.Model;
using BradaVan.RIOS.CHWCommon.Assets;
using bradavan.rios.chat;
using ProtoBuf;

namespace BradaVan.RIOS.CHWChat
{
    /// <summary>
    /// The client side of the chat module: keeps the chatrooms the server reports, files incoming
    /// lines into them and sends what the user types as SEND_MESSAGE_REQ, marking the line when the
    /// server confirms it. PDUs go out through SendDataRequested.
    /// </summary>
    public class ChatController : ViewModelBase
    {
        const string ls = "ChatController";

        readonly IAssetRepository m_allAssets;
        readonly Dictionary<Cmid, string> m_aliases = new Dictionary<Cmid, string>();
        ChatroomVM m_selectedChatroom;

        public ChatController(IAssetRepository allAssets)
        {
            m_allAssets = allAssets;
            Chatrooms = new ObservableCollection<ChatroomVM>();
        }

        public event EventHandler<SendDataRequestedEventArgs> SendDataRequested;

        public Cmid MyCmid { get; private set; }

        public ObservableCollection<ChatroomVM> Chatrooms { get; private set; }

        public ChatroomVM SelectedChatroom
        {
            get { return m_selectedChatroom; }
            set { m_selectedChatroom = value; OnPropertyChanged("SelectedChatroom"); }
        }

        public void ProcessPdu(byte[] data)
        {
            ChatPdu pdu;
            try {
                pdu = Serializer.Deserialize<ChatPdu>(new MemoryStream(data));
            } catch (Exception e) {
                Log.WriteException(ls, e);
                return;
            }

            switch (pdu.pdu_type) {
                case PduType.CHAT_SESSION_PARAMETERS:
                    MyCmid = pdu.chat_session_parameters.my_cmid;
                    break;
                case PduType.CHATMEMEBER_ALIAS_LIST_IND:
                    foreach (var alias in pdu.chat_member_alias_list_ind.alias_list)
                        m_aliases[alias.cmid] = alias.alias;
                    foreach (var room in Chatrooms)
                        room.Update(room.Room, m_aliases);
                    break;
                case PduType.CHATROOM_UPDATED_IND:
                    foreach (var room in pdu.chatroom_updated_ind.updated_chatrooms) {
                        var vm = FindChatroom(room.crid);
                        if (vm != null) {
                            vm.Update(room, m_aliases);
                        } else {
                            vm = new ChatroomVM(room, m_aliases);
                            vm.TextMessageSubmissionRequested += Chatroom_TextMessageSubmissionRequested;
                            Chatrooms.Add(vm);
                            if (SelectedChatroom == null)
                                SelectedChatroom = vm;
                        }
                    }
                    break;
                case PduType.MESSAGE_IND:
                    AddLine(pdu.message_ind.message);
                    break;
                case PduType.CHATROOM_HISTORY_RESP:
                    foreach (var message in pdu.chatroom_history_resp.message)
                        AddLine(message);
                    break;
                case PduType.MESSAGE_CONF: {
                        var room = FindChatroom(pdu.message_conf.crid);
                        var line = room?.ChatLines.FirstOrDefault(l => l.Message.message_id.SequenceEqual(pdu.message_conf.message_id));
                        if (line != null) {
                            line.ProgressBarVisible = false;
                            line.MessageProgress = ChatMessageProgress.SendOk;
                        }
                        break;
                    }
                default:
                    Log.WriteDebug(ls, "Chat PDU not handled: " + pdu.pdu_type);
                    break;
            }
        }

        public void ToggleChatWindow()
        {
            Window_Chat.Toggle(this);
        }

        ChatroomVM FindChatroom(Crid crid)
        {
            return Chatrooms.FirstOrDefault(r => r.Crid.Equals(crid));
        }

        void AddLine(ChatMessage message)
        {
            var room = FindChatroom(message.crid);
            if (room == null || room.ChatLines.Any(l => l.Message.message_id.SequenceEqual(message.message_id)))
                return;
            string alias;
            var line = new ChatMessageVM(message);
            line.SenderName = m_aliases.TryGetValue(message.senderCmid, out alias) ? alias : message.senderCmid.cmid_str;
            line.MessageProgress = ChatMessageProgress.response;
            room.ChatLines.Add(line);
        }

        void Chatroom_TextMessageSubmissionRequested(object sender, TextMessageSubmissionRequestedEventArgs e)
        {
            var message = new ChatMessage {
                message_id = Guid.NewGuid().ToByteArray(),
                message_type = ChatMessageType.TEXT,
                message_data = Encoding.UTF8.GetBytes(e.Text),
                crid = e.Crid,
                timestamp = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
                senderCmid = MyCmid
            };
            var line = new ChatMessageVM(message) { SenderName = "Me", ProgressBarVisible = true, MessageProgress = ChatMessageProgress.Sending };
            ((ChatroomVM)sender).ChatLines.Add(line);

            var pdu = new ChatPdu(PduType.SEND_MESSAGE_REQ) { send_message_req = new PduSendMessageReq { message = message } };
            var ms = new MemoryStream();
            Serializer.Serialize(ms, pdu);
            SendDataRequested?.Invoke(this, new SendDataRequestedEventArgs(ms.ToArray()));
        }
    }
}
