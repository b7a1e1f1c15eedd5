using System;

namespace BradaVan.RIOS.CHWChat
{
    /// <summary>
    /// A chat PDU, serialized, for the chat module of the logon site.
    /// </summary>
    public class SendDataRequestedEventArgs : EventArgs
    {
        public SendDataRequestedEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
