/*
 * Converts single messages between byte arrays and message objects, and rebuilds whole messages
 * from a byte stream that may split or join them. Byte 1 of a message picks a registered
 * sub-protocol and byte 2 the message type within it, in both Decode and Encode. DecodeStream
 * keeps a partial header and body in fields across calls. It decodes each message once it is
 * complete and queues it, then raises NewXMMessage for every queued message if a handler is
 * attached.
 */
namespace BradaVan.ADACS.XMOT
{
    using System;
    using System.Collections.Generic;

    public class NewXMMessageEventArgs : EventArgs
    {
        public XMBase Message;
        /// <summary>
        /// Left at 0 by the one-argument constructor, which is the one DecodeStream uses.
        /// </summary>
        public uint CID;

        public NewXMMessageEventArgs(XMBase message) { Message = message; }

        public NewXMMessageEventArgs(XMBase message, uint cid)
        {
            Message = message;
            CID = cid;
        }
    }

    public class XMPrintOptions
    {
        public int Indent;
    }

    public class XMCodec
    {
        #region Fields
        /// <summary>
        /// Keyed by sub-protocol ID; Dictionary.Add throws if a second protocol has the same ID.
        /// </summary>
        private Dictionary<byte, XMSubProtocol> m_protocols = new Dictionary<byte, XMSubProtocol>();

        /// <summary>
        /// Stream state: m_dsOfs counts the bytes received of the current message (0 means waiting
        /// for a start byte), m_dsSize is the body length from the header, and m_dsMsg holds header
        /// plus body.
        /// </summary>
        private byte[] m_dsHeader = new byte[6];
        private byte[] m_dsMsg;
        private int m_dsOfs;
        private int m_dsSize;

        /// <summary>
        /// Messages decoded in one DecodeStream call wait here for the handler; if none is attached
        /// they stay queued for a later call.
        /// </summary>
        private Queue<NewXMMessageEventArgs> m_events = new Queue<NewXMMessageEventArgs>();
        #endregion

        #region API
        public event NewXMMessageDelegate NewXMMessage;

        public void AddSubProtocol(XMSubProtocol protocol) { m_protocols.Add((byte)protocol.SubProtocolID, protocol); }

        public XMBase Decode(byte[] data)
        {
            // Bytes 1 and 2 are read below, so at least three bytes are needed.
            if (data.Length < 3)
                throw new XMException("Invalid data length");
            XMSubProtocol protocol;
            // A missing key makes the indexer throw, which is rethrown as an XMException naming
            // the ID.
            try { protocol = m_protocols[data[1]]; }
            catch { throw new XMException(string.Format("Unknown subProtocolID ({0})", data[1])); }
            var xm = protocol.GenerateXM(data[2]);
            xm.Decode(data);
            return xm;
        }

        public byte[] Encode(XMBase xm)
        {
            var bytes = xm.Encode();
            foreach (var p in m_protocols.Values)
            {
                // The first protocol whose map holds the message's runtime type wins, and its
                // index in the map becomes the ID written into byte 2.
                for (byte id = 0; id < p.MessageMap.Count; id++)
                    if (p.MessageMap[id] == xm.GetType())
                    {
                        bytes[1] = (byte)p.SubProtocolID;
                        bytes[2] = id;
                        return bytes;
                    }
            }
            throw new XMException("message or protocol not recognized");
        }

        public void DecodeStream(byte[] data, int size, int offset)
        {
            while (offset < size)
            {
                if (m_dsOfs == 0)
                {
                    // Only checked between messages: a byte with the top bit set is skipped, one
                    // with 0x40 set aborts, and any other byte starts a new header.
                    if ((data[offset] & 0x80) == 0x80) // DLE DX, control byte
                        offset++;
                    else if ((data[offset] & 0x40) == 0x40)
                        throw new Exception("COMPRESSED MESSAGE NOT IMPLEMENTED IN THIS VERSION");
                    else
                    {
                        m_dsHeader[0] = data[offset++];
                        m_dsOfs++;
                    }
                }
                else if (m_dsOfs < 6)
                {
                    m_dsHeader[m_dsOfs++] = data[offset++];
                    if (m_dsOfs == 6)
                    {
                        // Bytes 3 to 5 are a little-endian 24-bit body length; for example
                        // 0x10,0x00,0x00 gives 16, so the buffer grows to 22 bytes.
                        m_dsSize = (m_dsHeader[5] << 16) + (m_dsHeader[4] << 8) + m_dsHeader[3];
                        Array.Resize(ref m_dsMsg, m_dsSize + 6);
                        // Copiamos la cabecera al inicio del mensaje que estamos generando
                        m_dsHeader.CopyTo(m_dsMsg, 0);
                        // A zero-length body never reaches the body branch below, so a header-only
                        // message is decoded here.
                        if (m_dsSize == 0)
                        {
                            XMBase xm;
                            // The finally resets the state even when Decode throws, so the next
                            // byte starts a new message; the exception still leaves this call, and
                            // no queued event is raised.
                            try { xm = Decode(m_dsMsg); }
                            finally { m_dsOfs = 0; }
                            m_events.Enqueue(new NewXMMessageEventArgs(xm));
                        }
                    }
                }
                else
                {
                    m_dsMsg[m_dsOfs++] = data[offset++];
                    if (m_dsOfs == m_dsSize + 6)
                    {
                        XMBase xm;
                        try { xm = Decode(m_dsMsg); }
                        finally { m_dsOfs = 0; }
                        m_events.Enqueue(new NewXMMessageEventArgs(xm));
                    }
                }
            }

            if (NewXMMessage != null)
                while (m_events.Count > 0)
                {
                    var e = m_events.Dequeue();
                    NewXMMessage(this, e);
                }
        }

        /// <summary>
        /// Drops any partial message, so the next byte is treated as a possible start byte.
        /// </summary>
        public void Reset() { m_dsOfs = 0; }
        #endregion
    }
}
