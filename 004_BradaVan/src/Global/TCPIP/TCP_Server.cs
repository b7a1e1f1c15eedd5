/*
 * Runs an asynchronous TCP listener that turns each accepted socket into a client of type T, keyed
 * by a numeric CID in Clients. Accept and receive completions arrive on socket callback threads
 * and pass through FireEvent, which does nothing in the base class; TCP_NoneThreadedServer
 * marshals them to the thread owning a Control, and TCP_ThreadedServer runs them in place.
 * SyncEvent then changes the shared state: it builds and filters clients on connect, unregisters
 * and disposes them on disconnect, routes received data, and raises TCP_ServerEvent. Nothing is
 * accepted until Listen succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using BradaVan.Common.Ssi;
using BradaVan.Global.Tools;
using BradaVan.Global.Prot;


namespace BradaVan.Global.TCPIP
{
    public abstract class TCP_Server<T> : ISsiObject where T : ServerClientBase, new()
    {
        public string DisplayName
        {
            get
            {
                return "TCP_Server";
            }
        }
        /// <summary>
        /// Attributes are registered as lambdas, so each read shows the current value, and the
        /// Listen action uses whatever ListeningPort holds when it runs.
        /// </summary>
        public void FillSsiNode(ISsiNode node)
        {
            node.AddAttribute("Listening Port", () => ListeningPort);
            node.AddAttribute("Listening", () => Listening);
            node.AddAttribute("Text Client Mode", () => TextClientMode);

            node.AddSet("Clients", Clients);

            node.AddAction("Shutdown", Shutdown);
            node.AddAction("Listen", () => Listen(ListeningPort));
        }
        public Guid SsiObjectId { get; } = Guid.NewGuid();

        private static readonly LogSource LS = LogSource.CreateNamed("TCP_Server");

        public delegate void TCP_ServerEventDelegate(TCP_Server<T> sender, TCP_ServerEventArgs e);
        protected ushort m_listeningPort;
        /// <summary>
        /// Signature SyncEvent is wrapped in so it can be handed to Control.BeginInvoke; only
        /// TCP_NoneThreadedServer assigns m_syncEvent.
        /// </summary>
        protected delegate void delEventInvoker(TCP_ServerEventCode code, Socket socket, T client);
        protected delEventInvoker m_syncEvent;
        public event TCP_ServerEventDelegate TCP_ServerEvent;
        /// <summary>
        /// Next connection id, starting at 1 and taken for every accepted socket before the address
        /// check: first socket gets 1, a rejected second socket uses 2, and the next accepted one
        /// gets 3.
        /// </summary>
        protected uint m_nextCID;
        /// <summary>
        /// Static per closed generic type T, so all servers with the same T share one marshaling
        /// control; only TCP_NoneThreadedServer sets it.
        /// </summary>
        protected static Control m_control;
        protected SsiSetDictionary<uint, T> m_clients;
        protected TcpListener m_tcpListener;
        protected bool m_listening;
        protected bool m_textClientMode;
        /// <summary>
        /// Remote addresses allowed to connect; an empty list lets any address in.
        /// </summary>
        protected List<System.Net.IPAddress> m_allowedIPs;

        public TCP_Server()
        {
            m_nextCID = 1;
            m_clients = new SsiSetDictionary<uint, T>();
            m_listening = false;
            m_allowedIPs = new List<System.Net.IPAddress>();

        }

        public TCP_Server(ushort listeningPort)
            : this()
        {
            m_listeningPort = listeningPort;
        }

        /// <summary>
        /// Returns false if the server is already listening or the listener cannot start; the port
        /// is stored before the start, so ListeningPort shows the attempted port even after a
        /// failure.
        /// </summary>
        public bool Listen(ushort listeningPort)
        {
            LS.WriteNormal(string.Format("TCPSERVER Listening to {0}", listeningPort));
            if (m_listening)
            {
                return false;
            }

            try
            {
                m_listeningPort = listeningPort;

                m_tcpListener = new TcpListener(IPAddress.Any, listeningPort);
                m_tcpListener.Start();
                // Must be true before the first accept is posted, because DoAcceptSocketCallback
                // ends the accept loop when it reads false.
                m_listening = true;

                StartAccepting();
            }
            catch (Exception ex)
            {
                LS.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clearing m_listening before stopping the listener makes the pending accept callback
        /// return without posting another accept; exceptions are logged, not thrown.
        /// </summary>
        public virtual void Shutdown()
        {
            try
            {
                if (!m_listening)
                {
                    return;
                }

                LS.WriteNormal(string.Format("TCPSERVER Shutting down port {0}", m_listeningPort));

                m_listening = false;
                m_tcpListener.Stop();

                // The CIDs are collected first so the disconnects do not run while Clients.Values
                // is being enumerated.
                List<uint> lstCIDToDisconnect = new List<uint>();

                foreach (T client in Clients.Values)
                {
                    lstCIDToDisconnect.Add(client.CID);
                }

                for (int i = 0; i < lstCIDToDisconnect.Count; i++)
                {
                    Disconnect(lstCIDToDisconnect[i]);
                }
            }
            catch (Exception ex)
            {
                LS.WriteException(ex);
            }
        }

        public void Disconnect(T client)
        {
            client.Disconnect();
        }

        /// <summary>
        /// An unknown or already removed CID is ignored.
        /// </summary>
        public void Disconnect(uint CID)
        {
            T client;
            if (Clients.TryGetValue(CID, out client))
            {
                client.Disconnect();
            }
        }

        /// <summary>
        /// Sends the first size bytes of data to the client with this CID, or does nothing if the
        /// CID is not registered.
        /// </summary>
        public void Send(uint CID, byte[] data, int size)
        {
            T client;

            if (Clients.TryGetValue(CID, out client))
            {
                client.Send(data, size);
            }
        }

        public ushort ListeningPort
        {
            get
            {
                return m_listeningPort;
            }
            set
            {
                m_listeningPort = value;
            }
        }

        public bool Listening
        {
            get
            {
                return m_listening;
            }
        }

        public bool TextClientMode
        {
            get
            {
                return m_textClientMode;
            }
            set
            {
                m_textClientMode = value;
            }
        }

        public SsiSetDictionary<uint, T> Clients
        {
            get
            {
                return m_clients;
            }
        }

        /// <summary>
        /// SyncEvent reads this list on each connect, so a replacement applies from the next
        /// connection.
        /// </summary>
        public List<System.Net.IPAddress> AllowedIPs
        {
            get
            {
                return m_allowedIPs;
            }
            set
            {
                m_allowedIPs = value;
            }
        }

        /// <summary>
        /// Optional factory called with each accepted socket to give the new client its raw data
        /// processor; without one, received data goes to the client's DataReceived instead.
        /// </summary>
        public Func<Socket, IRawDataProcessor> RawDataProcessorFactoryMethod { get; set; }
        public Func<T> ClientFactoryMethod { get; set; }

        /// <summary>
        /// Completion of one asynchronous accept: it reports the socket as CLIENT_CONNECTED and
        /// posts the next accept, so one accept is outstanding at a time. Once the server has
        /// stopped it returns without EndAcceptSocket, which ends the loop.
        /// </summary>
        protected static void DoAcceptSocketCallback(IAsyncResult ar)
        {
            var server = (TCP_Server<T>)ar.AsyncState;

            if (!server.m_listening)
            {
                return;
            }

            try
            {
                Socket s = server.m_tcpListener.EndAcceptSocket(ar);
                server.FireEvent(TCP_ServerEventCode.CLIENT_CONNECTED, s, null);
                server.StartAccepting();
            }
            catch (Exception)
            {
                // A failure in EndAcceptSocket or in handling the event still posts the next
                // accept, so one bad connection does not stop the listener.
                server.StartAccepting();
            }
        }

        public class SocketStateObj
        {
            public T client;
            public TCP_Server<T> server;
        }

        /// <summary>
        /// Completion of one receive into client.__Data. The outcome is reduced to bytesRead: a
        /// positive count is data, 0 is an orderly close by the peer, and -1 marks an exception
        /// from EndReceive. Every non-positive outcome, and any exception while handling the
        /// result, is reported as CLIENT_DISCONNECTED.
        /// </summary>
        protected static void DoReceiveSocketCallback(IAsyncResult ar)
        {
            int bytesRead = 0;
            SocketStateObj sso = (SocketStateObj)ar.AsyncState;

            try
            {
                try
                {
                    SocketError sckErr;
                    bytesRead = sso.client.ClientSocket.EndReceive(ar, out sckErr);

                    // A socket error is only logged here; the disconnect decision below rests on
                    // bytesRead alone.
                    if (sckErr != SocketError.Success)
                    {
                        LS.WriteDebug(string.Format("Socket was disconnected: {0}", sckErr));
                    }
                }
                catch
                {
                    LS.WriteDebug("Socket was disconnected due to socket exception");
                    bytesRead = -1;
                }

                //if read failed or disconnected
                if (bytesRead < 1)
                {
                    sso.server.FireEvent(TCP_ServerEventCode.CLIENT_DISCONNECTED, null, sso.client);

                    if (bytesRead == 0)
                    {
                        // Indicates normal socket close, which does NOT raise an exception.
                        // However, we need to close the socket on this end now that both
                        // ends are closed.
                        sso.client.ClientSocket.Disconnect(true);
                    }
                }
                else
                {
                    // Tells the client how many bytes of __Data are valid before the data event is
                    // raised.
                    sso.client.EnqueueReceivedData(bytesRead);
                    sso.server.FireEvent(TCP_ServerEventCode.CLIENT_DATA_RECEIVED, null, sso.client);
                    //Must start receiving after we know the client was not disconnected
                    sso.server.StartReceiving(sso.client);
                }
            }
            catch (ObjectDisposedException)
            {
                sso.server.FireEvent(TCP_ServerEventCode.CLIENT_DISCONNECTED, null, sso.client);
            }
            catch (Exception ex)
            {
                LS.WriteException(ex);
                sso.server.FireEvent(TCP_ServerEventCode.CLIENT_DISCONNECTED, null, sso.client);
            }
        }

        protected void StartAccepting()
        {
            m_tcpListener.BeginAcceptSocket(new AsyncCallback(DoAcceptSocketCallback), this);
        }

        /// <summary>
        /// Posts one receive covering the whole of client.__Data. IOPending counts as success
        /// because the receive then finishes later in DoReceiveSocketCallback; a null result, any
        /// other error or an exception reports the client as disconnected at once.
        /// </summary>
        protected void StartReceiving(T client)
        {
            try
            {
                SocketStateObj sso = new SocketStateObj();
                sso.client = client;
                sso.server = this;

                SocketError errorCode;
                IAsyncResult iar = client.ClientSocket.BeginReceive(client.__Data, 0, client.__Data.Length, SocketFlags.None, out errorCode, new AsyncCallback(DoReceiveSocketCallback), sso);

                if (iar == null || (errorCode != SocketError.Success && errorCode != SocketError.IOPending))
                {
                    LS.WriteDebug(string.Format("Socket was disconnected: {0}", errorCode));
                    FireEvent(TCP_ServerEventCode.CLIENT_DISCONNECTED, null, client);
                }
            }
            catch
            {
                FireEvent(TCP_ServerEventCode.CLIENT_DISCONNECTED, null, client);
            }
        }

        public class TCP_ServerEventArgs : EventArgs
        {
            public TCP_ServerEventCode Code;
            public T Client;
        }

        /// <summary>
        /// Applies one event to the server state, then raises TCP_ServerEvent with the resulting
        /// code and client. For CLIENT_CONNECTED the incoming client argument is ignored and
        /// replaced by a new instance built for the socket.
        /// </summary>
        protected void SyncEvent(TCP_ServerEventCode code, Socket socket, T client)
        {
            switch (code)
            {
                case TCP_ServerEventCode.CLIENT_CONNECTED:
                    client = InstantiateClientClass(socket);

                    client.ClientSocket = socket;
                    client.CID = m_nextCID++;
                    client.IP = ((IPEndPoint)socket.RemoteEndPoint).Address;
                    client.Port = ((IPEndPoint)socket.RemoteEndPoint).Port;
                    client.ReceivedLine = "";
                    client.DisconnectRequest += client_DisconnectRequest;

                    // With AllowedIPs empty every address passes; otherwise an unlisted client
                    // gets Rejected(), its socket is shut down, and the event goes out as
                    // CLIENT_REJECTED without the client entering Clients or receiving.
                    if (m_allowedIPs.Count > 0 && !m_allowedIPs.Contains(client.IP))
                    {
                        code = TCP_ServerEventCode.CLIENT_REJECTED;
                        client.Rejected();
                        socket.Shutdown(SocketShutdown.Both);
                        socket.Disconnect(false);
                    }
                    else
                    {
                        // Locked because in TCP_ThreadedServer this runs on whichever callback
                        // thread completed the accept or receive.
                        lock (this)
                        {
                            m_clients.Add(client.CID, client);
                        }

                        if (client.RawDataProcessor != null)
                        {
                            client.RawDataProcessor.Reset();
                        }

                        client.Connected();
                        // Receiving starts only after the client is in Clients, so a disconnect
                        // reported by the first receive finds it there.
                        StartReceiving(client);
                    }
                    break;

                // Teardown order: unregister, reset the processor, notify the client, detach the
                // disconnect handler, dispose.
                case TCP_ServerEventCode.CLIENT_DISCONNECTED:
                    lock (this)
                    {
                        m_clients.Remove(client.CID);
                    }

                    if (client.RawDataProcessor != null)
                    {
                        client.RawDataProcessor.Reset();
                    }

                    client.Disconnected("<reason unknown>");

                    // Remove the event listener so any outstanding readThread doesn't hold this object hostage
                    client.DisconnectRequest -= client_DisconnectRequest;
                    client.Dispose();
                    break;

                case TCP_ServerEventCode.CLIENT_DATA_RECEIVED:
                    if (client.RawDataProcessor != null)
                    {
                        try
                        {
                            // A processor failure is logged and the processor reset, so the next
                            // chunk is parsed from a clean state.
                            client.RawDataProcessor.Process(client.GetData());
                        }
                        catch (Exception ex)
                        {
                            LS.WriteException(ex);
                            client.RawDataProcessor.Reset();
                        }
                    }
                    else
                    {
                        client.DataReceived();
                    }

                    if (m_textClientMode)
                    {
                        client.ProcessText();
                    }
                    break;
            }

            TCP_ServerEventArgs e = new TCP_ServerEventArgs();
            e.Client = client;
            e.Code = code;

            TCP_ServerEvent?.Invoke(this, e);
        }

        /// <summary>
        /// ClientFactoryMethod takes precedence over new T(); RawDataProcessor is set only when its
        /// factory exists, otherwise the client keeps whatever its construction gave it.
        /// </summary>
        protected virtual T InstantiateClientClass(Socket socket)
        {
            T result;

            if (ClientFactoryMethod != null)
            {
                result = ClientFactoryMethod();
            }
            else
            {
                result = new T();
            }

            //Set the actual client's raw data processor.
            if (RawDataProcessorFactoryMethod != null)
            {
                result.RawDataProcessor = RawDataProcessorFactoryMethod(socket);
            }

            return result;
        }

        /// <summary>
        /// Shutting down and closing the socket makes the pending receive fail, and
        /// DoReceiveSocketCallback then reports CLIENT_DISCONNECTED, which removes the client.
        /// </summary>
        private void client_DisconnectRequest(object sender, EventArgs e)
        {
            T client = (T)sender;
            client.ClientSocket.Shutdown(SocketShutdown.Both);
            client.ClientSocket.Close();
        }

        /// <summary>
        /// Depending on the application, we need to fire this event using a proper EventInvoker to handle GUI
        /// Synchronization issues. If the calling application is not using a GUI, this may not be needed,
        /// though this requires the use of a process-specific dummy control.
        /// </summary>
        protected virtual void FireEvent(TCP_ServerEventCode code, Socket socket, T client)
        {

        }
    }

    /// <summary>
    /// Delivers events on the thread that created the shared Control; calls from other threads are
    /// queued there with BeginInvoke, which needs a message loop on that thread.
    /// </summary>
    public class TCP_NoneThreadedServer<T> : TCP_Server<T> where T : ServerClientBase, new()
    {
        /// <summary>
        /// Runs once per T, on the thread that first uses this type, and creates the control's
        /// handle there; that thread receives the marshaled events.
        /// </summary>
        static TCP_NoneThreadedServer()
        {
            m_control = new Control();
            m_control.CreateControl();
        }

        public TCP_NoneThreadedServer()
        {
            m_syncEvent = new delEventInvoker(SyncEvent);
        }

        /// <summary>
        /// On the control's own thread SyncEvent runs at once; BeginInvoke does not wait, so the
        /// socket callback goes on, for example posting the next accept, before the event is
        /// handled.
        /// </summary>
        protected override void FireEvent(TCP_ServerEventCode code, Socket socket, T client)
        {
            if (m_control.InvokeRequired)
            {
                m_control.BeginInvoke(m_syncEvent, new object[] { code, socket, client });
            }
            else
            {
                SyncEvent(code, socket, client);
            }
        }
    }

    /// <summary>
    /// SyncEvent runs directly on the socket callback thread, so handlers for different clients may
    /// run at the same time on different threads.
    /// </summary>
    public class TCP_ThreadedServer<T> : TCP_Server<T> where T : ServerClientBase, new()
    {
        public TCP_ThreadedServer() { }

        protected override void FireEvent(TCP_ServerEventCode code, Socket socket, T client)
        {
            SyncEvent(code, socket, client);
        }
    }
}
