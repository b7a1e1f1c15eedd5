using System;
using System.Text;
using BradaVan.Common.Visual.MVVM;
using bradavan.rios.chat;

namespace BradaVan.RIOS.CHWChat.Model
{
    /// <summary>
    /// One line of a chatroom.
    /// </summary>
    public class ChatMessageVM : ViewModelBase
    {
        ChatMessageProgress m_progress;
        bool m_progressBarVisible;

        public ChatMessageVM(ChatMessage message)
        {
            Message = message;
        }

        public ChatMessage Message { get; private set; }

        public string SenderName { get; set; }

        public string Text
        {
            get { return Message.message_type == ChatMessageType.TEXT && Message.message_data != null ? Encoding.UTF8.GetString(Message.message_data) : Message.file_name; }
        }

        public DateTime Time
        {
            get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Message.timestamp).ToLocalTime(); }
        }

        public bool ProgressBarVisible
        {
            get { return m_progressBarVisible; }
            set { m_progressBarVisible = value; OnPropertyChanged("ProgressBarVisible"); }
        }

        public ChatMessageProgress MessageProgress
        {
            get { return m_progress; }
            set { m_progress = value; OnPropertyChanged("MessageProgress"); }
        }
    }
}
