using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
	/// <summary>
	/// The RTSP connection under RtspClient: sends commands (with CSeq and Basic authorization),
	/// reads responses and, for TCP transport, the '$'-interleaved RTP packets on the same
	/// connection; for UDP transport RTP arrives on a local port per channel. HTTP tunnelling is
	/// not supported. Events are raised on the synchronization context the session was made on.
	/// </summary>
	public class RtspClientTransportSession
	{
		public event EventHandler<RtspClientTransportEventArgs> SessionProgress;
		public event EventHandler SessionEstablished;
		public event EventHandler SessionReconnecting;
		public event EventHandler SessionDisconnected;
		public event EventHandler<RtspClientTransportEventArgs> CommandResponse;
		public event EventHandler<RtpReceivedEventArgs> RtpReceived;

		private readonly SynchronizationContext _context = SynchronizationContext.Current;
		private readonly object _writeLock = new object();
		private readonly UdpClient[] _udp = new UdpClient[2];
		private readonly int[] _interleaved = { 0, 2 };
		private readonly BinaryInterleaved _binaryInterleaved = new BinaryInterleaved();
		private readonly List<byte> _response = new List<byte>();
		private int _headLength;
		private int _responseLength;
		private Uri _uri;
		private string _authorization;
		private RtspTransportType _transportType;
		private TcpClient _tcp;
		private Stream _stream;
		private int _cseq;

		public RtspClientTransportState State { get; private set; }

		public RtspClientTransportSession()
		{
			_binaryInterleaved.NewData += BinaryInterleaved_NewData;
			// With a listener the splitter counts header bytes, so Receiving tells whether a packet
			// is under way.
			_binaryInterleaved.CorruptedDataDetected += (s, e) => Progress("Interleaved data corrupted");
		}

		public void EstablishSession(Uri uri, string userName, string password, RtspTransportType transportType)
		{
			if (transportType == RtspTransportType.Http)
				throw new NotSupportedException("RTSP over HTTP is not supported");
			_uri = uri;
			_transportType = transportType;
			_authorization = string.IsNullOrEmpty(userName) ? null
				: "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
			Open();
		}

		/// <summary>"RTP/AVP/TCP;unicast;interleaved=n-m" or "RTP/AVP;unicast;client_port=n-m".</summary>
		public string GetTransportString(int channel)
		{
			if (_transportType == RtspTransportType.Tcp)
				return string.Format("RTP/AVP/TCP;unicast;interleaved={0}-{1}", _interleaved[channel], _interleaved[channel] + 1);

			UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
			_udp[channel] = udp;
			int port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
			Thread t = new Thread(() => ReceiveUdp(udp, channel));
			t.IsBackground = true;
			t.Start();
			return string.Format("RTP/AVP;unicast;client_port={0}-{1}", port, port + 1);
		}

		/// <summary>Takes the interleaved channel the server chose from the SETUP answer.</summary>
		public void SetTransportParameters(int channel, string[] parameters)
		{
			foreach (string p in parameters)
			{
				if (p.StartsWith("interleaved=", StringComparison.OrdinalIgnoreCase))
					_interleaved[channel] = int.Parse(p.Substring(12).Split('-')[0]);
			}
		}

		/// <summary>Sends "command RTSP/1.0" with CSeq, authorization and the given headers.</summary>
		public void SendCommand(string command, params string[] headers)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(command).Append(" RTSP/1.0\r\n");
			sb.Append("CSeq: ").Append(++_cseq).Append("\r\n");
			if (_authorization != null)
				sb.Append(_authorization).Append("\r\n");
			foreach (string h in headers)
				sb.Append(h).Append("\r\n");
			sb.Append("\r\n");
			byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
			try
			{
				lock (_writeLock)
					_stream.Write(data, 0, data.Length);
			}
			catch (Exception e)
			{
				Progress("Send failed: " + e.Message);
				Reconnect();
			}
		}

		public void Reconnect()
		{
			Close();
			Raise(() => SessionReconnecting?.Invoke(this, EventArgs.Empty));
			Open();
		}

		public void CloseSession()
		{
			State = RtspClientTransportState.Disconnecting;
			Close();
			State = RtspClientTransportState.Disconnected;
			Raise(() => SessionDisconnected?.Invoke(this, EventArgs.Empty));
		}

		private void Open()
		{
			State = RtspClientTransportState.Connecting;
			_cseq = 0;
			TcpClient tcp = new TcpClient();
			_tcp = tcp;
			Thread t = new Thread(() => Run(tcp));
			t.IsBackground = true;
			t.Start();
		}

		private void Close()
		{
			TcpClient tcp = _tcp;
			_tcp = null;
			if (tcp != null)
				tcp.Close();
			for (int i = 0; i < _udp.Length; i++)
			{
				if (_udp[i] != null)
					_udp[i].Close();
				_udp[i] = null;
			}
		}

		private void Run(TcpClient tcp)
		{
			try
			{
				Progress("Connecting to " + _uri.Host + ":" + _uri.Port);
				tcp.Connect(_uri.Host, _uri.IsDefaultPort || _uri.Port < 0 ? 554 : _uri.Port);
				_stream = tcp.GetStream();
				_binaryInterleaved.Reset();
				_response.Clear();
				_headLength = 0;
				State = RtspClientTransportState.Connected;
				Raise(() => SessionEstablished?.Invoke(this, EventArgs.Empty));
				byte[] buffer = new byte[65536];
				int n;
				while ((n = _stream.Read(buffer, 0, buffer.Length)) > 0)
					DataReceived(new ReceivedDataEventArgs(buffer, n));
				Progress("Connection closed by server");
			}
			catch (Exception e)
			{
				Progress("Connection lost: " + e.Message);
			}
			// Only the current connection reconnects; a closed one just ends.
			if (_tcp == tcp)
			{
				Thread.Sleep(1000);
				if (_tcp == tcp)
					Reconnect();
			}
		}

		/// <summary>
		/// '$'-framed RTP goes through the interleave splitter, one byte at a time so that it stops
		/// where its packet ends; anything else is an RTSP response.
		/// </summary>
		private void DataReceived(ReceivedDataEventArgs e)
		{
			for (int i = 0; i < e.BufferSize; i++)
			{
				if (_binaryInterleaved.Receiving || (_response.Count == 0 && e.Buffer[i] == '$'))
					_binaryInterleaved.ProcessData(e.Buffer, i, i + 1);
				else
					ResponseByte(e.Buffer[i]);
			}
		}

		private void BinaryInterleaved_NewData(object sender, NewDataEventArgs e)
		{
			BinaryInterleavedPacket packet = e.Packet;
			int channel = Array.IndexOf(_interleaved, packet.Channel);
			if (channel != -1)
				Raise(() => RtpReceived?.Invoke(this, new RtpReceivedEventArgs(packet.Data, channel)));
		}

		/// <summary>Status line and headers up to an empty line, then Content-Length bytes.</summary>
		private void ResponseByte(byte b)
		{
			_response.Add(b);
			int n = _response.Count;
			if (_headLength == 0 && n >= 4 && b == '\n' && _response[n - 2] == '\r' && _response[n - 3] == '\n' && _response[n - 4] == '\r')
			{
				_headLength = n;
				string length = new RtspClientTransportEventArgs(Encoding.UTF8.GetString(_response.ToArray()), "").GetValue("Content-Length");
				_responseLength = n + (length == "" ? 0 : int.Parse(length));
			}
			if (_headLength != 0 && n == _responseLength)
			{
				byte[] data = _response.ToArray();
				var args = new RtspClientTransportEventArgs(Encoding.UTF8.GetString(data, 0, _headLength), Encoding.UTF8.GetString(data, _headLength, n - _headLength));
				_response.Clear();
				_headLength = 0;
				Raise(() => CommandResponse?.Invoke(this, args));
			}
		}

		private void ReceiveUdp(UdpClient udp, int channel)
		{
			try
			{
				IPEndPoint from = null;
				while (true)
				{
					byte[] rtp = udp.Receive(ref from);
					Raise(() => RtpReceived?.Invoke(this, new RtpReceivedEventArgs(rtp, channel)));
				}
			}
			catch (Exception)
			{
				// The socket was closed.
			}
		}

		private void Progress(string text)
		{
			Raise(() => SessionProgress?.Invoke(this, new RtspClientTransportEventArgs(text)));
		}

		private void Raise(Action action)
		{
			if (_context != null && _context != SynchronizationContext.Current)
				_context.Send(_ => action(), null);
			else
				action();
		}
	}
}
