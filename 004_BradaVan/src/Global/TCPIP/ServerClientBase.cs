using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BradaVan.Common.Ssi;
using BradaVan.Global.Prot;
using BradaVan.Global.Threading;
using BradaVan.Global.Tools;

namespace BradaVan.Global.TCPIP
{
	public class ServerClientBase : IDisposable, ISsiObject
	{
		#region ISsiObject implementation
		public Guid SsiObjectId { get; } = Guid.NewGuid();

		public string DisplayName { get; set; } = "Server Client";

		public virtual void FillSsiNode(ISsiNode node)
		{
			node.AddAttribute("CID", () => CID);
			node.AddAttribute("Outbound Queue Cnt", () => _outQueueCnt);
			node.AddAttribute("Outbound Queue Size", () => _outQueueSize);
			node.AddAttribute("Remote IP Address", () => IP.ToString());
			node.AddAttribute("Remote Port", () => Port);
			node.AddAttribute("Remote Port", () => Port);

			node.AddAction("Disconnect", Disconnect);
		}
		#endregion ISsiObject implementation

		internal byte[] __Data;
		public uint CID;

		private readonly Timer _queueWarningTimer;

		public Socket ClientSocket;
		public event EventHandler DisconnectRequest;
		public int Port;

		private int _outQueueCnt;
		private int _outQueueSize;

		public string ReceivedLine;
		public IPAddress IP;

		public ServerClientBase()
		{
			__Data = new byte[0x4000];
			_inDataQueue = new ThreadQueue<byte[]>();

			if (LSOutQueue.IsDebugging())
			{
				_queueWarningTimer = new Timer(state =>
				{
					try
					{
						if (_outQueueCnt > 0)
						{
							if (ClientSocket == null)
								return;

							string ep = ClientSocket.RemoteEndPoint.ToString();
							LSOutQueue.WriteDebug($"{ep} - IO queued: {_outQueueCnt} Queued size: {_outQueueSize}");
						}
					}
					catch (Exception e)
					{
						LS.WriteException(e);
					}
				}, null, 5000, 5000);
			}
		}

		#region Properties
		private ThreadQueue<byte[]> _inDataQueue;
		internal IRawDataProcessor RawDataProcessor { get; set; }
		protected bool IsDisposed { get; private set; }
		#endregion Properties

		#region Methods
		public virtual void Disconnect()
		{
			try
			{
				// A linger time of zero makes the close reset the connection and discard unsent
				// data instead of waiting for the backlog to drain.
				ClientSocket.LingerState = new LingerOption(true, 0);
				if (DisconnectRequest != null)
					DisconnectRequest(this, EventArgs.Empty);
			}
			catch
			{ }
		}

		public bool ReadyToSend
		{
			get
			{
				return ClientSocket.Poll(0, SelectMode.SelectWrite);
			}
		}

		public void SendFile(string fileName)
		{
			// This leaves the socket blocking for every later operation.
			ClientSocket.Blocking = true;
			ClientSocket.SendFile(fileName, null, null, TransmitFileOptions.UseKernelApc);
		}

		public void Send(byte[] data, int size, bool discardIfBusy)
		{
			// A zero-timeout poll never blocks; when busy and discardIfBusy is set, the data is
			// dropped silently.
			if (!discardIfBusy || ClientSocket.Poll(0, SelectMode.SelectWrite))
				Send(data, size);
		}

		public void Send(byte[] data, int size)
		{
			try
			{
				SocketAsyncEventArgs args = new SocketAsyncEventArgs();
				args.Completed += e_Completed;
				args.SetBuffer(data, 0, size);
				// Counted before SendAsync so a completion on another thread cannot decrement
				// before the increment, which would briefly drive the counters negative.
				Interlocked.Increment(ref _outQueueCnt);
				// Adds the whole buffer length rather than size; e_Completed subtracts the same
				// value, so the totals stay consistent.
				Interlocked.Add(ref _outQueueSize, args.Buffer.Length);

				// SendAsync returns false when it finished synchronously and then never raises
				// Completed, so the handler is called here to keep the queue counters balanced.
				if (!ClientSocket.SendAsync(args))
					e_Completed(ClientSocket, args);

				if (_outQueueSize > 100000000 || _outQueueCnt > 5000)
				{
					// Stop sending if there are too many messages in out-queue
					// Do this so that we won't run out of memory if this client can't handle the 
					// speed/size of data we're trying to send it.
					// 100 000 000 allows for about 50MByte/s for 2 seconds before we kick the client off.
					// The 5000 count limit is more or less just a safeguard, like the size limit above...
					Disconnect();
				}
			}
			catch (Exception e)
			{
				LS.WriteError("Disconnecting socket caused by '::Send error': " + e.Message);
				Disconnect();
			}
		}
		public void Send(byte[] data)
		{
			Send(data, data.Length);
		}

		private void e_Completed(object sender, SocketAsyncEventArgs e)
		{
			Interlocked.Decrement(ref _outQueueCnt);
			Interlocked.Add(ref _outQueueSize, -e.Buffer.Length);
			e.Dispose();
		}

		internal void EnqueueReceivedData(int size)
		{
			byte[] arr = new byte[size];
			// Copies out of __Data so the queued array does not change with later writes to that
			// buffer; size must not exceed its 0x4000 bytes.
			Array.Copy(__Data, 0, arr, 0, size);

			// Queue Data for this client
			_inDataQueue.Enqueue(arr);
		}

		public void SendText(string text)
		{
			byte[] data = Encoding.Default.GetBytes(text);
			Send(data, data.Length);
		}

		public void SendTextLine(string text)
		{
			text += "\r\n";
			SendText(text);
		}

		public byte[] GetData()
		{
			if (_inDataQueue.Count > 0)
				return _inDataQueue.Dequeue();

			return new byte[0];
		}

		public void ProcessText()
		{
			var data = GetData();
			foreach (var b in data)
			{
				char c = Convert.ToChar(b);
				// Only '\r' ends a line; '\n' and other control bytes are dropped by the range
				// check below. ReceivedLine keeps its state across calls, so a line may span
				// several chunks.
				if (c == '\r')
				{
					// Complete line received
					LineReady();

					ReceivedLine = "";
				}

				if (c >= 32 && c <= 127)
					ReceivedLine += c.ToString();
			}


		}

		public virtual void LineReady()
		{
		}
		#endregion Methods
		public virtual void Rejected()
		{
		}
		public virtual void Connected()
		{
		}
		public virtual void Disconnected(string reason)
		{
		}

		public virtual void DataReceived()
		{
		}
		private static readonly LogSource LS = LogSource.CreateNamed("TCPServerClientBase");
		private static readonly LogSource LSOutQueue = LogSource.CreateNamed("TCPServerClient/outqueue");
		#region IDisposable
		~ServerClientBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			if (IsDisposed)
				return;

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose of all sockets and other resources used in the object.
		/// Inherited implementations of this function should call base.Dispose() 
		/// to make sure that base resources are freed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_queueWarningTimer != null)
					_queueWarningTimer.Dispose();
				_inDataQueue.Clear();
				ClientSocket.Dispose();
			}
			IsDisposed = true;
		}
		#endregion
	}
}
