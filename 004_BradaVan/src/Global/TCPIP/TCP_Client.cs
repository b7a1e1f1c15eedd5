using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BradaVan.Global.Threading;

namespace BradaVan.Global.TCPIP
{
	public delegate void TCP_ClientConnectFailedDelegate(ITCP_ClientInterface sender, int errorCode, string errorMessage, Exception e);
	public delegate void TCP_ClientWriteDoneDelegate(ITCP_ClientInterface sender);

	/// <summary>
	/// A TCP stream client. Connecting, reading and reconnecting run on a background thread per
	/// attempt; events are raised on the synchronization context the client was made on (the UI
	/// thread), or on that thread when there is none. Received chunks are taken with GetData.
	/// A failed connect reports OnConnectFailed, waits WaitTime seconds (WAITING), then reports
	/// DISCONNECTED.
	/// </summary>
	public class TCP_Client : ITCP_ClientInterface
	{
		public enum TCP_ClientEventCode
		{
			eoConnectStateChanged,
			eoDataReceived
		}

		public class TCP_ClientEventArgs : EventArgs
		{
			public TCP_ClientEventArgs(TCP_ClientEventCode code)
			{
				Code = code;
			}

			public TCP_ClientEventCode Code { get; private set; }
		}

		public delegate void TCP_ClientDelegate(TCP_Client sender, TCP_ClientEventArgs e);

		public event TCP_ClientDelegate OnTCP_Client;
		public event TCP_ClientConnectFailedDelegate OnConnectFailed;
		public event TCP_ClientWriteDoneDelegate NotifyWriteDone;

		/// <summary>One connect attempt and the link it makes.</summary>
		private class Link
		{
			public TcpClient Tcp;
			public Stream Stream;
			public volatile bool Closed;
		}

		private readonly SynchronizationContext _context = SynchronizationContext.Current;
		private readonly ThreadQueue<byte[]> _received = new ThreadQueue<byte[]>();
		private readonly Queue<byte[]> _outgoing = new Queue<byte[]>();
		private bool _sending;
		private readonly object _writeLock = new object();
		private readonly object _stateLock = new object();
		private Link _link;
		private ClientConnectionState _state;

		public TCP_Client()
		{
			WaitTime = 3;
		}

		public TCP_Client(string ip, ushort port) : this()
		{
			IP = ip;
			Port = port;
		}

		public string IP { get; set; }
		public ushort Port { get; set; }
		public ushort LocalPort { get; set; }
		/// <summary>Seconds to wait after a failed connect before reporting DISCONNECTED.</summary>
		public ushort WaitTime { get; set; }
		/// <summary>Reconnect by itself, after WaitTime, when the link drops.</summary>
		public bool AutoConnect { get; set; }
		public string LastDisconnectReason { get; private set; }

		public ClientConnectionState CState
		{
			get { return _state; }
		}

		public string ConnectionStateText
		{
			get { return _state.ToString(); }
		}

		public void Connect()
		{
			// A link still open is dropped without an event; CONNECTING follows. What the old
			// link had not sent yet is dropped too.
			Link old = _link;
			if (old != null && !old.Closed)
				Close(old);
			lock (_outgoing)
				_outgoing.Clear();

			Link link = new Link();
			_link = link;
			SetState(link, ClientConnectionState.CONNECTING);
			Thread t = new Thread(() => Run(link));
			t.IsBackground = true;
			t.Start();
		}

		public void Connect(string ip, ushort port)
		{
			IP = ip;
			Port = port;
			Connect();
		}

		public void Disconnect(string reason)
		{
			LastDisconnectReason = reason;
			Link link = _link;
			if (link == null || link.Closed)
				return;
			Close(link);
			SetState(link, ClientConnectionState.DISCONNECTED);
		}

		public byte[] GetData()
		{
			if (_received.Count > 0)
				return _received.Dequeue();
			return new byte[0];
		}

		public void Send(byte[] buffer)
		{
			Send(buffer, buffer.Length);
		}

		/// <summary>Queues the bytes and returns; they go out in order, NotifyWriteDone after each.</summary>
		public void Send(byte[] buffer, int size)
		{
			byte[] copy = new byte[size];
			Array.Copy(buffer, copy, size);
			lock (_outgoing)
			{
				_outgoing.Enqueue(copy);
				if (_sending)
					return;
				_sending = true;
			}
			ThreadPool.QueueUserWorkItem(_ => SendQueued());
		}

		private void SendQueued()
		{
			while (true)
			{
				byte[] data;
				lock (_outgoing)
				{
					if (_outgoing.Count == 0)
					{
						_sending = false;
						return;
					}
					data = _outgoing.Dequeue();
				}
				if (Write(data, data.Length))
					Raise(() => { if (NotifyWriteDone != null) NotifyWriteDone(this); });
			}
		}

		public void SendSync(byte[] buffer)
		{
			SendSync(buffer, buffer.Length);
		}

		public void SendSync(byte[] buffer, int size)
		{
			Write(buffer, size);
		}

		public void SendText(string text)
		{
			SendSync(Encoding.Default.GetBytes(text));
		}

		/// <summary>Makes the stream the link reads and writes; SSLClient wraps it in TLS.</summary>
		protected virtual Stream OpenStream(TcpClient tcp)
		{
			return tcp.GetStream();
		}

		protected virtual void RaiseClientEvent(TCP_ClientEventCode code)
		{
			if (OnTCP_Client != null)
				OnTCP_Client(this, new TCP_ClientEventArgs(code));
		}

		private bool Write(byte[] buffer, int size)
		{
			Link link = _link;
			if (link == null || link.Stream == null || link.Closed)
				return false;
			try
			{
				// Writes (sync or queued) never interleave, which SslStream requires.
				lock (_writeLock)
					link.Stream.Write(buffer, 0, size);
				return true;
			}
			catch (Exception e)
			{
				Drop(link, "Send error: " + e.Message);
				return false;
			}
		}

		private void Run(Link link)
		{
			try
			{
				link.Tcp = new TcpClient();
				if (LocalPort != 0)
					link.Tcp.Client.Bind(new IPEndPoint(IPAddress.Any, LocalPort));
				link.Tcp.Connect(IP, Port);
				link.Stream = OpenStream(link.Tcp);
			}
			catch (Exception e)
			{
				if (link.Closed)
					return;
				link.Tcp.Close();
				SocketException se = e as SocketException;
				Raise(() => { if (OnConnectFailed != null) OnConnectFailed(this, se != null ? se.ErrorCode : -1, e.Message, e); });
				SetState(link, ClientConnectionState.WAITING);
				Thread.Sleep(WaitTime * 1000);
				Drop(link, "Connect failed: " + e.Message);
				return;
			}
			if (link.Closed)
			{
				link.Tcp.Close();
				return;
			}
			SetState(link, ClientConnectionState.CONNECTED);

			string reason = "Closed by peer";
			byte[] buffer = new byte[0x4000];
			try
			{
				int n;
				while ((n = link.Stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					byte[] chunk = new byte[n];
					Array.Copy(buffer, chunk, n);
					_received.Enqueue(chunk);
					Raise(() => RaiseClientEvent(TCP_ClientEventCode.eoDataReceived));
				}
			}
			catch (Exception e)
			{
				reason = e.Message;
			}
			if (Drop(link, reason) && AutoConnect)
			{
				Thread.Sleep(WaitTime * 1000);
				if (_link == link)
					Connect();
			}
		}

		/// <summary>Ends a link that failed or dropped; true if it was still open.</summary>
		private bool Drop(Link link, string reason)
		{
			if (link.Closed)
				return false;
			LastDisconnectReason = reason;
			Close(link);
			SetState(link, ClientConnectionState.DISCONNECTED);
			return true;
		}

		private static void Close(Link link)
		{
			link.Closed = true;
			if (link.Stream != null)
				link.Stream.Close();
			if (link.Tcp != null)
				link.Tcp.Close();
		}

		/// <summary>Only the current link sets the state; each change raises an event.</summary>
		private void SetState(Link link, ClientConnectionState state)
		{
			lock (_stateLock)
			{
				if (link != _link || _state == state)
					return;
				_state = state;
			}
			Raise(() => RaiseClientEvent(TCP_ClientEventCode.eoConnectStateChanged));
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
