/*
 * A site client set up for the file-transfer application: it applies the logon credentials and
 * settings, connects to the site, and exchanges FTS_Message objects inside module messages
 * addressed to MODULE_FTS, serialized with protobuf. It registers itself as its own event sink,
 * then re-raises logon confirmation, connection-state changes and decoded FTS messages as its own
 * events, which FTSv2BaseModel subscribes to.
 */
using System;
using System.IO;
using BradaVan.Global.TCPIP;
using bradavan.rios.fts;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using static BradaVan.RIOS.CHWCommon.BSCI.SiteCertProvider;
using ProtoBuf;
using bradavan.rios.config;
using System.Windows;


namespace PELDATRA.FTS
{
    public class FileTransferSiteClient : SiteClientBase, SiteClientEventInterface
    {

        Window mWindow = null;
        public delegate void DOnConnectionStateChanged(RIOSSiteClient site, ClientConnectionState cstate);
        public event DOnConnectionStateChanged OnConnectionStateChanged;

        public delegate void DOnFTSMessage(RIOSSiteClient site, FTS_Message msg);
        public event DOnFTSMessage OnFTSMessage;


        public delegate void DOnLogonComplete(RIOSSiteClient site);
        public event DOnLogonComplete OnLogonComplete;


        public FileTransferSiteClient(RIOSLiteSite rs, Window mainWindow) :
            base(rs, BSCI_Application_Type.BSCI_APP_FILE_TRANSFER)
        {
            Site = rs;
            // The window is kept only to be passed to Connect in Execute.
            mWindow = mainWindow;
            InitSiteClient(CertStorageMode.CSM_AppSubDir);
        }

        public override void InitSiteClient(CertStorageMode CSMode)
        {
            // Base setup runs first, then this object is hooked as the sink for the SiteClient_*
            // callbacks below.
            base.InitSiteClient(CSMode);
            HookRIOSClientEvents(this);
            SiteClient.AudioCodec = RIOS_Codecs.RIOS_COMP_MULAW;
            SiteClient.KeepAliveInterval = 30;
            // Logon uses the site's client name and PIN, the same values that Execute passes to
            // Connect.
            SiteClient.UserName = Site.clientName;
            SiteClient.Password = Site.riosPin;
            ApplicationType = BSCI_Application_Type.BSCI_APP_FILE_TRANSFER;
            SiteClient.ApplicationType = BSCI_Application_Type.BSCI_APP_FILE_TRANSFER;
        }


        public void SendFTSMessage(FTS_Message msg)
        {
            try
            {
                // The frame is one leading byte followed by the protobuf body, and the receive
                // side skips exactly one byte before decoding. Any exception during serialization
                // or sending is caught and dropped, so the caller gets no failure signal.
                MemoryStream ms = new MemoryStream();
                ms.WriteByte(150);
                Serializer.Serialize(ms, msg);
                SiteClient.SendModuleMessage(ms.ToArray(), RIOSConst.MODULE_FTS);
            }
            catch (Exception e)
            {

            }
        }


        public void SiteClient_OnSiteMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer)
        {
            // Only the logon-confirm code is acted on, and the event carries this object's
            // SiteClient rather than the sc argument.
            if (mcode == BSCI_MESSAGE_CODES.BSCI_LogonConfirmCode)
            {
                // Raise an event here.
                if (OnLogonComplete != null)
                {
                    OnLogonComplete(SiteClient);
                }
            }
        }


        public void SiteClient_OnSiteModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] buffer)
        {
            Console.WriteLine("FTClient_OnSiteModuleMessageReceived");
            Console.WriteLine("Received CONFIG Module Message from Site-BSCIC");

            // Only module messages addressed to the same MODULE_FTS module used by SendFTSMessage
            // are decoded as FTS traffic.
            if (mm.DestinationModule == RIOSConst.MODULE_FTS)
            {

                try
                {
                    // Everything after the first byte is the protobuf body. An empty buffer gives
                    // a length of -1, which the MemoryStream constructor rejects, and that error
                    // is caught and logged like a decode failure.
                    int ds = buffer.Length - 1;
                    FTS_Message msg = Serializer.Deserialize<FTS_Message>(new MemoryStream(buffer, 1, ds));
                    if (OnFTSMessage != null)
                    {
                        OnFTSMessage(SiteClient, msg);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
        }


        public void SiteClient_OnMyAssetIDChanged(RIOSSiteClient sc, uint assetID)
        {
            Console.WriteLine("FTClient_OnMyAssetIDChanged");
        }

        public void SiteClient_OnSiteIDChanged(RIOSSiteClient sc, TBSCI_LogonAns ans)
        {
            Console.WriteLine("FTClient_OnSiteIDChanged");
        }


        public void SiteClient_ShowLogonError(RIOSSiteClient sc, string s)
        {
            Console.WriteLine("FTClient_ShowLogonError");
        }

        public void SiteClient_SiteConnectedEvent(RIOSSiteClient site, ClientConnectionState cstate)
        {
            Console.WriteLine("FTSSiteClient_SiteConnectedEvent");
            // Passes on the state it receives unchanged, whatever that state is.
            if (OnConnectionStateChanged != null)
            {
                OnConnectionStateChanged(site, cstate);
            }
        }

        public void Execute()
        {
            // Starts the connection with the stored site credentials and window.
            Connect(Site.clientName, Site.riosPin, mWindow);
        }
    }
}
