using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BradaVan.RIOS.CHWChat;
using BradaVan.RIOS.CHWChat.Model;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.RSCP;
using bradavan.rios.chat;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    [Collection("Site")]
    public class ChatTests
    {
        static byte[] Bytes(ChatPdu pdu)
        {
            var ms = new MemoryStream();
            Serializer.Serialize(ms, pdu);
            return ms.ToArray();
        }

        static ChatController ControllerWithRoom()
        {
            var chat = new ChatController(null);
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.CHAT_SESSION_PARAMETERS) { chat_session_parameters = new PduChatSessionParameters { my_cmid = new Cmid("alice") } }));
            var room = new Chatroom { chatroom_name = "Ops", crid = new Crid(7) };
            room.chatroom_members.Add(new ChatroomMember { cmid = new Cmid("alice") });
            room.chatroom_members.Add(new ChatroomMember { cmid = new Cmid("bob") });
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.CHATROOM_UPDATED_IND) { chatroom_updated_ind = new PduChatroomUpdatedInd { updated_chatrooms = { room } } }));
            return chat;
        }

        [Fact]
        public void TypedLineGoesOutAndIsMarkedWhenTheServerConfirmsIt()
        {
            var chat = ControllerWithRoom();
            byte[] sent = null;
            chat.SendDataRequested += (s, e) => sent = e.Data;
            var room = chat.SelectedChatroom;

            room.Text = "hello";
            room.SendCommand.Execute(null);

            var req = Serializer.Deserialize<ChatPdu>(new MemoryStream(sent));
            Assert.Equal(PduType.SEND_MESSAGE_REQ, req.pdu_type);
            Assert.Equal("hello", Encoding.UTF8.GetString(req.send_message_req.message.message_data));
            Assert.Equal(7u, req.send_message_req.message.crid.crid_num);
            Assert.Equal("alice", req.send_message_req.message.senderCmid.cmid_str);
            var line = room.ChatLines.Single();
            Assert.Equal(ChatMessageProgress.Sending, line.MessageProgress);

            chat.ProcessPdu(Bytes(new ChatPdu(PduType.MESSAGE_CONF) { message_conf = new PduMessageConf { message_id = req.send_message_req.message.message_id, crid = new Crid(7), receiver_cmid = new Cmid("bob") } }));
            Assert.Equal(ChatMessageProgress.SendOk, line.MessageProgress);
            Assert.False(line.ProgressBarVisible);
        }

        [Fact]
        public void IncomingLinesLandInTheirRoomUnderTheSendersAliasAndUnknownRoomsAreDropped()
        {
            var chat = ControllerWithRoom();
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.CHATMEMEBER_ALIAS_LIST_IND) { chat_member_alias_list_ind = new PduChatMemberAliasListInd { alias_list = { new ChatmemberAlias { cmid = new Cmid("bob"), alias = "Bob B." } } } }));
            var msg = new ChatMessage { message_id = new byte[] { 1 }, message_type = ChatMessageType.TEXT, message_data = Encoding.UTF8.GetBytes("hi"), crid = new Crid(7), senderCmid = new Cmid("bob") };
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.MESSAGE_IND) { message_ind = new PduMessageInd { message = msg } }));
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.MESSAGE_IND) { message_ind = new PduMessageInd { message = msg } }));
            msg.crid = new Crid(99);
            chat.ProcessPdu(Bytes(new ChatPdu(PduType.MESSAGE_IND) { message_ind = new PduMessageInd { message = msg } }));

            var line = chat.SelectedChatroom.ChatLines.Single();
            Assert.Equal("hi", line.Text);
            Assert.Equal("Bob B.", line.SenderName);
            Assert.Contains(chat.SelectedChatroom.Members, m => m.Name == "Bob B.");
        }

        // A client logged on to the site with its ChatController wired as App wires it: what the controller
        // sends goes to the site's chat module (chat_SendDataRequested), what that module sends goes to ProcessPdu.
        static ChatController ChatClient(SiteRig rig, string user, string password, out RIOSSiteClient site)
        {
            var chat = new ChatController(null);
            site = rig.LogOn(user, password, (module, data) =>
            {
                if (module == (uint)ENumBSCIModule.ChatApplet)
                    chat.ProcessPdu(data);
            });
            var sc = site;
            chat.SendDataRequested += (s, e) => sc.SendModuleMessage(e.Data, (uint)ENumBSCIModule.ChatApplet);
            return chat;
        }

        [Fact]
        public void LineTypedOnOneClientReachesTheOtherThroughTheSiteAndIsConfirmed()
        {
            using (var rig = new SiteRig())
            {
                RIOSSiteClient site;
                var alice = ChatClient(rig, "alice", "secret", out site);
                var bob = ChatClient(rig, "bob", "pw", out site);
                Assert.True(rig.Ui.Pump(() => alice.SelectedChatroom != null && alice.SelectedChatroom.Members.Count == 2 && bob.SelectedChatroom != null));
                Assert.Equal("alice", alice.MyCmid.cmid_str);

                var room = alice.SelectedChatroom;
                room.Text = "hello";
                room.SendCommand.Execute(null);

                Assert.True(rig.Ui.Pump(() => bob.SelectedChatroom.ChatLines.Count == 1 && room.ChatLines.Single().MessageProgress == ChatMessageProgress.SendOk));
                var line = bob.SelectedChatroom.ChatLines.Single();
                Assert.Equal("hello", line.Text);
                Assert.Equal("alice", line.SenderName);

                // A user who logs on later gets the room's earlier lines on asking for its history.
                var carol = ChatClient(rig, "carol", "pw3", out site);
                Assert.True(rig.Ui.Pump(() => carol.SelectedChatroom != null));
                site.SendModuleMessage(Bytes(new ChatPdu(PduType.CHATROOM_HISTORY_REQ) { chatroom_history_req = new PduChatroomHistoryReq { crid = room.Crid, num_messages = 10 } }), (uint)ENumBSCIModule.ChatApplet);
                Assert.True(rig.Ui.Pump(() => carol.SelectedChatroom.ChatLines.Count == 1));
                Assert.Equal("hello", carol.SelectedChatroom.ChatLines[0].Text);
            }
        }
    }
}
