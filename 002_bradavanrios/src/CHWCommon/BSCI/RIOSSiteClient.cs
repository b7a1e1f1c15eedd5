/*
 * Wraps one site's BSCIClient connection: it holds the site record and certificate provider,
 * connects with credentials and an optional SSL client certificate, and turns server answers into
 * events. The constructor wires BSCIClient callbacks for certificate selection, logging, logon
 * answers and keepalives, so logon results come back through BSCIC_OnLogonAnswer, which records
 * version, port count and asset ID and raises the success or site-ID-changed events. Outgoing
 * protobuf commands are serialized and wrapped in a module-message header by SendModuleMessage.
 * While location reporting is on, the latest position is cached and sent with each keepalive for
 * the logon site.
 */
using Ionic.Zlib;
using ProtoBuf;
using BradaVan.Global.Crypto;
using BradaVan.Global.TCPIP;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using bradavan.rios.config;
using bradavan.rios.pctrl;
using bradavan.rios.rpi;
using bradavan.rios.udb;
using System;
using System.Device.Location;
using System.Windows.Interop;
namespace BradaVan.RIOS.CHWCommon.BSCI
{
	public class RIOSSiteClient: IComparable
	{
		/// <summary>
		/// Mirrors the Result codes in TBSCI_LogonAns; only 0 means success, and
		/// GetLogonErrorMessage maps the others to text.
		/// </summary>
		private enum LogonAnsResult
		{
			UDB_LOGON_SUCCESS = 0,
			UDB_INVALID_USER_ID = 1,
			UDB_UNKNOWN_APP_TYPE = 2,
			UDB_ACCESS_DENIED = 3,
			UDB_INVALID_CODEC = 4,
			UDB_INVALID_GROUP = 5,
			UDB_UNAUTHORIZED_TIME = 6,
			UDB_USER_IS_DISABLED = 7,
			UDB_USER_IS_DELETED = 8,
			UDB_UNAUTHORIZED_APP = 9,
			UDB_UNAUTHORIZED_CERT = 10,
			UDB_ACCOUNT_LOCKED = 11,
			UDB_AUTH_TIMEOUT = 12,
			UDB_RETRY_LOGON = 13,
			UDB_NOT_LICENSED = 14
		}

		public delegate void DOnShowLogonError(RIOSSiteClient sc, string msg);
		public delegate void DOnLogonSuccess(RIOSSiteClient site, TBSCI_LogonAns ans);
		public delegate void DlgOnSiteIDChanged(RIOSSiteClient sc, TBSCI_LogonAns ans);
		public delegate void DOnConfig0(RIOSSiteClient site, TBSCI_Config0 conf);
		public delegate void DOnConfig1(RIOSSiteClient site, TBSCI_Config1 conf, byte[] buffer);
		public delegate void DOnConfig1Conf(RIOSSiteClient site, TBSCI_Config1Conf conf);
		public delegate void DOnMyAssetIDChanged(RIOSSiteClient sc, uint assetID);
		public delegate void OnLogSendRecv(RIOSSiteClient site, int Scount, int Rcount);
		public delegate void OnLogStatus(RIOSSiteClient site, string msg);

		private const string _TAG = "RIOSClient_BSCI";

		public object Owner { get; set; }
		/// <summary>
		/// Returns IPOverride whenever it is not the empty string, otherwise the configured site
		/// IP, so an override set on the site wins without changing siteIP.
		/// </summary>
		public string ServerIP {
			get
			{
				if (Site.IPOverride != "")
					return Site.IPOverride;
				else
					return Site.siteIP;
			}
		}
		public ushort ServerPort { get { return (ushort)Site.sitePort;} }
		public ushort SiteID { get { return (ushort)Site.siteID; } }
		public string SiteName { get { return Site.siteName; } }
		/// <summary>
		/// UserName and Password read and write straight through to the Site record, which is where
		/// Connect stores the logon credentials.
		/// </summary>
		public string UserName { get { return Site.clientName; } set { Site.clientName = value; } }
		public string Password { get { return Site.riosPin; } set { Site.riosPin = value; } }
		public bool IsLogonSite { get { return Site.isLogonSite; } }
		public bool LogonToSite { get { return Site.isActive;} }
		private string m_ConnectionStatus = "";
		public string ConnectionStatus
		{
			get
			{
				return m_ConnectionStatus;
			}
			// Every assignment raises OnLogStatusEvent, even when the text is unchanged; LogStatus
			// is a method wrapper for this setter.
			set
			{
				m_ConnectionStatus = value;
				if( OnLogStatusEvent != null)
					OnLogStatusEvent(this, value);
			}
		}
		private BSCI_Application_Type mApplicationType;
		private bool mCheckForUpdate;
		public BSCI_Application_Type ApplicationType
		{
			get { return mApplicationType; }
			// Sets the keepalive interval, update check and WMC codec per application type; only
			// the RIOS client turns on the update check that Connect passes to BSCIClient.
			// Playback and unlisted types leave the earlier values untouched.
			set
			{
				mApplicationType = value;
				switch (value)
				{
					case BSCI_Application_Type.BSCIAT_RIOS_CLIENT:
					    {
						    KeepAliveInterval = 30;
						    mCheckForUpdate = true;
						    m_WMCCodec = RIOS_Codecs.WMC_ULAW;
						    break;
					    }
					case BSCI_Application_Type.BSCIAT_RIOS_LITE:
					    {
						    KeepAliveInterval = 30;
						    mCheckForUpdate = false;
						    m_WMCCodec = RIOS_Codecs.WMC_ULAW;
						    break;
					    }
					case BSCI_Application_Type.BSCIAT_RIOS_USER_EDITOR:
					case BSCI_Application_Type.BSCIAT_GLOBAL_CONFIG:
					    {
						    KeepAliveInterval = 30;
						    mCheckForUpdate = false;
						    m_WMCCodec = RIOS_Codecs.WMC_ULAW;
						    break;
					    }
					case BSCI_Application_Type.BSCIAT_PLAYBACK_CLIENT:
					default:
					    {
						    break;
					    }
				}
			}
		}
		public int KeepAliveInterval { get; set; }
		public BSCIClient BSCIC { get { return mBSCIClient; } }
		/// <summary>
		/// Both flags are also pushed into BSCIClient whenever one exists, so the two objects
		/// report the same logon state.
		/// </summary>
		public bool LoggingIn { get { return m_loggingIn; } set { m_loggingIn = value; if(mBSCIClient != null) mBSCIClient.LoggingIn = value; } }
		public bool LoggedIn{ get { return m_LoggedIn; } set { m_LoggedIn = value; if (mBSCIClient != null) mBSCIClient.LoggedIn = value; } }
		public event DOnShowLogonError OnShowLogonError;
		public event OnLogStatus OnLogStatusEvent;
		public event OnLogSendRecv OnLogSendRecvEvent;
		public event DOnConfig0 OnConfig0;
		public event DOnConfig1 OnConfig1;
		public event DOnConfig1Conf OnConfig1Conf;
		public event DlgOnSiteIDChanged OnSiteIDChanged;
		public event DOnMyAssetIDChanged OnMyAssetIDChanged;

		public RIOSLiteSite Site { get; set; }
		public SiteCertProvider CertProvider { get; set; }
		public SiteCertProvider.CertStorageMode CertStoreMode { get; set; }

		public RIOS_Codecs AudioCodec { get; set; }

		private BSCIClient mBSCIClient;
		public RIOS_Codecs m_WMCCodec;
		public string SSLClientCertName = "";
		private bool m_loggingIn = false;
		private bool m_LoggedIn = false;

		/// <summary>
		/// ApplicationType's setter touches neither Site nor BSCIClient, so it can run before they
		/// are assigned. SSLMode is derived here once from VPNType equal to "SSL" and is not
		/// recomputed by UpdateSiteConfig.
		/// </summary>
		public RIOSSiteClient(RIOSLiteSite rs,
			SiteCertProvider.CertStorageMode CSMode,
			BSCI_Application_Type at)
		{
			ClientGuid = Guid.NewGuid();
			ApplicationType = at;
			AudioCodec = RIOS_Codecs.WMC_ULAW;
			if (at == BSCI_Application_Type.BSCIAT_RIOS_CLIENT)
				InitSiteObjects();

			Site = rs;
			SSLMode = Site.VPNType == "SSL";
			CertStoreMode = CSMode;
			CertProvider = new SiteCertProvider(Site, CSMode);
			mBSCIClient = new BSCIClient(this);
			mBSCIClient.WaitTime = 3;
			mBSCIClient.LocalCertCallback += new LocalCertificateSelectionCallback(SSLClient_LocalCertCallback);
			mBSCIClient.LogMessageEvent += new BSCIClient.LogMessageDelegate(LogMessage);
			mBSCIClient.OnLogonAnswer += new BSCIClient.DOnLogonAnswer(this.BSCIC_OnLogonAnswer);
			mBSCIClient.OnSendKeepAlive += new BSCIClient.DOnSendKeepAlive(this.OnSendKeepAlive);
		}

		private void InitSiteObjects()
		{
			GPSEnabled = false;
		}

		/// <summary>
		/// Sends the cached position with each keepalive, only for the logon site and only while a
		/// LocationReporter exists; until a position arrives after logon it sends the 0,0
		/// coordinates set in BSCIC_OnLogonAnswer.
		/// </summary>
		private void OnSendKeepAlive(RIOSSiteClient sc)
		{
			// Send Our Location in a Keepalive
			if (IsLogonSite && LocReporter != null)
			{
				BSCIC.Send_GPSLocation(LastLocation);
			}
		}

		private TLegacyGPSLocation LastLocation;
		private LocationReporter LocReporter;

		/// <summary>
		/// Enabling starts a GPS listener that feeds LocReporter_OnPositionChanged; disabling stops
		/// and drops it, which also ends location sends in OnSendKeepAlive.
		/// </summary>
		public void SetReportLocation(bool enabled)
		{
			if (enabled)
			{
				LocReporter = new LocationReporter();
				LocReporter.OnPositionChanged += new LocationReporter.DOnPositionChanged(LocReporter_OnPositionChanged);
				LocReporter.startGPSListener();
			}
			else
			{
				if( LocReporter != null)
				{
					LocReporter.stopGPSListener();
					LocReporter = null;
				}
			}
		}

		/// <summary>
		/// Only caches the position; sending happens on the next keepalive. Course and speed are
		/// narrowed to float and the timestamp becomes Unix seconds as uint.
		/// </summary>
		private void LocReporter_OnPositionChanged(GeoPosition<GeoCoordinate> p)
		{
			if (p == null)
				return;

			LastLocation.AssetID = MyAssetID;
			LastLocation.Heading = (float)p.Location.Course;
			LastLocation.Speed = (float)p.Location.Speed;
			LastLocation.Timestamp = (uint)p.Timestamp.ToUnixTimeSeconds();
			LastLocation.Latitude = p.Location.Latitude;
			LastLocation.Longitude = p.Location.Longitude;
		}

		public int VersionNumber { get; set; }
		public int BuildRevision { get; set; }
		public int NumPorts { get; set; }

		private void BSCIC_OnLogonAnswer(RIOSSiteClient sc, TBSCI_LogonAns LastLogonAnswer)
		{
			Log.WriteDebug(ls, string.Format("Logon Answer: SiteID={0} Result-Code:{1}",
				LastLogonAnswer.SiteID, LastLogonAnswer.Result));
			if (LastLogonAnswer.Result == (int)LogonAnsResult.UDB_LOGON_SUCCESS)
			{
				LoggedIn = true;
				LogonFailCounter = 0;
				// The version is split by bit position: for example ServerVersion 0x05000123 gives
				// VersionNumber 5 from the top byte and BuildRevision 0x0123, which is 291, from
				// the low 16 bits.
				VersionNumber = ((int)LastLogonAnswer.ServerVersion >> 24) & 0xFF;
				BuildRevision = ((int)LastLogonAnswer.ServerVersion) & 0xFFFF;
				NumPorts = LastLogonAnswer.NumPorts;
				// A nonzero server SiteID that differs from the configured one is treated as a
				// site change: only the logon-site flag is updated, except for global config, and
				// OnSiteIDChanged fires, while MyAssetID is left as it was and OnLogonSuccess is
				// not raised.
				if (LastLogonAnswer.SiteID != 0 && Site.siteID != LastLogonAnswer.SiteID)
				{
					if(ApplicationType != BSCI_Application_Type.BSCIAT_GLOBAL_CONFIG)
						Site.isLogonSite = (LastLogonAnswer.AssetID != 0) ? true : false;
					if( OnSiteIDChanged != null)
						OnSiteIDChanged(this, LastLogonAnswer);
				}
				else
				{
					// The asset ID is stored before the events fire, so handlers and later audio
					// sends see it; the cached location is reset to 0,0 for this asset.
					MyAssetID = (uint)LastLogonAnswer.AssetID;
					if (LastLogonAnswer.Result == (int)LogonAnsResult.UDB_LOGON_SUCCESS)
					{
						LastLocation.AssetID = MyAssetID;
						LastLocation.Latitude = 0;
						LastLocation.Longitude = 0;

						if (OnLogonSuccess != null)
							OnLogonSuccess(this, LastLogonAnswer);
						if( OnMyAssetIDChanged != null)
							OnMyAssetIDChanged(this, (uint)LastLogonAnswer.AssetID);
					}
				}
			}
			else
			{
				// A non-zero result only logs and disconnects here; counting failures and building
				// the error text happen in OnLogonFailed.
				Log.WriteDebug(ls, "SiteClient_OnLogonAnswerEvent() Logon Failed.");
				Disconnect();
			}
		}
		public SiteCertProvider GetCertProvider()
		{
			return CertProvider;
		}

		private X509Certificate SSLClient_LocalCertCallback(object sender, string targetHost,
			 X509CertificateCollection localCertificates, System.Security.Cryptography.X509Certificates.X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			return CertProvider.SSLClient_LocalCertCallback(sender, targetHost, localCertificates, remoteCertificate, acceptableIssuers);
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", SiteName, SiteID);
		}

		protected void LogSRCounts(int SCount, int RCount)
		{
			if( OnLogSendRecvEvent != null)
				OnLogSendRecvEvent(this, SCount, RCount);
		}

		protected void LogMessage(string s)
		{
			Log.WriteDebug(_TAG, s);
		}

		/// <summary>
		/// Port IDs pack the site ID in the high 16 bits and the port number in the low 16 bits:
		/// for example 0x00030007 gives site 3 here and port 7 from GetPortNumber.
		/// </summary>
		public static ushort GetPortSiteID(uint portID)
		{
			return (ushort)((portID & 0xFFFF0000) >> 16);
		}

		public static ushort GetPortNumber(uint portID)
		{
			return (ushort)(portID & 0xFFFF);
		}

		public uint MyAssetID { get; set; }

		private void bscic_OnLogSendRecvEvent(int Scount, int Rcount)
		{
			LogSRCounts(Scount, Rcount);
		}

		public bool IsConnected { get { return mBSCIClient.IsConnected(); } }
		/// <summary>
		/// Builds a buffer of a 12-byte TBSCI_ModuleMessage header followed by the payload, and
		/// MsgSize counts both: a 20-byte payload gives MsgSize 32. Nothing is sent while
		/// disconnected, and exceptions are logged rather than thrown, so callers get no failure
		/// signal.
		/// </summary>
		public void SendModuleMessage(byte[] cmdbuf, uint moduleID)
		{
			try
			{
				if (IsConnected)
				{

					var buf = new byte[cmdbuf.Length + 12];
					var tItem = new TBSCI_ModuleMessage();
					tItem.Code = 64u;
					tItem.MsgSize = (uint)buf.Length;
					tItem.DestinationModule = moduleID;

					MarshalUtils.StructureToByteArray(tItem, buf, 0);
					System.Array.Copy(cmdbuf, 0, buf, 12, cmdbuf.Length);
					mBSCIClient.Send(buf, buf.Length, BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE);
				}
				else
				{
					Log.WriteDebug(ls, string.Format("SendModuleMessage() Site is Not Connected ID: {0} State: {1}", SiteID, ConnectionStatus));
				}

			}
			catch (Exception e)
			{
				Log.WriteDebug(ls, " SendModuleMessage() Exception: " + e.ToString());
			}
		}


		public void SendConfigCommand(ConfigCommand cCmd)
		{
			SendConfigCommand(cCmd, RIOSConst.MODULE_CONFIG);
		}

		/// <summary>
		/// Serializes the command with protobuf-net and sends the bytes as a module message; the
		/// other Send helpers follow the same pattern with their own default module.
		/// </summary>
		public void SendConfigCommand(ConfigCommand cCmd, uint moduleId)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, cCmd);
			var buf = stream.ToArray();
			SendModuleMessage(buf, moduleId );
		}

		public void SendPCTRLCommand(PCTRLMessage cCmd)
		{
			SendPCTRLCommand(cCmd, RIOSConst.MODULE_PCTRL);
		}

		public void SendPCTRLCommand(PCTRLMessage cCmd, uint moduleId)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, cCmd);
			var buf = stream.ToArray();
			SendModuleMessage(buf, moduleId );
		}

		/// <summary>
		/// Unlike the other helpers, this one always targets RIOSConst.MODULE_RPI and has no module
		/// override.
		/// </summary>
		public void SendRPICommand(RPI_Command rpiCmd)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, rpiCmd);
			var buf = stream.ToArray();
			SendModuleMessage(buf, RIOSConst.MODULE_RPI);
		}

		public void SendToUDB(UDBOperation msg)
		{
			SendToUDB(msg, RIOSConst.MODULE_UDB);
		}

		public void SendToUDB(UDBOperation msg, uint moduleId)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, msg);
			var buf = stream.ToArray();  // Send the bytes
			SendModuleMessage(buf, moduleId );
		}


		public virtual void Event_Config0(TBSCI_Config0 conf0)
		{
			if (OnConfig0 != null)
				OnConfig0(this, conf0);
		}

		public virtual void Event_Config1(TBSCI_Config1 conf1, byte[] messageData)
		{
			if (OnConfig1 != null)
				OnConfig1(this, conf1, messageData);
		}

		public virtual void Event_Config1Conf(TBSCI_Config1Conf conf1c, byte[] messageData)
		{
			if (OnConfig1Conf != null)
				OnConfig1Conf(this, conf1c);
		}

		public void LogStatus(string s)
		{
			ConnectionStatus = s;
		}
		/// <summary>
		/// Orders site clients by SiteName using culture-sensitive string comparison.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			return SiteName.CompareTo(((RIOSSiteClient)obj).SiteName);
		}

		public void OnConnectError(int NetError, string NetMessage, Exception e)
		{
			if (OnShowLogonError != null)
				OnShowLogonError(this,
						string.Format("Connection Failed with Error Code: {0}\n\nMessage: {1}",
							NetError, NetMessage));
		}


		private int LogonFailCounter { get; set; }
		public event DOnLogonSuccess OnLogonSuccess;


		/// <summary>
		/// The counter is incremented before the message is built, so the first access-denied error
		/// reads attempt #1.
		/// </summary>
		public void OnLogonFailed(RIOSSiteClient site, TBSCI_LogonAns ans)
		{
			LogonFailCounter += 1;
			if(OnShowLogonError != null)
			{
				string msg = GetLogonErrorMessage(ans.Result);
				OnShowLogonError(this, msg);
			}
		}

		/// <summary>
		/// Codes outside the enum, and 0 itself, fall through to the unspecified-error text.
		/// </summary>
		public string GetLogonErrorMessage(int Result)
		{
			string msg = "Logon Failed - Unspecified Error.";
			switch ((LogonAnsResult)Result)
			{
				case LogonAnsResult.UDB_INVALID_USER_ID: msg = " User ID does not exist in User Database"; break;
				case LogonAnsResult.UDB_UNKNOWN_APP_TYPE: msg = " Application ID is unknown to BSCIS"; break;
				case LogonAnsResult.UDB_ACCESS_DENIED:
					msg = string.Format(" Access Denied (user:{0}). Invalid Password. [attempt #{1} ]",
							this.UserName, LogonFailCounter); break;
				case LogonAnsResult.UDB_INVALID_CODEC: msg = " Client requested an unsupported or invalid Client/Server Audio Codec"; break;
				case LogonAnsResult.UDB_INVALID_GROUP: msg = " Invalid User Group."; break;
				case LogonAnsResult.UDB_UNAUTHORIZED_TIME: msg = " Unauthorized Logon Time "; break;
				case LogonAnsResult.UDB_USER_IS_DISABLED: msg = " User Account is disabled."; break;
				case LogonAnsResult.UDB_USER_IS_DELETED: msg = " User Account is Deleted. "; break;
				case LogonAnsResult.UDB_UNAUTHORIZED_APP: msg = " User Access Group Restricts using This Application"; break;
				case LogonAnsResult.UDB_UNAUTHORIZED_CERT: msg = "Client Certificate Mismatch with User Record"; break;
				case LogonAnsResult.UDB_ACCOUNT_LOCKED: msg = " Account Locked. Multiple Failed Logon Attempts "; break;
				case LogonAnsResult.UDB_AUTH_TIMEOUT: msg = " Authentication Service Timeout while processing request"; break;
				case LogonAnsResult.UDB_RETRY_LOGON: msg = " Server is Not Available Now. Please Retry Later"; break;
				case LogonAnsResult.UDB_NOT_LICENSED: msg = " RIOS Server is NOT Licensed. Please Contact Support"; break;
				default:break;
			}
			return msg;
		}

		public delegate void TCPEventNotification(ClientConnectionState ec);


		public Guid ClientGuid { get; set; }

		/// <summary>
		/// Only InitSiteObjects sets this, to false, and only for RIOS client instances.
		/// </summary>
		public bool GPSEnabled { get; private set; }

		public bool SSLMode { get; set; }
		
		public void UpdateSiteConfig(RIOSLiteSite pbsite)
		{
			Site = pbsite;
			Site.VPNType = pbsite.VPNType;
			Site.VPNCACert = pbsite.VPNCACert;
			Site.clientName = pbsite.clientName;
		}

		/// <summary>
		/// Converts the WPF window to a Win32 handle for certificate prompts;
		/// WindowInteropHelper.Handle is zero while the window has no handle yet.
		/// </summary>
		public void Connect(string LogonUsername, string LogonPassword, Window w)
		{

			IntPtr pWnd = (new WindowInteropHelper(w)).Handle;
			HandleRef hWnd = new HandleRef(w, pWnd);
			Connect(LogonUsername, LogonPassword, hWnd);
		}

		/// <summary>
		/// Stores the credentials in Site and points OS certificate prompts at the owner window. In
		/// SSL mode it also loads client certificates and selects SSLClientCertName. Codec,
		/// keepalive and application type are then handed to BSCIClient before it connects.
		/// </summary>
		public void Connect(string LogonUsername, string LogonPassword, HandleRef authOwner)
		{
			UserName = LogonUsername;
			Password = LogonPassword;
			CertProvider.OSPromptParentWindow = authOwner;
			X509Certificate2Extension.SetWindowForStore(IntPtr.Zero, authOwner);
			if (SSLMode)
			{
				CertProvider.GetClientCertificates();
				CertProvider.SSLClientCertName = SSLClientCertName;
			}
			BSCIC.SetConnectionParams(AudioCodec, KeepAliveInterval, ApplicationType);

			Console.WriteLine(string.Format("Connecting Using Username: {0} SSLMode: {1} SiteIP: {2}  IPOverride:{3} Certificate: {4} ",
				LogonUsername, SSLMode, ServerIP, Site.IPOverride, CertProvider.SSLClientCertName));
			BSCIC.Connect(mCheckForUpdate, SSLMode);
		}

		public void DefaultDisconnect()
		{
			BSCIC.Disconnect();
		}

		/// <summary>
		/// Reconnects with the credentials, certificate and parameters left by the last Connect,
		/// without reloading certificates.
		/// </summary>
		public void DefaultConnect()
		{
			BSCIC.Connect(mCheckForUpdate, SSLMode);
		}

		/// <summary>
		/// Loads client certificates and selects certName whether or not SSLMode is on.
		/// </summary>
		public void SetLogonCertificate(HandleRef authOwner, string certName, string LogonUsername, string LogonPassword)
		{
			CertProvider.OSPromptParentWindow = authOwner;
			X509Certificate2Extension.SetWindowForStore(IntPtr.Zero, authOwner);
			{
				CertProvider.GetClientCertificates();
				SSLClientCertName = certName;
				CertProvider.SSLClientCertName = SSLClientCertName;
			}
		}

		/// <summary>
		/// Unlike DefaultDisconnect, exceptions from BSCIClient are logged and swallowed, so the
		/// logon-answer handler can call it without an exception escaping.
		/// </summary>
		public void Disconnect()
		{
			try
			{
				BSCIC.Disconnect();
			}
			catch (Exception e)
			{
				Log.WriteException(ls, e);
			}
		}
		private const string ls = "RIOSSiteClient";

		public uint MyRXNetID { get; set; }
		public uint MyGRXNetID { get; set; }
		public uint MyVRXNetID { get; set; }
		public uint MyLFDNetID { get; set; }

		// Sends the Active State of the netID (Channel/PTT, GRX..) to all listed Assets
		// unless their AssetID matches the user's own assetID
		public bool SendChannelPttState(uint netID, List<AssetID> destAssets, bool PTTActive, uint currentAssetID)
		{
			// Returns false only when there is no BSCIClient; an empty list, or one holding only
			// currentAssetID, still returns true with nothing sent.
			if (mBSCIClient != null)
			{
				if (destAssets.Count > 0)
				{
					foreach (AssetID a in destAssets)
					{
						var aaid = a.CPPID;
						if (aaid != currentAssetID)
						{
							// It is a valid asset and not our current one
							mBSCIClient.Send_AudioActiveState(netID, aaid, PTTActive);
						}
					}
				}
			}
			else
				return false;
			return true;
		}

		/// <summary>
		/// The sender is MyAssetID from the last successful logon; before any logon it is still 0.
		/// </summary>
		public void SendAudioBlock(uint netID, byte[] buf)
		{
			mBSCIClient.Send_AudioBlock(netID, MyAssetID, buf, buf.Length);
		}
	}
}
