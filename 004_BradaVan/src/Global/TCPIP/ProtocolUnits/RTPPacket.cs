using System;
using System.IO;

namespace BradaVan.Global.TCPIP.ProtocolUnits
{
	/// <summary>The payload bytes of an RTP packet.</summary>
	public class RTPPayloadData
	{
		public RTPPayloadData(byte[] data)
		{
			Data = data;
		}

		public byte[] Data { get; private set; }
	}

	/// <summary>
	/// An RTP packet (RFC 3550) read from its bytes: the 12-byte header, CSRC list and header
	/// extension are skipped, and padding is taken off the payload.
	/// </summary>
	public class RTPPacket
	{
		/// <exception cref="InvalidDataException">The packet is shorter than its headers say.</exception>
		public RTPPacket(byte[] buffer)
		{
			if (buffer.Length < 12)
				throw new InvalidDataException("RTP packet shorter than its header");
			int pos = 12 + 4 * (buffer[0] & 0x0F);
			if ((buffer[0] & 0x10) != 0)
			{
				if (buffer.Length < pos + 4)
					throw new InvalidDataException("RTP header extension cut short");
				pos += 4 + 4 * ((buffer[pos + 2] << 8) | buffer[pos + 3]);
			}
			int end = buffer.Length;
			if ((buffer[0] & 0x20) != 0)
				end -= buffer[buffer.Length - 1];
			if (end < pos)
				throw new InvalidDataException("RTP payload cut short");

			PayloadType = (RTPPayloadType)(buffer[1] & 0x7F);
			byte[] payload = new byte[end - pos];
			Array.Copy(buffer, pos, payload, 0, payload.Length);
			PayloadData = new RTPPayloadData(payload);
		}

		public RTPPayloadType PayloadType { get; private set; }
		public RTPPayloadData PayloadData { get; private set; }
	}
}
