/*
 * Runs the client side of a framed binary protocol over a plain TCP or SSL connection to one site.
 * It logs on, keeps the link alive, reassembles and dispatches incoming messages, downloads client
 * updates, and builds outgoing audio, GPS and net-membership messages. Connect sets up a transport
 * client through InitTCPClient; that client's state, data and failure callbacks drive
 * OnCStateChanged and DataReceived. A Connected state sends the logon built by CreateLogonMessage,
 * and a Disconnected state reconnects while LoggingIn or LoggedIn is still set. DataReceived cuts
 * the stream into messages by their leading 4-byte size, and OnBSCIMessage decompresses them and
 * routes them to the logon, update and module handlers and then to OnBSCIMessageReceived, or to
 * OnManaged_BSCIMessage when nobody subscribes. SetConnectionParams supplies the user, password,
 * codec and application type that the logon message encodes, and OnLogonComplete starts the
 * keep-alive timer.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using BradaVan.Global.Tools;
using System.Net.Security;
using BradaVan.Global.TCPIP;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.BSCI;
using System.Reflection;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class BSCIClient : IDisposable
    {
        /// <summary>
        /// Thrown from InitTCPClient, and so from Connect, when SSL mode is requested but the
        /// site's certificate provider returns no client certificate; at that point no connect has
        /// been attempted.
        /// </summary>
        public class MissingCertException : Exception
        {
            public MissingCertException(string s)
                : base(s)
            {
            }
        }

        /// <summary>
        /// Written into the BSCIVersion field of every logon request built by CreateLogonMessage.
        /// </summary>
        public static int BSCI_VERSION = 7;
        /// <summary>
        /// Static, so one counter is shared by every instance; each site constructor bumps it and
        /// ToString prints its current value.
        /// </summary>
        private static int instanceNumber = 1;
        private RIOSSiteClient mSiteClient;

        /// <summary>
        /// Reassembly buffer for one incoming message: m_bufferSize counts the bytes collected so
        /// far and m_bufferAllocated is the array length, which Connect resets to 10000 and
        /// DataReceived grows when a message is larger.
        /// </summary>
        byte[] m_buffer;
        int m_bufferSize;
        int m_bufferAllocated;
        /// <summary>
        /// Last connection state reported by the transport; IsConnected and ConnectionState both
        /// read this copy.
        /// </summary>
        ClientConnectionState m_ccState;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the thread pumping messages; the Tick handler
        /// is attached on Connected and removed on Disconnected or Disconnect, and the timer is
        /// only started by OnLogonComplete.
        /// </summary>
        System.Windows.Forms.Timer KeepAliveTimer;
        /// <summary>
        /// Pre-serialized 8-byte keep-alive message built once in the site constructor and resent
        /// unchanged on every tick.
        /// </summary>
        byte[] KeepAlive;

        public override string ToString()
        {
            if (mSiteClient == null)
                return string.Format("BSCI Client {0} ", instanceNumber);
            else
                return string.Format("BSCI {0} instance# {1}", mSiteClient, instanceNumber);
        }

        public ClientConnectionState ConnectionState
        { get { return m_ccState; } }

        public delegate void SiteConnectedDelegate(RIOSSiteClient site, ClientConnectionState cstate);
        public event SiteConnectedDelegate SiteConnectedEvent;

        private BradaVan.Global.TCPIP.ITCP_ClientInterface m_TCPClient;

        public delegate void DOnLogonAnswer(RIOSSiteClient site, TBSCI_LogonAns ans);
        public event DOnLogonAnswer OnLogonAnswer;

        public delegate void OnModuleMessage(RIOSSiteClient site, TBSCI_ModuleMessage mm, byte[] payload);
        public event OnModuleMessage OnModuleMessageReceived;

        private static BSCIClient _instance;

        public delegate void DOnBSCIUpdateFailed(BSCIClient c);
        public event DOnBSCIUpdateFailed OnBSCIUpdateFailed;

        public delegate void DOnBSCIUpdateProgress(uint total, int progress);
        public event DOnBSCIUpdateProgress OnBSCIUpdateProgress;

        public delegate void DOnBSCIMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer);
        public event DOnBSCIMessageReceived OnBSCIMessageReceived;

        public delegate void DOnSendKeepAlive(RIOSSiteClient sc);
        public event DOnSendKeepAlive OnSendKeepAlive;


        private enum AUDIO
        {
            AUDIO_START,
            AUDIO_END
        }


        public int vidCallCount = 0;
        public TBSCI_LogonAns LastLogonAnswer;
        /// <summary>
        /// Reused by BSCI_VideoFrame for every media block, so their contents are overwritten by
        /// each new frame.
        /// </summary>
        TRIOS_MediaBlock m_rvb = new TRIOS_MediaBlock();
        TBSCI_MediaBlock m_vb = new TBSCI_MediaBlock();
        /// <summary>
        /// Captured at construction so callbacks raised on transport threads can be posted back to
        /// the constructing thread; m_mainThreadId tells whether that hop is needed.
        /// </summary>
        System.Threading.SynchronizationContext m_mainContext;
        int m_mainThreadId;
        private bool m_loggingIn = false;
        private bool m_loggedIn = false;
        public delegate void LogMessageDelegate(string msg);
        public event LogMessageDelegate LogMessageEvent;
        public delegate void DRequestShutdown();
        public event DRequestShutdown OnRelaunchForUpdate;
        public int BytesSent { get; set; }
        public int BytesReceived { get; set; }
        public delegate void OnLogSendRecv(RIOSSiteClient site, int Scount, int Rcount);
        public event OnLogSendRecv OnLogSendRecvEvent;
        System.Threading.Mutex appMutex = null;
        /// <summary>
        /// Cached serialized logon request; TryToLogon rebuilds it when null, and a failed
        /// old-style logon answer clears it so the next attempt is re-encoded.
        /// </summary>
        byte[] m_LogonMessage;

        System.Security.Cryptography.X509Certificates.X509Certificate2Collection mCertCollection;
        public X509Certificate2Collection CertCollection { get { return mCertCollection; } set { mCertCollection = value; } }
        public System.Net.Security.LocalCertificateSelectionCallback LocalCertCallback { get; set; }

        public BSCI_Application_Type ApplicationType { get; set; }
        string mUsername, mPassword;
        public RIOS_Codecs AudioCodec { get; set; }

        public int KeepAliveInterval { get; set; }
        public uint MyAssetID { get; set; }
      
        /// <summary>
        /// Update download state: m_updateSize is the total size announced by the server,
        /// m_updatePos the bytes written so far, and fsUpdate the open target file.
        /// </summary>
        uint m_updateSize = 0;
        int m_updatePos = 0;
        FileStream fsUpdate = null;

        /// <summary>
        /// m_checkForUpdate is decided per Connect; m_updateMode selects the failure path in
        /// BSCI_UpdateAns; m_isUpdating stops the final update block from being processed twice.
        /// </summary>
        bool m_checkForUpdate = false;
        bool m_updateMode = false;
        bool m_isUpdating = false;
        public bool DisableUpdate { get; internal set; }

        string _TAG = "BSCIClient";


        private bool disposedValue = false; // To detect redundant calls
   

        /// <summary>
        /// Only logs and drops the receive buffer; disposedValue makes any later call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    LogMessage($"Disposing of {ToString()}");
                }

                m_buffer = null;

                disposedValue = true;
            }
        }


        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        /// <summary>
        /// Boxed header structure reused by OnBSCIMessage for each message, so it is filled in
        /// place rather than allocated per message.
        /// </summary>
        object bscib = new TBSCI_Basic();

        public BSCIClient() 
        {

        }

        /// <summary>
        /// Lazily creates a process-wide instance through the parameterless constructor, which sets
        /// no site client, keep-alive message, timer or synchronization context.
        /// </summary>
        public static BSCIClient GetInstance()
        {
            if (_instance != null)
                return _instance;

            _instance = new BSCIClient();

            return _instance;
        }

        /// <summary>
        /// The working constructor: WaitTime defaults to 3 and is handed to each transport client
        /// that InitTCPClient creates.
        /// </summary>
        public BSCIClient(RIOSSiteClient rsc)
        {
            WaitTime = 3;
            mSiteClient = rsc;

            TBSCI_Basic msg = new TBSCI_Basic();
            msg.Code = (int)BSCI_MESSAGE_CODES.BSCI_KEEPALIVE;
            msg.MsgSize = 8;
            KeepAlive = MarshalUtils.StructureToByteArray(msg);

            m_rvb = new TRIOS_MediaBlock();
            m_vb = new TBSCI_MediaBlock();
            // Must run on the thread that will receive the connect-failure callbacks, normally the
            // UI thread, because that thread's context and id are captured here.
            m_mainContext = System.Threading.SynchronizationContext.Current;
            m_mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            KeepAliveTimer = new System.Windows.Forms.Timer();

            instanceNumber++;
        }

        public bool LoggingIn
        {
            get { return m_loggingIn; }
            set { m_loggingIn = value; }
        }

        public bool LoggedIn
        {
            get { return m_loggedIn; }
            set { m_loggedIn = value; }
        }


        public UInt16 WaitTime { get; set; }
    
        public bool IsConnected()
        {
            return m_ccState == ClientConnectionState.cstConnected;
        }

        /// <summary>
        /// Removes this instance's handlers from any existing transport before deciding which one
        /// to use, so an old client no longer raises events into this object.
        /// </summary>
        private void InitTCPClient(bool SSLMode)
        {
            if (ClientConnection != null)
            {
                detachHandlers();
            }

            // In SSL mode an existing client is kept and only its certificate list is refreshed; a
            // new SSLClient is built only when none exists.
            if (SSLMode)
            {
                if (ClientConnection == null)
                {
                    SSLClient sslc = new SSLClient(mSiteClient.ServerIP, mSiteClient.ServerPort);
                    sslc.WaitTime = WaitTime;
                    sslc.CertCollection = this.CertCollection;
                    sslc.LocalCertCallback = this.LocalCertCallback;      
                    sslc.OnSSL_Client += m_TCPClient_OnSSL_Client;
                    sslc.NotifyWriteDone += sslc_NotifyWriteDone;
                    sslc.OnConnectFailed += sslc_OnConnectFailed;
                    sslc.CertCollection = new X509CertificateCollection();    

                    ClientConnection = sslc;
                }

                // The certificate is fetched on every call, so a changed certificate from the
                // provider is used on the next Connect; a null result throws before any connect is
                // tried.
                var certificate = mSiteClient.CertProvider.GetClientCert();
                if (certificate != null)
                {
                    ((SSLClient)ClientConnection).CertCollection.Clear();
                    ((SSLClient)ClientConnection).CertCollection.Add(certificate);
                }
                else
                {
                    throw new MissingCertException("SSL Mode and Missing client Certificate");
                }
            }
            else
            {
                // Plain mode always builds a new TCP_Client; assigning it through ClientConnection
                // disconnects the previous one.
                TCP_Client sslc = new TCP_Client();
                sslc.WaitTime = WaitTime;
                sslc.OnTCP_Client += tcpc_OnTCP_Client;
                sslc.OnConnectFailed += sslc_OnConnectFailed;
                sslc.NotifyWriteDone += sslc_NotifyWriteDone;

                ClientConnection = sslc;
            }
        }

        /// <summary>
        /// Order matters: the transport is set up first, any existing connection is then dropped,
        /// and only afterwards are the login flags set, because Disconnect clears LoggingIn and
        /// LoggedIn.
        /// </summary>
        public void Connect(bool checkForUpdate, bool SSLMode)
        {
            InitTCPClient(SSLMode);

            if (checkForUpdate && DisableUpdate)
            {
                Log.WriteWarning("BSCIC", "CheckForUpdate enabled - But DisableUpdates is Set.");
            }

            // Since == binds tighter than &, this is checkForUpdate AND NOT DisableUpdate AND
            // IsLogonSite; the single & also evaluates IsLogonSite every time.
            m_checkForUpdate = checkForUpdate & DisableUpdate == false & mSiteClient.IsLogonSite;
            m_bufferAllocated = 10000;
            m_buffer = new byte[m_bufferAllocated];

            // After InitTCPClient succeeds ClientConnection is never null here, so Disconnect
            // always runs; it stops the keep-alive timer and clears the flags before the fresh
            // connect.
            if (ClientConnection != null)
                Disconnect();

            LoggedIn = false;
            LoggingIn = true;
            // LoggingIn set just above is what makes the later Connected state send the logon
            // instead of disconnecting.
            ClientConnection.Connect(mSiteClient.ServerIP, mSiteClient.ServerPort);
        }

        /// <summary>
        /// Runs on whichever thread the transport raises it; off the constructing thread the error
        /// report is posted through the captured context, so the site client always sees it on that
        /// thread.
        /// </summary>
        void sslc_OnConnectFailed(BradaVan.Global.TCPIP.ITCP_ClientInterface sender, int ErrorCode, string ErrorMessage, Exception e)
        {
            if (Thread.CurrentThread.ManagedThreadId == m_mainThreadId)
            {
                mSiteClient.OnConnectError(ErrorCode, ErrorMessage, e);
            }
            else
            {
                m_mainContext.Post(delegate
                {
                    mSiteClient.OnConnectError(ErrorCode, ErrorMessage, e);
                }, null);
            }
        }

        void sslc_NotifyWriteDone(ITCP_ClientInterface tcpi)
        {
        }

        /// <summary>
        /// Clears both login flags before telling the transport to disconnect, so the resulting
        /// Disconnected state in OnCStateChanged does not trigger an automatic reconnect.
        /// </summary>
        public void Disconnect()
        {
            LoggedIn = false;
            LoggingIn = false;
            KeepAliveTimer.Enabled = false;
            // Removing a new EventHandler works because delegates compare equal by target and
            // method; it undoes the subscription made on Connected.
            KeepAliveTimer.Tick -= new EventHandler(KeepAliveTimer_Tick);

            if (m_TCPClient != null)
                m_TCPClient.Disconnect("Explicit");
        }

        /// <summary>
        /// Each transport type exposes its own events, so the client is cast to its concrete type
        /// to unsubscribe the same three handlers InitTCPClient attached.
        /// </summary>
        private void detachHandlers()
        {
            if (ClientConnection != null)
            {
                if (ClientConnection is BradaVan.Global.TCPIP.SSLClient)
                {
                    ((BradaVan.Global.TCPIP.SSLClient)ClientConnection).OnSSL_Client -= m_TCPClient_OnSSL_Client;
                    ((BradaVan.Global.TCPIP.SSLClient)ClientConnection).NotifyWriteDone -= sslc_NotifyWriteDone;
                    ((BradaVan.Global.TCPIP.SSLClient)ClientConnection).OnConnectFailed -= sslc_OnConnectFailed;
                }
                else if (ClientConnection is BradaVan.Global.TCPIP.TCP_Client)
                {
                    ((BradaVan.Global.TCPIP.TCP_Client)ClientConnection).OnTCP_Client -= tcpc_OnTCP_Client;
                    ((BradaVan.Global.TCPIP.TCP_Client)ClientConnection).NotifyWriteDone -= sslc_NotifyWriteDone;
                    ((BradaVan.Global.TCPIP.TCP_Client)ClientConnection).OnConnectFailed -= sslc_OnConnectFailed;
                }
            }
        }

        public ITCP_ClientInterface ClientConnection
        {
            get 
            {
                return m_TCPClient; 
            }
            // Replacing the transport disconnects the previous one with the reason "retry" first,
            // so two clients never stay connected at once.
            set 
            {
                if (m_TCPClient != null)
                {
                    m_TCPClient.Disconnect("retry");
                }
                m_TCPClient = value; 
            }
        }

        /// <summary>
        /// Shared entry point for both transport types: state changes update m_ccState before
        /// OnCStateChanged runs, so IsConnected already reflects the new state inside it.
        /// </summary>
        void m_TCPClient_OnSSL_Client(BradaVan.Global.TCPIP.ITCP_ClientInterface sender, BradaVan.Global.TCPIP.TCP_Client.TCP_ClientEventArgs e)
        {
            try
            {
                BradaVan.Global.TCPIP.TCP_Client.TCP_ClientEventCode ecode = e.Code;
                switch (ecode)
                {
                    case BradaVan.Global.TCPIP.TCP_Client.TCP_ClientEventCode.eoConnectStateChanged:
                        {
                            m_ccState = sender.CState;
                            OnCStateChanged(this, m_ccState);
                            break;
                        }
                    case BradaVan.Global.TCPIP.TCP_Client.TCP_ClientEventCode.eoDataReceived:
                        {
                            // Received bytes are pulled from the transport and handed to
                            // DataReceived; any exception from parsing or from subscribers is
                            // logged and swallowed here.
                            byte[] buffer = m_TCPClient.GetData();

                            if (buffer.Length > 0)
                                DataReceived(buffer, buffer.Length);
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_TAG, ex);
            }
        }

        /// <summary>
        /// The plain TCP client raises a differently typed event, so this adapter forwards it to
        /// the SSL handler.
        /// </summary>
        void tcpc_OnTCP_Client(BradaVan.Global.TCPIP.TCP_Client sender, BradaVan.Global.TCPIP.TCP_Client.TCP_ClientEventArgs e)
        {
            m_TCPClient_OnSSL_Client(sender,  e);
        }

        /// <summary>
        /// Reacts to transport state changes; SiteConnectedEvent is raised again at the end for
        /// every state, including the two handled cases.
        /// </summary>
        public void OnCStateChanged(BSCIClient Sender, ClientConnectionState newState)
        {
            switch (newState)
            {
                case ClientConnectionState.cstDisconnected:
                    {
                        // Any partially reassembled message is discarded, so a new connection
                        // starts reading at a message boundary.
                        m_bufferSize = 0;

                        if (SiteConnectedEvent != null)
                            SiteConnectedEvent(mSiteClient, newState);

                        // Reconnects automatically only while a login is in progress or
                        // established; an explicit Disconnect clears both flags first and so
                        // prevents this.
                        if (m_loggingIn || m_loggedIn)
                        {
                            m_TCPClient.Connect(mSiteClient.ServerIP, mSiteClient.ServerPort);
                        }

                        KeepAliveTimer.Tick -= new EventHandler(KeepAliveTimer_Tick);
                        KeepAliveTimer.Enabled = false;
                    }
                    break;

                case ClientConnectionState.cstConnected:
                    {
                        // The Tick handler is attached here, but ticks only happen after
                        // OnLogonComplete starts the timer.
                        m_bufferSize = 0;
                        KeepAliveTimer.Tick += new EventHandler(KeepAliveTimer_Tick);
                        LogMessage("Logging in.");
                        // A connection that appears without a pending login is closed again.
                        if (m_loggingIn)
                            TryToLogon();
                        else
                            Disconnect();
                    }
                    break;

                case ClientConnectionState.cstConnecting:
                    LogMessage("Connecting..");
                    break;

                case ClientConnectionState.cstBusy:
                    LogMessage("Connecting..");
                    break;

                case ClientConnectionState.cstIdle:
                    LogMessage("Waiting.");
                    break;
            }
            if (SiteConnectedEvent != null)
                SiteConnectedEvent(mSiteClient, newState);
        }
      
        private int GetFileVersionCode()
        {
            Version ver = this.GetType().Assembly.GetName().Version;
            return ver.Revision + 0x800000 + (ver.Minor << 24);
        }

        /// <summary>
        /// Returns false without sending when there is no transport; otherwise sends the whole
        /// array and adds its length to BytesSent.
        /// </summary>
        public bool Send(byte[] buffer)
        {
            if (m_TCPClient == null)
                return false;

            m_TCPClient.Send(buffer, buffer.Length);
            BytesSent += buffer.Length;
            LogSRCount();

            return true;
        }

        /// <summary>
        /// Sends only the first size bytes of the buffer; mid does not affect what is sent.
        /// </summary>
        public bool Send(byte[] buffer, int size, BSCI_MESSAGE_CODES mid)
        {
            m_TCPClient.Send(buffer, size);
            BytesSent += size;
            LogSRCount();
            return true;
        }

        /// <summary>
        /// Stores the session settings, copies the user name and password from the site with null
        /// turned into an empty string, and builds the logon message immediately.
        /// </summary>
        public void SetConnectionParams(RIOS_Codecs codecId, int vKeepAliveInt, BSCI_Application_Type applicationType)
        {
            ApplicationType = applicationType;
            AudioCodec = codecId;
            KeepAliveInterval = vKeepAliveInt;
            // The timer takes milliseconds, so the interval in seconds is multiplied by 1000; a
            // Windows Forms timer rejects intervals below 1, so a zero interval throws here.
            SetKeepAliveInterval(KeepAliveInterval * 1000);
            mUsername = mSiteClient.UserName;
            if (mUsername == null)
                mUsername = "";
            mPassword = mSiteClient.Password;
            if (mPassword == null)
                mPassword = "";

            CreateLogonMessage();
        }

        /// <summary>
        /// Serializes a fixed-layout logon request from the current settings; the byte arrays are
        /// fresh and zero-filled, so each text field keeps at least its last byte as zero.
        /// </summary>
        public void CreateLogonMessage()
        {
            TBSCI_LogonReq msg = new TBSCI_LogonReq();
            msg.MsgSize = Marshal.SizeOf(msg);
            msg.Code = 0;
            msg.ApplicationType = (int)ApplicationType;
            msg.BSCIVersion = BSCI_VERSION;
            // 0x0207 is the base flag set; for the global config application it becomes 0x0A07.
            msg.SessionFlags = 0x0207;
            
            if (ApplicationType == BSCI_Application_Type.BSCIAT_GLOBAL_CONFIG)
                msg.SessionFlags |= 0x0800;
            
            msg.AudioCompression = (int)AudioCodec;
            msg.SiteID = mSiteClient.SiteID;

            msg.UserID = new byte[32];
      
            msg.ClientName = new byte[32];
            msg.Username = new byte[100];
            msg.Password = new byte[100];
          
            // Asset logon is requested only for the client and lite application types, and only
            // when connecting to the logon site.
            int flag = (ApplicationType == BSCI_Application_Type.BSCIAT_RIOS_CLIENT || ApplicationType == BSCI_Application_Type.BSCIAT_RIOS_LITE) && mSiteClient.IsLogonSite ? 1 : 0;

             msg.LogonToAsset = flag;

            Guid cguid = mSiteClient.ClientGuid;

            msg.GUID = new byte[16];
            Buffer.BlockCopy(cguid.ToByteArray(), 0, msg.GUID, 0, 16);         
           

            // ASCII encoding turns any non-ASCII character into '?', one byte per character.
            byte[] ap = Encoding.ASCII.GetBytes(mPassword);
            byte[] au = Encoding.ASCII.GetBytes(mUsername);
            int idex1, idex2;
            idex1 = ap.Length > 31 ? 31 : ap.Length;
            Buffer.BlockCopy(ap, 0, msg.UserID, 0, idex1);
            // Copies are capped one byte short of the field: a 120-character user name puts its
            // first 99 bytes in Username and its first 31 in ClientName, leaving a trailing zero
            // in each.
            idex1 = au.Length > 99 ? 99 : au.Length;
            Buffer.BlockCopy(au, 0, msg.Username, 0, idex1);
            idex2 = ap.Length > 99 ? 99 : ap.Length;
            Buffer.BlockCopy(ap, 0, msg.Password, 0, idex2);          
            idex1 = au.Length > 31 ? 31 : au.Length;                      
            Buffer.BlockCopy(au, 0, msg.ClientName, 0, idex1);
           

            m_LogonMessage = MarshalUtils.StructureToByteArray(msg);
        }

        /// <summary>
        /// An unknown application type only writes to the console and returns, leaving the
        /// connection open without a logon.
        /// </summary>
        void TryToLogon()
        {
            if (BSCI_Application_Type.BSCIAT_UNKNOWN == ApplicationType)
            {
                Console.WriteLine("UNKOWN APPLICATION TYPE");
                return;
            }

            // Builds the message lazily, which covers the case where it was cleared after a failed
            // old-style logon answer.
            if (m_LogonMessage == null)
            {
                CreateLogonMessage();
            }

            Send(m_LogonMessage, m_LogonMessage.Length, BSCI_MESSAGE_CODES.BSCI_LOGON_REQ);
        }

        /// <summary>
        /// Handles the server's answer to an update request; a non-zero Result is the size of the
        /// update in bytes, and zero means no download follows.
        /// </summary>
        void BSCI_UpdateAns(TBSCI_UpdateAns msg)
        {
            bool error = false;
         
            try
            {        
                if (msg.Result == 0)
                {
                    // In update mode a zero result is reported as a failure; otherwise, when
                    // update checking is on, the logon is sent again.
                    if (m_updateMode)
                    {
                        if (OnBSCIUpdateFailed != null)
                            OnBSCIUpdateFailed(this);
                    }
                    else
                    {
                        if (m_checkForUpdate)
                        {
                            TryToLogon();
                        }
                    }
                }
                else
                {
                    // The download starts from position 0 into a newly created UPDATE.EXE in the
                    // client's application data folder, replacing any previous file; blocks then
                    // arrive in BSCI_UpdateBlock.
                    m_updateSize = msg.Result;
                    m_updatePos = 0;

                    string spath = BradaVanFolders.AppDataRiosClientFileName("UPDATE.EXE");                  
                    fsUpdate = new FileStream(spath, FileMode.Create);
                    
                }
            }
            catch (Exception ex)
            {
                error = true;
                Log.WriteException("BSCIC", ex);
            }

            // Any exception while opening the file is logged and reported through
            // OnBSCIUpdateFailed.
            if (error && OnBSCIUpdateFailed != null)
                OnBSCIUpdateFailed(this);

        }

        /// <summary>
        /// Sends a media-block header followed by the serialized location; MsgSize covers both
        /// parts, so the two separate sends form one message on the wire.
        /// </summary>
        public void Send_GPSLocation(TLegacyGPSLocation lloc)
        {
            TBSCI_MediaBlock vb = new TBSCI_MediaBlock();
            uint hdrSize = (uint)Marshal.SizeOf(vb);
            byte[] bGPS = MarshalUtils.StructureToByteArray(lloc);       

            vb.Code = (uint)BSCI_MESSAGE_CODES.BSCI_GPS_LOCATION;
            vb.MsgSize = hdrSize + (uint)bGPS.Length;
            vb.sourceNetId = (0);
            vb.sourcePort = MyAssetID;
            vb.MediaFlags = (1412); 
            vb.Timestamp = 0;

            byte[] buffer = MarshalUtils.StructureToByteArray(vb);
            // The two sends each add to BytesSent and raise the counter event on their own.
            Send(buffer);
            Send(bGPS);
        }

        // Counters for logging Send and Recv Messages
        void ResetCounters()
        {
            BytesSent = 0;
            BytesReceived = 0;
            KeepAliveTimer.Enabled = false;
        }

        /// <summary>
        /// Raised after every send and receive with the running totals, not the per-call sizes.
        /// </summary>
        void LogSRCount()
        {
            if (OnLogSendRecvEvent != null)
                OnLogSendRecvEvent(mSiteClient,BytesSent, BytesReceived);
        }

        void LogMessage(string s)
        {
            if (LogMessageEvent != null)
                LogMessageEvent(s);
        }

        /// <summary>
        /// Takes seconds, unlike SetKeepAliveInterval which takes milliseconds, and does nothing if
        /// the timer is already running, so an interval set earlier is not overridden then.
        /// </summary>
        void StartKeepAliveTimer(int KAInterval)
        {
            if (KeepAliveTimer.Enabled == false)
            {
                KeepAliveTimer.Interval = KAInterval * 1000;
                KeepAliveTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Stops the timer while changing the interval and then restores its previous enabled
        /// state, so this never starts a stopped timer.
        /// </summary>
        public void SetKeepAliveInterval(int interval)
        {
            bool restart = KeepAliveTimer.Enabled;

            if (KeepAliveTimer.Enabled)
            {
               KeepAliveTimer.Enabled = false;
            }
            KeepAliveTimer.Interval = interval;
          
            KeepAliveTimer.Enabled = restart;
        }

        void KeepAliveTimer_Tick(object sender, EventArgs e)
        {
            SendKeepAlive();
        }

        /// <summary>
        /// Reassembles messages from arbitrary chunks: each message starts with a 4-byte total
        /// length that includes itself. For a 20-byte message arriving as 3 and then 17 bytes, the
        /// first chunk fills 3 header bytes; the second completes the header with 1 byte, then
        /// copies min(20 - 4, 16) = 16 bytes, reaching 20 and dispatching.
        /// </summary>
        void DataReceived(byte[] data, int size)
        {
            BytesReceived += size;
            LogSRCount();

            int p = 0;
            while (size > 0)
            {
                // The header is collected first because the length cannot be read until all 4
                // bytes are present.
                if (m_bufferSize < 4)	// We dont have the Fixed Size Header, Capture as much data as we need 
                {
                    // to complete the fixed size header
                    ushort cpysize = (ushort)Math.Min(4 - m_bufferSize, size);
                    if (m_bufferSize + cpysize > m_bufferAllocated)
                    {
                        m_bufferAllocated = m_bufferSize + cpysize;
                        Array.Resize<byte>(ref m_buffer, m_bufferAllocated);
                    }

                    Buffer.BlockCopy(data, p, m_buffer, m_bufferSize, cpysize);
                    size -= cpysize;
                    p += cpysize;
                    m_bufferSize += cpysize;
                }

                // Copies no more than the rest of the current message, so bytes of the next
                // message stay in data and are handled on the next loop pass.
                if (size > 0)	// capture what we can to compelte the message
                {
                    UInt32 msgsize = (UInt32)MarshalUtils.Int32FromBytes(m_buffer);
                    // compute the size necessary to complete the message
                    int dcpy = (int)Math.Min((msgsize - m_bufferSize), size);
                    if (m_bufferSize + dcpy > m_bufferAllocated)
                    {
                        m_bufferAllocated = m_bufferSize + dcpy;
                        Array.Resize<byte>(ref m_buffer, m_bufferAllocated);
                    }
                    Buffer.BlockCopy(data, p, m_buffer, m_bufferSize, dcpy);
                    size -= dcpy;
                    p += dcpy;
                    m_bufferSize += dcpy;
                    // Once complete, the message is dispatched and the buffer emptied; an
                    // exception from dispatch is logged and the buffer is still reset, so one bad
                    // message does not stall later ones.
                    if (m_bufferSize == msgsize)
                    {
                        try
                        {
                            OnBSCIMessage(m_buffer, m_bufferSize);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(_TAG, ex);
                        }

                        m_bufferSize = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the prebuilt keep-alive through the sized Send and then notifies subscribers.
        /// </summary>
        void SendKeepAlive()
        {
            LogMessage("Sending BSCI keep-alive ");
            Send(KeepAlive, KeepAlive.Length, BSCI_MESSAGE_CODES.BSCI_KEEPALIVE);
            if (OnSendKeepAlive != null)
                OnSendKeepAlive(mSiteClient);
        }

        /// <summary>
        /// The second 32-bit word holds the message code in its low byte and, when compressed, the
        /// uncompressed total size in the upper 24 bits. For the word 0x00012C05 the code is 5 and
        /// the size 0x12C = 300: the zlib data after the 8-byte header unpacks into a new 300-byte
        /// buffer whose header is rewritten as size 300 and code 5.
        /// </summary>
        void OnBSCIMessage(byte[] ibuffer, int ibsize)
        {
            MarshalUtils.ByteArrayToStructure(ibuffer, ref bscib);
            TBSCI_Basic bscib2 = (TBSCI_Basic)bscib;
            int codeword = MarshalUtils.Int32FromBytes(ibuffer, 4);
            BSCI_MESSAGE_CODES mcode = (BSCI_MESSAGE_CODES)(codeword & 0x0000FF);

            codeword >>= 8;
            byte[] buffer;
            int size = ibsize;

            buffer = ibuffer;

            // The length in the parsed header must equal the reassembled length, otherwise the
            // exception aborts dispatch and DataReceived logs it.
            if (bscib2.MsgSize != size)
                throw new Exception("Invalid BSCI Message Size");

            if (codeword > 0)
            {
                // Compressed
                byte[] src = new byte[ibsize - 8];
                Buffer.BlockCopy(ibuffer, 8, src, 0, ibsize - 8);
                byte[] dest = Ionic.Zlib.ZlibStream.UncompressBuffer(src);

                buffer = new byte[codeword];

                CommonConversion.Int32ToBytes((uint)codeword, buffer, 0);
                CommonConversion.Int32ToBytes((uint)mcode, buffer, 4);
                Buffer.BlockCopy(dest, 0, buffer, 8, codeword - 8);
            }
            else
            {
                // Both branches produce a fresh array, so handlers may keep the buffer after the
                // reassembly buffer is reused for the next message.
                buffer = new byte[ibsize];
                Buffer.BlockCopy(ibuffer, 0, buffer, 0, ibsize);
                if (bscib2.MsgSize != size)
                    throw new Exception("Invalid BSCI Message Size");
            }

            // Logon answers come in three sizes: 32 bytes is the older layout, 48 bytes the
            // intermediate one, and anything else is read as the full layout, with a warning
            // unless it is 52 bytes.
            switch (mcode)
            {
                case BSCI_MESSAGE_CODES.BSCI_LOGON_ANS:
                    {
                        uint myversion;
                       
                        // Fields the old layout lacks are filled in, with a fixed server version
                        // of 0x0E000000; with that value any client whose Minor is 14 or more has
                        // a version code of at least 0x0E800000, so no update is requested.
                        if (bscib2.MsgSize == 32)
                        {
                            object tbsciLa314 = new TBSCI_LogonAns314();
                            MarshalUtils.ByteArrayToStructure(buffer, ref tbsciLa314);

                            TBSCI_LogonAns314 tbsciLa = (TBSCI_LogonAns314)tbsciLa314;
                            LastLogonAnswer = new TBSCI_LogonAns();
                            LastLogonAnswer.MsgSize = Marshal.SizeOf(LastLogonAnswer);
                            LastLogonAnswer.Code = tbsciLa.Code;
                            LastLogonAnswer.Result = tbsciLa.Result;
                            LastLogonAnswer.NumServers = tbsciLa.NumServers;
                            LastLogonAnswer.AssetID = tbsciLa.AssetID;
                            LastLogonAnswer.UserRights = tbsciLa.UserRights;
                            LastLogonAnswer.NumPhysicalPorts = tbsciLa.NumPhysicalPorts;
                            LastLogonAnswer.SiteID = tbsciLa.SiteID;
                            LastLogonAnswer.ServerVersion = (int)0x0E000000;    // we build it because we will contact the specific running site
                            LastLogonAnswer.NumPorts = 0;
                            LastLogonAnswer.VideoBasePort = 0;
                            // A rejected old-style logon to a site other than the logon site, made
                            // with a password, clears the password and the cached message, so the
                            // next logon is encoded with an empty password.
                            if (tbsciLa.Result != 0 && !mSiteClient.IsLogonSite && mPassword.Length > 0)
                            {
                                mPassword = "";
                                m_LogonMessage = null;
                                ClientConnection.Disconnect("RetryLogon");
                                Disconnect();
                            }
                        }
                        else if (bscib2.MsgSize == 48)
                        {
                            object tbsciLa316 = new TBSCI_LogonAns316();
                            MarshalUtils.ByteArrayToStructure(buffer, ref tbsciLa316);

                            TBSCI_LogonAns316 tbsciLa = (TBSCI_LogonAns316)tbsciLa316;
                            LastLogonAnswer = new TBSCI_LogonAns();
                            LastLogonAnswer.MsgSize = Marshal.SizeOf(LastLogonAnswer);
                            LastLogonAnswer.Code = tbsciLa.Code;
                            LastLogonAnswer.Result = tbsciLa.Result;
                            LastLogonAnswer.NumServers = tbsciLa.NumServers;
                            LastLogonAnswer.AssetID = tbsciLa.AssetID;
                            LastLogonAnswer.UserRights = tbsciLa.UserRights;
                            LastLogonAnswer.NumPhysicalPorts = tbsciLa.NumPhysicalPorts;
                            LastLogonAnswer.SiteID = tbsciLa.SiteID;
                            LastLogonAnswer.ServerVersion = tbsciLa.ServerVersion;
                            LastLogonAnswer.NumPorts = tbsciLa.NumPorts;
                            LastLogonAnswer.VideoBasePort = tbsciLa.VideoBasePort;
                        }
                        else
                        {
                            if (bscib2.MsgSize != 52)
                            {
                                Log.WriteWarning("BSCIC", $"Expected LogonAns Size = 52, Actual {bscib2.MsgSize} bytes");
                            }

                            object tbsciLa = new TBSCI_LogonAns();
                            MarshalUtils.ByteArrayToStructure(buffer, ref tbsciLa);
                            TBSCI_LogonAns tbsciLa0 = (TBSCI_LogonAns)tbsciLa;

                            LastLogonAnswer = tbsciLa0;
                        }

                        // An update is requested only on the logon site, when checking is enabled
                        // for this connection, and when the server reports a higher version code
                        // than GetFileVersionCode.
                        myversion = (uint)GetFileVersionCode();

                        if (mSiteClient.IsLogonSite && m_checkForUpdate && LastLogonAnswer.ServerVersion > myversion)
                        {
                            LogMessage("Checking for Update ...");

                            TBSCI_UpdateReq csi = new TBSCI_UpdateReq();

                            csi.MsgSize = (uint)Marshal.SizeOf(csi);
                            csi.Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_REQ;
                            csi.ApplicationType = (uint)BSCI_Application_Type.BSCIAT_RIOS_CLIENT;
                            csi.ClientVersion = myversion;

                            byte[] bMsg = MarshalUtils.StructureToByteArray(csi);

                            Send(bMsg, (int)csi.MsgSize, BSCI_MESSAGE_CODES.BSCI_UPDATE_REQ);
                        }

                        // Subscribers get the normalized answer whichever of the three sizes
                        // arrived.
                        if (OnLogonAnswer != null)
                            OnLogonAnswer(mSiteClient, LastLogonAnswer);
                    }
                    break;

                case BSCI_MESSAGE_CODES.BSCI_UPDATE_ANS:
                    {
                        object tbsciua = new TBSCI_UpdateAns();
                        MarshalUtils.ByteArrayToStructure(buffer, ref tbsciua);
                        TBSCI_UpdateAns msg = (TBSCI_UpdateAns)tbsciua;
                        BSCI_UpdateAns(msg);
                        // The update answer and update blocks return early, so they never reach
                        // OnBSCIMessageReceived or OnManaged_BSCIMessage.
                        return;
                    }

                case BSCI_MESSAGE_CODES.BSCI_UPDATE_BLOCK:
                    BSCI_UpdateBlock(buffer);
                    return;

                case BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE:
                    {
                        object tbsciModuleMessage = new TBSCI_ModuleMessage();
                        MarshalUtils.ByteArrayToStructure(buffer, ref tbsciModuleMessage);
                        TBSCI_ModuleMessage tbsciModuleMessage2 = (TBSCI_ModuleMessage)tbsciModuleMessage;
                        // The module message header is 12 bytes; everything after it up to MsgSize
                        // is copied out as the payload, so a 40-byte message gives a 28-byte
                        // payload.
                        int psize = (int)tbsciModuleMessage2.MsgSize - 12;
                        byte[] payload = new byte[psize];
                        Buffer.BlockCopy(buffer, 12, payload, 0, psize);
                        if (OnModuleMessageReceived != null)
                            OnModuleMessageReceived(mSiteClient, tbsciModuleMessage2, payload);
                        break;
                    }
            }

            // A subscriber to OnBSCIMessageReceived receives every message not returned early
            // above, including logon answers, and then OnManaged_BSCIMessage is not called.
            if (OnBSCIMessageReceived != null)
                OnBSCIMessageReceived(mSiteClient, mcode, buffer);
            else
                OnManaged_BSCIMessage(mcode, buffer);
        }



        /// <summary>
        /// Creates a named mutex, asking for initial ownership, and keeps it in appMutex.
        /// </summary>
        Mutex GetApplicationMutex()
        {
            appMutex = new System.Threading.Mutex(true, "RIOS_CLIENT");

            return appMutex;
        }

        /// <summary>
        /// Writes one block of the update download; blocks that arrive without an open, writable
        /// update file are dropped.
        /// </summary>
        void BSCI_UpdateBlock(byte[] buffer)
        {
            try
            {
                if (fsUpdate == null)
                    return;
                if (fsUpdate.CanWrite == false)
                    return;      

                object tbsciub = new TBSCI_UpdateBlock();
                MarshalUtils.ByteArrayToStructure(buffer, ref tbsciub);
                TBSCI_UpdateBlock msg = (TBSCI_UpdateBlock)tbsciub;

                // A block with only its 8-byte header marks the end of the download: the file is
                // flushed and closed, the running assembly's path is put in RIOS_CLIENT_PATH, and
                // OnRelaunchForUpdate is raised.
                if (msg.MsgSize == 8)
                {
                    // this is the end of the message this is the cue to exit and re-launch...
                    if (m_isUpdating)
                        return;

                    m_isUpdating = true;

                    fsUpdate.Flush();
                    fsUpdate.Close();

                    // sleep for 2 seconds to make sure the file is closed before RIOS_Client Restarts

                    Thread.Sleep(2000);

                    Assembly hostInfo = Assembly.GetExecutingAssembly();
                    string spath = hostInfo.Location;

                    Environment.SetEnvironmentVariable("RIOS_CLIENT_PATH", spath);
                    GetApplicationMutex().ReleaseMutex();
                    GetApplicationMutex().Close();

                    if (OnRelaunchForUpdate != null)
                        OnRelaunchForUpdate();
                }
                else
                {
                    // Every data block is acknowledged with a 12-byte ack before its data is
                    // written.
                    TBSCI_UpdateAck ua;
                    ua.MsgSize = 12;
                    ua.Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_ACK;
                    ua.Ack = 0;

                    byte[] buffer2 = new byte[12];

                    MarshalUtils.StructureToByteArray(ua, buffer2, 0);

                    Send(buffer2, 12, BSCI_MESSAGE_CODES.BSCI_UPDATE_ACK);

                    // The data follows the 8-byte header, so a 1032-byte block writes 1024 bytes
                    // and moves m_updatePos forward by 1024 before progress is reported against
                    // m_updateSize.
                    int cnt = (int)msg.MsgSize - 8;
                    fsUpdate.Write(buffer, 8, cnt);

                    m_updatePos += cnt;

                    if (OnBSCIUpdateProgress != null)
                        OnBSCIUpdateProgress(m_updateSize, m_updatePos);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_TAG, ex);
            }
        }

        /// <summary>
        /// Fallback dispatch used only when OnBSCIMessageReceived has no subscribers; both audio
        /// codes and both media codes share one handler each, some codes are accepted silently, and
        /// unknown codes are logged.
        /// </summary>
        public void OnManaged_BSCIMessage(BSCI_MESSAGE_CODES code, byte[] buffer)
        {
            int bsize = buffer.Length;

            switch (code)
            {
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK:
                    {
                        BSCI_AudioBlock(buffer, bsize);
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX:
                    {
                        BSCI_AudioBlock(buffer, bsize);
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_IND:
                    {

                        break;
                    }
                case BSCI_MESSAGE_CODES.BSCI_CI_UPDATE:
                    {

                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_MEDIA_BLOCK:
                    {
                        BSCI_VideoFrame(buffer, bsize);
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_MEDIA_LASTBLOCK:
                    {
                        BSCI_VideoFrame(buffer, bsize);
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_REQ_DATA:
                    {
                        BSCI_ReqData(buffer, bsize);

                        break;
                    }
                case BSCI_MESSAGE_CODES.BSCI_LOGON_COMPLETE:

                    break;

                default:
                    {
                        LogMessage(string.Format("Received: {0} ", code));
                    }
                    break;
            }
        }

        public void BSCI_ReqData(byte[] buffer, int bsize)
        {
            object tbsci_rd = new TBSCI_DataRequest();
            MarshalUtils.ByteArrayToStructure(buffer, ref tbsci_rd);
            TBSCI_DataRequest msg = (TBSCI_DataRequest)tbsci_rd;
        }

        /// <summary>
        /// Parses an incoming audio block whose header is three bytes shorter than the marshalled
        /// structure, the same layout Send_AudioBlock produces.
        /// </summary>
        public void BSCI_AudioBlock(byte[] buffer, int bsize)
        {
            object tbsci_acb = new TBSCI_AudioBlock();
            MarshalUtils.ByteArrayToStructure(buffer, ref tbsci_acb);
            TBSCI_AudioBlock acb = (TBSCI_AudioBlock)tbsci_acb;

            int hsize = Marshal.SizeOf(acb) - 3;
            int dsize = bsize - hsize;

            TRIOS_AudioBlock abdata = new TRIOS_AudioBlock();

            // Fields are read at fixed offsets: stream id at byte 8, source net id at 9 and source
            // port at 13, with the audio data after the header.
            abdata.StreamID = buffer[8];
            abdata.sourceNetId = (uint)MarshalUtils.Int32FromBytes(buffer, 9);
            abdata.sourcePort = (uint)MarshalUtils.Int32FromBytes(buffer, 13);
            abdata.audiobuffer = new byte[dsize];

            Buffer.BlockCopy(buffer, hsize, abdata.audiobuffer, 0, dsize);
        }

        /// <summary>
        /// Reuses m_vb and m_rvb for each frame; vidCallCount counts every call, including the
        /// empty blocks that are skipped.
        /// </summary>
        public void BSCI_VideoFrame(byte[] buffer, int bsize)
        {
            vidCallCount++;
            object o = m_vb;
            MarshalUtils.ByteArrayToStructure(buffer, ref o);
            m_vb = (TBSCI_MediaBlock)o;

            int hsize = Marshal.SizeOf(m_vb);
            int dsize = (int)m_vb.MsgSize - hsize;
            // A block holding only its header carries no media and leaves m_rvb unchanged.
            if (dsize == 0)
                return; // ignore zero length buffers

            m_rvb.StreamName = "";
            try
            {
                // m_rvb points into the message buffer with an offset rather than copying the
                // media; this is safe to keep because OnBSCIMessage hands over a new array for
                // each message.
                m_rvb.mediaBuffer = buffer;
                m_rvb.mediaBufferOffset = (uint)hsize;
                m_rvb.mediaSize = dsize;
                m_rvb.MediaFlags = m_vb.MediaFlags;
                m_rvb.sourceNetId = m_vb.sourceNetId;
                m_rvb.sourcePort = m_vb.sourcePort;              
            }
            catch (Exception ex)
            {
                Log.WriteException(_TAG, ex);
            }
        }

        /// <summary>
        /// Builds an extended audio block: the marshalled header puts the two ids at offsets 12 and
        /// 16, but the wire format packs them right after the one-byte stream id at 9 and 13, so
        /// the sent header is three bytes shorter.
        /// </summary>
        public void Send_AudioBlock(uint SrcNetID, uint SrcPortID, byte[] buf, int bsize)
        {          
            TBSCI_AudioBlock msg = new TBSCI_AudioBlock();

            msg.Code = (uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX;
            uint hdrsize = (uint)(Marshal.SizeOf(msg) - 3);
            msg.MsgSize = hdrsize + (uint)bsize;
            msg.sourceNetId = SrcNetID;
            msg.sourcePortId = SrcPortID;
            msg.StreamID = 0;
            byte[] header = MarshalUtils.StructureToByteArray(msg);

            // Moves the 8 id bytes down three places; the copy runs upward, so each source byte is
            // read before it can be overwritten.
            for (int i = 0; i < 8; i++)
                header[i + 9] = header[i + 12];

            byte[] d = new byte[hdrsize + bsize];
            Buffer.BlockCopy(header, 0, d, 0, (int)hdrsize);
            Buffer.BlockCopy(buf, 0, d, (int)hdrsize, bsize);

            Send(d, d.Length, BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX);
        }

        /// <summary>
        /// Tells the server a talk state for one destination port; the start action serializes as 0
        /// and the end action as 1.
        /// </summary>
        public void Send_AudioActiveState(uint netID, uint destPortID, bool talking)
        {
            TBSCI_AudioActive tba = new TBSCI_AudioActive();

            tba.MsgSize = (uint)Marshal.SizeOf(tba);
            tba.Code = (uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_ACTIVE;
            tba.NetID = netID;
            tba.DestPortID = destPortID;
            if (talking)
                tba.Action = (uint)AUDIO.AUDIO_START;
            else
                tba.Action = (uint)AUDIO.AUDIO_END;

            var x = MarshalUtils.StructureToByteArray(tba);

            Send(x, x.Length, BSCI_MESSAGE_CODES.BSCI_AUDIO_ACTIVE);
        }

        public void CheckForUpdates()
        {
            TBSCI_UpdateReq msg = new TBSCI_UpdateReq();

            msg.MsgSize = (uint)Marshal.SizeOf(msg);
            msg.Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_REQ;

            msg.ClientVersion = 1;
        }

        /// <summary>
        /// Starts keep-alives using KeepAliveInterval in seconds; has no effect if the timer is
        /// already running.
        /// </summary>
        public void OnLogonComplete()
        {
            StartKeepAliveTimer(KeepAliveInterval);
        }

        /// <summary>
        /// Serializes a net update: the fixed header followed by one record per member. NumMembers
        /// and InsertIndex are bytes, so values above 255 wrap, and a name longer than 128 bytes
        /// makes CopyTo throw.
        /// </summary>
        public void SendNetMessageToServer(TRCNet net, NET_ACTION netAction, int insertIndex)
        {       
            TBSCI_NetUpdate netUpdate = new TBSCI_NetUpdate();
            TNetMember member = new TNetMember();
            int net_size = Marshal.SizeOf(netUpdate);
            int member_size = Marshal.SizeOf(member);
            int num_members = net.NumMembers;
            // The size is computed from NumMembers, so it must agree with the number of items in
            // Members.
            int msg_size = net_size + (num_members * member_size);
            byte[] msgData = new byte[msg_size];
            

            netUpdate.MsgSize = (uint)msg_size;
            netUpdate.Code = (uint)BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_IND;
            netUpdate.Type = net.Type;
            netUpdate.NetAction = ( byte)netAction;
            netUpdate.InsertIndex = (byte)insertIndex;
            netUpdate.NetID = net.ID;
            netUpdate.Name = new byte[128];
            MarshalUtils.ToByteArray(net.Name).CopyTo(netUpdate.Name, 0);
            netUpdate.NumMembers = net.NumMembers;

            MarshalUtils.StructureToByteArray(netUpdate, msgData, 0);
            if (net.Members != null)
            {
                int k = 0;
                // Member k is written at 149 + k * member_size; with an 8-byte member, k = 2
                // starts at byte 165.
                foreach (TNetMember m in net.Members)
                {
                    int j = 149 + k * member_size;
                    MarshalUtils.StructureToByteArray(m, msgData, j);
                    k++;
                }
            }
            Send(msgData, msg_size, BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_IND);
        }

        /// <summary>
        /// Deletes a net by id; the update carries no members and an empty name.
        /// </summary>
        public void RemoveNet(uint NetID)
        {        
            TRCNet net = new TRCNet();
            net.ID = NetID;
            net.NumMembers = 0;
            net.Members = new List<TNetMember>(0);
            net.Name = "";

            SendNetMessageToServer(net, NET_ACTION.NET_ACTION_DELNET, 0);
        }

        /// <summary>
        /// The members listed are removed from the net; the count is truncated to a byte, as in
        /// SendNetMessageToServer.
        /// </summary>
        public void RemoveAssetsFromNet(uint NetID, List<TNetMember> members)
        {
            TRCNet net = new TRCNet();
            net.ID = NetID;
            net.NumMembers = (byte)members.Count;
            net.Members = members;
            net.Name = "";

            SendNetMessageToServer(net, NET_ACTION.NET_ACTION_DELMB, 0);
        }

        /// <summary>
        /// InsertIndex is passed on as the position at which the server inserts the members,
        /// truncated to a byte.
        /// </summary>
        public void AddAssetsToNet(uint NetID, List<TNetMember> members, int InsertIndex)
        {
            TRCNet net = new TRCNet();
            net.ID = NetID;
            net.NumMembers = (byte)members.Count;
            net.Members = members;
            net.Name = "";

            SendNetMessageToServer(net, NET_ACTION.NET_ACTION_ADDMB, InsertIndex);
        }

        /// <summary>
        /// Members is null here, so only the header with the new name is sent.
        /// </summary>
        public void ChangeNetName(uint NetID, String newName)
        {
            TRCNet net = new TRCNet();
            net.ID = NetID;
            net.NumMembers = 0;
            net.Members = null;
            net.Name = newName;

            SendNetMessageToServer(net, NET_ACTION.NET_ACTION_CHANGE_NAME, 0);
        }

        /// <summary>
        /// Returns true as soon as the request is sent; the server assigns the new net's id, which
        /// is why 0 is sent.
        /// </summary>
        public bool CreateNet(NET_TYPE NetType, String NetName, List<TNetMember> Ports)
        {
            TRCNet net = new TRCNet();
            net.ID = 0;  // Id Dosnt Matter when creating a new net
            net.Type = (byte)NetType;
            net.NumMembers = (byte)Ports.Count;
            net.Members = Ports;
            net.Name = NetName;

            SendNetMessageToServer(net, NET_ACTION.NET_ACTION_ADDNET, 0);
            return true;
        }
    }
}
