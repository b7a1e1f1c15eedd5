// One client link of the stand-in site server (see SiteServer.cs): reads BSCI frames and sends answers.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BradaVan.RIOS.CHWCommon.BSCI;
using ProtoBuf;

namespace RIOS.SiteServer
{
	public class SiteSession
	{
		private readonly TcpClient tcp;
		private Stream stream;
		private readonly object sendLock = new object();

		public string UserName { get; internal set; }
		public uint AssetID { get; internal set; }
		public bool LoggedOn { get; internal set; }
		public uint SessionFlags { get; internal set; }
		public int KeepAlives { get; internal set; }
		public IPEndPoint RemoteEndPoint { get; private set; }

		internal SiteSession(TcpClient tcp)
		{
			this.tcp = tcp;
			RemoteEndPoint = (IPEndPoint)tcp.Client.RemoteEndPoint;
		}

		/// <summary>Reads frames (int32 size including the 8-byte header, int32 code) until the link ends.</summary>
		internal void Run(SiteServer server, X509Certificate2 cert)
		{
			try
			{
				stream = tcp.GetStream();
				if (cert != null)
				{
					var ssl = new SslStream(stream, false, (o, c, ch, e) => true);
					ssl.AuthenticateAsServer(cert, true, SslProtocols.Tls12, false);
					stream = ssl;
				}
				byte[] head = new byte[8];
				while (ReadAll(head, 0, 8))
				{
					int size = BitConverter.ToInt32(head, 0);
					if (size < 8)
						break;
					byte[] frame = new byte[size];
					Buffer.BlockCopy(head, 0, frame, 0, 8);
					if (!ReadAll(frame, 8, size - 8))
						break;
					server.Handle(this, (BSCI_MESSAGE_CODES)(frame[4]), frame);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is AuthenticationException || e is AggregateException)
			{
			}
			Close();
			server.Closed(this);
		}

		private bool ReadAll(byte[] buf, int offset, int count)
		{
			while (count > 0)
			{
				int n = stream.Read(buf, offset, count);
				if (n <= 0)
					return false;
				offset += n;
				count -= n;
			}
			return true;
		}

		/// <summary>Frames sent zlib-compressed, as the client asks with SESSION_FLAG_ZLIB_COMPRESSION.</summary>
		public int CompressedFrames { get; private set; }

		/// <summary>
		/// Payloads over 64 bytes go zlib-compressed when the client asked for it: the header keeps the
		/// code in its low byte and the uncompressed size above it, and MsgSize is the size sent.
		/// </summary>
		public void Send(byte[] frame)
		{
			if ((SessionFlags & (uint)BSCI_FLAGS.SESSION_FLAG_ZLIB_COMPRESSION) != 0 && frame.Length > 72)
			{
				byte[] body = new byte[frame.Length - 8];
				Buffer.BlockCopy(frame, 8, body, 0, body.Length);
				byte[] packed = Ionic.Zlib.ZlibStream.CompressBuffer(body);
				uint code = (uint)frame.Length << 8 | frame[4];
				frame = new byte[8 + packed.Length];
				BitConverter.GetBytes((uint)frame.Length).CopyTo(frame, 0);
				BitConverter.GetBytes(code).CopyTo(frame, 4);
				packed.CopyTo(frame, 8);
				CompressedFrames++;
			}
			try
			{
				lock (sendLock)
					stream.Write(frame, 0, frame.Length);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is AggregateException)
			{
			}
		}

		/// <summary>A module message: the 12-byte header, then the payload (a protobuf message unless bytes).</summary>
		public void SendModule(uint module, object payload)
		{
			var pb = new MemoryStream();
			if (payload is byte[] b)
				pb.Write(b, 0, b.Length);
			else
				Serializer.NonGeneric.Serialize(pb, payload);
			byte[] frame = new byte[12 + pb.Length];
			MarshalUtils.StructureToByteArray(new TBSCI_ModuleMessage { MsgSize = (uint)frame.Length, Code = (uint)BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE, DestinationModule = module }, frame, 0);
			pb.ToArray().CopyTo(frame, 12);
			Send(frame);
		}

		/// <summary>Drops the link, as a server going down does.</summary>
		public void Close()
		{
			LoggedOn = false;
			tcp.Close();
		}

		public override string ToString()
		{
			return string.Format("{0} (asset 0x{1:X8})", UserName ?? "-", AssetID);
		}
	}
}
