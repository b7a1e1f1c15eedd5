// Chat (module ChatApplet) of the stand-in site server (see SiteServer.cs), standing in for the site's chat
// service: one room for the site holding every logged-on user, the rooms clients create, and the lines sent
// in them, which go to the room's other members and are kept for history requests; chat pictures go to the
// members they name.
using System;
using System.Collections.Generic;
using System.Linq;
using BradaVan.RIOS.CHWCommon;
using bradavan.rios.chat;

namespace RIOS.SiteServer
{
	public class ChatRooms
	{
		private readonly SiteServer server;
		private readonly Chatroom site;
		private readonly List<Chatroom> rooms = new List<Chatroom>();
		private readonly List<ChatMessage> messages = new List<ChatMessage>();

		public ChatRooms(SiteServer server)
		{
			this.server = server;
			site = new Chatroom { chatroom_name = "Site " + server.SiteID, crid = new Crid(1) };
			rooms.Add(site);
		}

		/// <summary>A user logged on: their chat identity (the user name), then the rooms as they now are.</summary>
		internal void Joined(SiteSession s)
		{
			s.SendModule(RIOSConst.MODULE_CHAT, new ChatPdu(PduType.CHAT_SESSION_PARAMETERS) { chat_session_parameters = new PduChatSessionParameters { my_cmid = new Cmid(s.UserName) } });
			Notify();
		}

		/// <summary>Every logged-on user hears of the rooms they are in; the site room holds the logged-on users.</summary>
		internal void Notify()
		{
			SiteSession[] online = server.Sessions.Where(x => x.LoggedOn).ToArray();
			lock (rooms)
			{
				site.chatroom_members.Clear();
				site.chatroom_members.AddRange(online.Select(x => x.UserName).Distinct().Select(n => new ChatroomMember { cmid = new Cmid(n) }));
				foreach (SiteSession s in online)
				{
					var ind = new PduChatroomUpdatedInd();
					ind.updated_chatrooms.AddRange(rooms.Where(r => IsMember(r, s.UserName)));
					s.SendModule(RIOSConst.MODULE_CHAT, new ChatPdu(PduType.CHATROOM_UPDATED_IND) { chatroom_updated_ind = ind });
				}
			}
		}

		private static bool IsMember(Chatroom room, string user)
		{
			return room.chatroom_members.Any(m => m.cmid.cmid_str == user);
		}

		internal void Handle(SiteSession s, ChatPdu pdu)
		{
			Chatroom room;
			lock (rooms)
			{
				switch (pdu.pdu_type)
				{
					case PduType.CREATE_CHATROOM_REQ:
						room = pdu.create_chatroom_req.chat_room;
						room.crid = new Crid(rooms.Max(r => r.crid.crid_num) + 1);
						if (!IsMember(room, s.UserName))
							room.chatroom_members.Add(new ChatroomMember { cmid = new Cmid(s.UserName) });
						rooms.Add(room);
						break;
					case PduType.ADD_CHATMEMBERS_REQ:
						room = rooms.FirstOrDefault(r => r.crid.Equals(pdu.add_chatmembers_req.crid));
						if (room == null)
							return;
						room.chatroom_members.AddRange(pdu.add_chatmembers_req.members.Where(m => !IsMember(room, m.cmid_str)).Select(m => new ChatroomMember { cmid = m }));
						break;
					case PduType.DELETE_CHATMEMBERS_REQ:
						room = rooms.FirstOrDefault(r => r.crid.Equals(pdu.delete_chatmembers_req.crid));
						if (room == null)
							return;
						room.chatroom_members.RemoveAll(m => pdu.delete_chatmembers_req.members.Contains(m.cmid));
						break;
					case PduType.SEND_MESSAGE_REQ:
						Send(s, pdu.send_message_req.message);
						return;
					case PduType.CHATROOM_HISTORY_REQ:
						var resp = new PduChatroomHistoryResp();
						List<ChatMessage> kept = messages.Where(m => m.crid.Equals(pdu.chatroom_history_req.crid)).ToList();
						resp.message.AddRange(kept.Skip(kept.Count - (int)pdu.chatroom_history_req.num_messages));
						s.SendModule(RIOSConst.MODULE_CHAT, new ChatPdu(PduType.CHATROOM_HISTORY_RESP) { chatroom_history_resp = resp });
						return;
					default:
						return;
				}
			}
			Notify();
		}

		/// <summary>
		/// A chat picture (TBSCI_ChatPicture: size, code, sender, member count, type, then the member asset ids and
		/// the image) goes as it came to the other sessions of the members it names.
		/// </summary>
		internal void Picture(SiteSession s, byte[] frame)
		{
			uint n = frame.Length >= 20 ? BitConverter.ToUInt32(frame, 12) : 0;
			var members = new List<uint>();
			for (int i = 0; i < n && 24 + i * 4 <= frame.Length; i++)
				members.Add(BitConverter.ToUInt32(frame, 20 + i * 4));
			foreach (SiteSession to in server.Sessions.Where(x => x.LoggedOn && x != s && x.AssetID != 0 && members.Contains(x.AssetID)))
				to.Send(frame);
		}

		/// <summary>A line goes to the room's other members; the sender gets a confirmation for each member reached.</summary>
		private void Send(SiteSession s, ChatMessage message)
		{
			Chatroom room = rooms.FirstOrDefault(r => r.crid.Equals(message.crid));
			if (room == null)
				return;
			messages.Add(message);
			foreach (IGrouping<string, SiteSession> member in server.Sessions.Where(x => x.LoggedOn && x.UserName != s.UserName && IsMember(room, x.UserName)).GroupBy(x => x.UserName))
			{
				foreach (SiteSession to in member)
					to.SendModule(RIOSConst.MODULE_CHAT, new ChatPdu(PduType.MESSAGE_IND) { message_ind = new PduMessageInd { message = message } });
				s.SendModule(RIOSConst.MODULE_CHAT, new ChatPdu(PduType.MESSAGE_CONF) { message_conf = new PduMessageConf { message_id = message.message_id, timestamp = message.timestamp, crid = message.crid, receiver_cmid = new Cmid(member.Key) } });
			}
		}
	}
}
