/*
 * A base view model that owns one file-transfer site client and turns the client's events into
 * view-model state. Start creates the client on first use, hooks its events and connects; Stop
 * disconnects and drops the client, so the next Start builds a new one. Incoming FTS messages pass
 * through one handler that captures mailbox replies into mailboxData and calls OnFTSServiceReady
 * before passing the message to the overridable OnFTSMessage. Connection changes update
 * ConnectionState for bindings.
 */
using System;
using BradaVan.Common.Visual.MVVM;
using bradavan.rios.fts;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHW.FTS;
using System.Collections.Generic;
using System.Windows;
using bradavan.rios.config;
using BradaVan.Global.TCPIP;
using System.Linq;

namespace PELDATRA.FTS
{
    public class FTSv2BaseModel : ViewModelBase
    {

        protected FileTransferSiteClient mFTC;
        protected FTSManager mFTSManager;

        public uint MyAssetId
        {
            get
            {
                // Falls back to 0 when no manager was supplied.
                if (mFTSManager != null)
                {
                    return mFTSManager.MyAssetID;
                }
                return 0;
            }
        }


        /// <summary>
        /// Set only when an FTS_GetMailbox reply arrives, and null until then.
        /// </summary>
        public List<FTS_TransRequest> mailboxData { get; private set; }

        public ClientConnectionState ConnectionState { get; set; }

        public string CurrentSiteName {
            get {
                // Formats the site as "id - name @ ip" while a client exists; InitFTClient raises
                // the change notification when the client is created.
                if (mFTC != null)
                { 
                return string.Format("{0} - {1} @ {2}", mFTC.Site.siteID, mFTC.Site.siteName, mFTC.Site.siteIP);
                } else
                {
                    return " n/a ";
                }

            }
        }


        public FTSv2BaseModel(FTSManager ftm)
        {
            mFTSManager = ftm;
        }


        private void InitFTClient(Window win, RIOSLiteSite site)
        {
            // Once a client exists, the window and site from later calls are ignored until Stop
            // clears the client.
            if (mFTC == null)
            {
                mFTC = new FileTransferSiteClient(site, win);
                mFTC.InitSiteClient(SiteCertProvider.CertStorageMode.CSM_AppSubDir);
                mFTC.OnConnectionStateChanged += new FileTransferSiteClient.DOnConnectionStateChanged(OnConnectionStateChanged);
                mFTC.OnFTSMessage += Ftc_OnFTSMessage;
                mFTC.OnLogonComplete += Ftc_OnLogonComplete;
                OnPropertyChanged(nameof(CurrentSiteName));
            }
        }


        // this is called to show everything.  Even if we're opening from an incoming message balloon
        public void Start(Window win, RIOSLiteSite site)
        {

            InitFTClient(win, site);
            // Connects first, then reports CCS_CONNECTING; later states arrive through
            // OnConnectionStateChanged.
            mFTC.Execute();
            ConnectionState = ClientConnectionState.CCS_CONNECTING;
            OnPropertyChanged(nameof(ConnectionState));

        }


        public void Stop()
        {

            if (mFTC != null)
            {
                mFTC.Disconnect();
                // Nulling the client after Disconnect lets a later Start create and hook a fresh
                // one.
                mFTC = null;
            }
            ConnectionState = ClientConnectionState.CCS_NOT_CONNECTED;
            OnPropertyChanged(nameof(ConnectionState));
        }


        // upon connect, send abort
        private void Ftc_OnLogonComplete(RIOSSiteClient site)
        {
            // Runs on the logon-confirmed event that FileTransferSiteClient raises, and sends over
            // the same client.
            FTS_Message abortTransfer = new FTS_Message();
            abortTransfer.OpCode = FTS_Command.FTS_Abort_File_Transfers;
            mFTC.SendFTSMessage(abortTransfer);
        }

        // all messages come through this module.
        private void Ftc_OnFTSMessage(RIOSSiteClient site, FTS_Message msg)
        {
            Console.WriteLine(string.Format("FTClient_OnSiteMessageReceived ( {0} )", msg.OpCode));
            if (msg.OpCode == FTS_Command.FTS_GetMailbox)
            {
                // The reply's bundles are copied into a new list that replaces any earlier
                // mailbox, and OnFTSServiceReady runs before OnFTSMessage sees the same message.
                mailboxData = new List<FTS_TransRequest>();
                foreach (FTS_TransRequest ftt in msg.Bundles)
                {
                    mailboxData.Add(ftt);
                }
                OnFTSServiceReady();
            }

            OnFTSMessage(site, msg);
        }

        

        protected virtual void OnFTSMessage(RIOSSiteClient site, FTS_Message msg)
        {
        }

        protected virtual void OnFTSServiceReady()
        {
            // give children a chance to call their load bundle process.
        }

        // this can be overridden to handle connection events.
        protected virtual void OnConnectionStateChanged(RIOSSiteClient site, ClientConnectionState cstate)
        {
            // Overrides should keep this update, or ConnectionState stops following the client.
            ConnectionState = cstate;
            OnPropertyChanged(nameof(ConnectionState));
        }


    }
}
