using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BradaVan.Common.Visual.MVVM;
using bradavan.rios.chat;

namespace BradaVan.RIOS.CHWChat.Model
{
    /// <summary>
    /// A chatroom: its members, its lines and the text being typed. Send asks the owner to
    /// submit the text; the owner decides how it goes out.
    /// </summary>
    public class ChatroomVM : ViewModelBase
    {
        string m_text = "";

        public ChatroomVM(Chatroom room, IDictionary<Cmid, string> aliases)
        {
            ChatLines = new ObservableCollection<ChatMessageVM>();
            Members = new ObservableCollection<ChatroomMemberVM>();
            SendCommand = new GUIAction(x => Submit(), x => !String.IsNullOrWhiteSpace(Text), "Send");
            Update(room, aliases);
        }

        public event EventHandler<TextMessageSubmissionRequestedEventArgs> TextMessageSubmissionRequested;

        public Chatroom Room { get; private set; }

        public Crid Crid { get { return Room.crid; } }

        public string Name { get { return Room.chatroom_name; } }

        public ObservableCollection<ChatMessageVM> ChatLines { get; private set; }

        public ObservableCollection<ChatroomMemberVM> Members { get; private set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; OnPropertyChanged("Text"); }
        }

        public GUIAction SendCommand { get; private set; }

        public void Update(Chatroom room, IDictionary<Cmid, string> aliases)
        {
            Room = room;
            Members.Clear();
            foreach (var member in room.chatroom_members)
            {
                string alias;
                Members.Add(new ChatroomMemberVM(member.cmid, aliases != null && aliases.TryGetValue(member.cmid, out alias) ? alias : member.cmid.cmid_str));
            }
            OnPropertyChanged("Name");
        }

        void Submit()
        {
            var text = Text;
            Text = "";
            TextMessageSubmissionRequested?.Invoke(this, new TextMessageSubmissionRequestedEventArgs(Crid, text));
        }
    }
}
