using System;
using bradavan.rios.chat;

namespace BradaVan.RIOS.CHWChat.Model
{
    public class TextMessageSubmissionRequestedEventArgs : EventArgs
    {
        public TextMessageSubmissionRequestedEventArgs(Crid crid, string text)
        {
            Crid = crid;
            Text = text;
        }

        public Crid Crid { get; private set; }

        public string Text { get; private set; }
    }
}
