/*
 * Runs the client side of the file transfer service over two protocols: encoded FTSPDU messages
 * sent through MsgService, and protobuf FTS_Message frames sent through SiteClient with one
 * leading byte. Transfer requests ("work sets") are kept in two lists, one per protocol, and are
 * looked up by request ID. Incoming messages are decoded here and change the status of the stored
 * requests, files and transfers. The same code also opens the matching windows: the editor, the
 * viewers and the status forms. Initialize must run before OnMyAssetIDChanged, which works out the
 * site address and asks for the mailbox. Each V1 mailbox request first clears the V1 lists, so the
 * reply rebuilds them without duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Data;
using System.Windows.Forms;
using PELDATRA.FTS;
using ProtoBuf;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using bradavan.rios.fts;


namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Holds every work set, window and record for one logged-on client; all state lives in
    /// instance fields and is shared across the handlers below.
    /// </summary>
    public class FTSManager
    {
        public const int UPLOAD_BLOCK_SIZE = 16192;
        /// <summary>
        /// Default port placed in download and upload URLs; Initialize puts m_FTPort back to this
        /// value.
        /// </summary>
        public const int FTS_PORT = 5917;

        /// <summary>
        /// Must be assigned by the caller before SendFTSMessage or LocalCertCallback run, because
        /// neither method assigns or checks it.
        /// </summary>
        public RIOSSiteClient SiteClient;
        private FTSEditor mUploadForm;
        private FTSMailboxModel mMailboxModel;
        public IAssetRepository m_AllAssets;
        /// <summary>
        /// Plain Control handed out by GetControl; nothing else in this class uses it.
        /// </summary>
        private Control mControl = new Control();
        private FrmWorkSets frmWorkSets;

        public Guid m_instanceGuid = new Guid();
        /// <summary>
        /// Set by Initialize or SessionGuid and sent as the guid parameter of every transfer URL.
        /// </summary>
        private Guid m_sessionGuid = new Guid();
        /// <summary>
        /// The upper 16 bits of this ID are the site number, both for the IP lookup and for routing
        /// PDUs to the server module.
        /// </summary>
        private uint m_myAssetID = 0;
        public uint m_siteId;
        public uint m_screenID;

        private string mLogonSiteIP;
        public string m_FTPath;
        public ushort m_FTPort = FTS_PORT;

        private RSCPClient mClient;
        private CHW_AppletIdentifiers mAppType;
        /// <summary>
        /// V1 requests; lookups scan in order and return the first entry whose RequestID matches.
        /// </summary>
        private List<IE_TransRequest> mWorkSets;
        /// <summary>
        /// V2 protobuf requests; clearAllData leaves this list untouched.
        /// </summary>
        private List<PB_TransRequest> mWorkSets2;
        /// <summary>
        /// One viewer per request ID, filled by GetRequestViewer and emptied by
        /// onRequestWindowClosed.
        /// </summary>
        private List<FTSViewer> FTSWindows = new List<FTSViewer>();

        private Form1 mLogForm;
        private FrmWorkSets frmMailboxStatus;

        /// <summary>
        /// Read by OnFileStatusUpdate, dumpMailbox and GetTransfers and emptied by clearAllData; no
        /// method in this class adds entries.
        /// </summary>
        List<IE_Transfer> m_Transfers = new List<IE_Transfer>();
        List<IE_File> m_Files = new List<IE_File>();

        public X509Certificate2Collection ClientCertificates { get; set; }
        public bool SSLMode { get; set; }
        public FTSMailboxModel Mailbox { get { return mMailboxModel; } }

        public Guid SessionGuid
        {
            get { return m_sessionGuid; }
            set { m_sessionGuid = value; }
        }

        public SiteClientEntry LogonSite { get; private set; }

        public uint MyAssetID
        {
            get { return m_myAssetID; }
            set { m_myAssetID = value; }
        }

        public string LogonSiteIP
        {
            get { return mLogonSiteIP; }
            set { mLogonSiteIP = value; }
        }

        public List<IE_TransRequest> WorkSets { get { return mWorkSets; } }
        public List<PB_TransRequest> WorkSets2 { get { return mWorkSets2; } }

        public System.Collections.ObjectModel.ObservableCollection<IE_Transfer> TransList { get; private set; }
        /// <summary>
        /// The default collection view over TransList, so every WPF binding to it shares one sort,
        /// filter and current item.
        /// </summary>
        public ICollectionView TransView { get; private set; }

        public delegate void DOnFileUploadStatus(IE_Transfer f);
        /// <summary>
        /// Raised once for each transfer of a file whose status OnFileStatusUpdate handles.
        /// </summary>
        public event DOnFileUploadStatus OnFileUploadEvent;

        public delegate void DOnLogMessage(string s);
        /// <summary>
        /// LogMessage forwards to this event; with no subscriber, messages are dropped.
        /// </summary>
        public event DOnLogMessage OnLogMessage;

        /// <summary>
        /// Builds the log form and the V2 mailbox model around this manager; the model's
        /// notifications are sent on to OpenFTSRequest.
        /// </summary>
        public FTSManager(IAssetRepository allAssets)
        {
            m_AllAssets = allAssets;
            
            mLogForm = new Form1(this);

            TransList = new System.Collections.ObjectModel.ObservableCollection<IE_Transfer>();
            TransView = CollectionViewSource.GetDefaultView(TransList);

            mWorkSets = new List<IE_TransRequest>();
            mWorkSets2 = new List<PB_TransRequest>();
            mMailboxModel = new FTSMailboxModel(this, m_AllAssets);
            mMailboxModel.OnNotificationReceived += MMailboxModel_OnNotificationReceived;
        }

        /// <summary>
        /// Opens the request carried by a V2 notification in a new request window, handing the
        /// notification along with it.
        /// </summary>
        private void MMailboxModel_OnNotificationReceived(Notification_Message nm)
        {
            Guid reqId = new Guid(nm.fts_req.RequestID);
            OpenFTSRequest(nm.fts_req, nm);

        }

        /// <summary>
        /// Uses the RSCP client stored by Initialize, so calling it earlier fails on a null client.
        /// </summary>
        internal void requestSession(Guid reqId)
        {
            mClient.Send_MediaSessionCommand(reqId, 0, 0); //screenID
        }

        // Parse Command Arguments
        private void ParseParameters(String args1)
        {
            foreach (var cmdargs in args1.Split(' '))
            {
            }
        }


        /// <summary>
        /// Returns the path that BradaVanFolders.MyDocsFileName builds from "RIOS" and
        /// "FileTransfers".
        /// </summary>
        public string GetUserHomeDir()
        {
            return BradaVanFolders.MyDocsFileName("RIOS", "FileTransfers");
        }

        /// <summary>
        /// Must run before OnMyAssetIDChanged, because the stored app type decides which mailbox
        /// protocol gets used there.
        /// </summary>
        internal void Initialize(Guid sessionGuid, RSCPClient client, CHW_AppletIdentifiers appType)
        {
            mClient = client;
            mAppType = appType;
            m_FTPort = FTS_PORT;
            m_sessionGuid = sessionGuid;
            
        }
        /// <summary>
        /// Saves the asset and logon site, works out the site IP and asks for the mailbox: the
        /// Orbit applet uses the V1 PDU and every other applet uses the V2 protobuf message.
        /// </summary>
        public void OnMyAssetIDChanged(uint assetID,SiteClientEntry logonSE)
        {
            m_myAssetID = assetID;
            LogonSite = logonSE;
            // Shift by 16 and mask, e.g. asset 0x00070012 becomes site 7.
            ushort siteId = (ushort)((m_myAssetID >> 16) & 0xffff);
            LogonSiteIP = AllSites.GetSiteIP(siteId);

            // A non-empty override IP replaces the looked-up site IP.
            if(AllSites.GetSiteOverrideIP(siteId).Length>0)
            {
                LogonSiteIP = AllSites.GetSiteOverrideIP(siteId);
            }
            if (mAppType == CHW_AppletIdentifiers.CHW_APP_ORBIT)
            {
                RequestFileTransferMailbox(FTSPDUCODE.FTSPDUCODE_MAILBOX_AUTO);
            }
            else
            {
                RequestFileTransferMailboxV2(FTSPDUCODE.FTSPDUCODE_MAILBOX_AUTO);
            }
        }
        public Control GetControl()
        {
            return mControl;
        }

        /// <summary>
        /// Starts a V1 send: an empty asset repository aborts with a message, and an empty target
        /// list returns quietly.
        /// </summary>
        public void NewSendFilesRequest(uint[] assetList)
        {
            if (m_AllAssets.Items.Count == 0)
            {
                MessageBox.Show("Asset Data is not loaded, please restart RIOSClient");
                return;
            }
            List<uint> assets = new List<uint>();
            for (int i = 0; i < assetList.Length; i++)
            {
                uint assetId = assetList[i]; ;
                assets.Add(assetId);
            }

            if(assets.Count == 0)
            {
                return;
            }

            // A fresh GUID means createWorkSet always builds a new request here; the request joins
            // mWorkSets only when the editor confirms.
            Guid reqId = Guid.NewGuid();
            var ws = createWorkSet(reqId, m_myAssetID, assets);
            ShowFTSEditor(ws);
        }
        /// <summary>
        /// On confirm the request is stored and sent, and the editor stays open so TRANSFER_ACK can
        /// reach it through OnAckTransfer. On cancel the request is removed and the editor is
        /// closed.
        /// </summary>
        public void UploadForm_OnFinishedEditing(FTSEditor UploadForm, bool confirm)
        {
            if (confirm)
            {
                addWorkSet(UploadForm.WorkSet);
                SendFTRequestMessage(UploadForm.WorkSet);

            }
            else
            {
                removeWorkSet(UploadForm.WorkSet.RequestID);
                mUploadForm.Close();
                mUploadForm = null;
            }
        }
        /// <summary>
        /// If reqID is already stored, that request comes back unchanged and senderID and
        /// destAssets are ignored. Otherwise a NEW request is built with the current time and one
        /// RIOSASSET per destination. The new request is not stored.
        /// </summary>
        internal IE_TransRequest createWorkSet(Guid reqID, uint senderID, List<uint> destAssets)
        {
            IE_TransRequest ws = findWorkSet(reqID);
            if (ws == null)
            {
                ws = new IE_TransRequest(this);
                ws.RequestID = reqID;
                ws.RequestDateTime = System.DateTime.Now;
                ws.SenderID = senderID;
                ws.Status = FTS_REQUEST_STATUS.NEW;
                foreach (uint dest in destAssets)
                {
                    RIOSASSET ra = new RIOSASSET(dest);
                    ws.Destinations.Assets.Add(ra);
                }

            }
            return ws;
        }

        /// <summary>
        /// No duplicate check; a second request with the same ID is appended, and lookups still
        /// find the earlier one.
        /// </summary>
        internal IE_TransRequest addWorkSet(IE_TransRequest ws)
        {
            mWorkSets.Add(ws);
            return ws;
        }

        /// <summary>
        /// Removes only the first request with this ID; an unknown ID does nothing.
        /// </summary>
        internal void removeWorkSet(Guid reqID)
        {
            var ws = findWorkSet(reqID);
            if (ws != null)
            {
                mWorkSets.Remove(ws);
            }

        }

        internal IE_TransRequest findWorkSet(Guid reqID)
        {
            foreach (var ws in mWorkSets)
            {
                if (ws.RequestID == reqID)
                {
                    return ws;
                }
            }
            return null;
        }

        /// <summary>
        /// V2 twin of findWorkSet, scanning mWorkSets2.
        /// </summary>
        internal PB_TransRequest findWorkSet2(Guid reqID)
        {
            foreach (var ws in mWorkSets2)
            {
                if (ws.RequestID == reqID)
                {
                    return ws;
                }
            }
            return null;
        }
        internal PB_TransRequest addWorkSet2(PB_TransRequest ws)
        {
            mWorkSets2.Add(ws);
            return ws;
        }

        internal void removeWorkSet2(Guid reqID)
        {
            var ws = findWorkSet2(reqID);
            if (ws != null)
            {
                mWorkSets2.Remove(ws);
            }

        }
        /// <summary>
        /// Reads the raw bytes as a TFileTransferReqMailbox structure; code 6 triggers a V1 mailbox
        /// request, which clears the V1 lists first.
        /// </summary>
        internal void OnClientMessage(TRSCPClientMessage msg, byte[] data)
        {
            TFileTransferReqMailbox Header = (TFileTransferReqMailbox) CommonConversion.ByteArrayToStructure(data, typeof(TFileTransferReqMailbox));
            LogMessage(Header.NodeID.ToString ());
            if ((Header.Code == 6))
            {
                RequestFileTransferMailbox(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
            }
        }

        /// <summary>
        /// Entry point for V1 PDUs. A message that fails to decode is dropped, and the outer catch
        /// logs any exception a case handler throws so it never reaches the caller.
        /// </summary>
        public void HandleFTModuleMessage(byte[] data)
        {
            try
            {
                FTSPDU pdu = new FTSPDU();
                bool decodeOK = false;
                try
                {
                    decodeOK = pdu.Decode(FTSIE.FTSPDU, data);
                }
                catch (Exception ex)
                {
                    LogMessage(ex.Message);
                }
                if (!decodeOK)
                {
                    return;
                }
                String msgID = "null-message-id";
                if (pdu.MessageID != null)
                {
                    msgID = pdu.MessageID.ToString();
                }

                LogMessage(String.Format("FTS-Module Message: {0} --- {1}", pdu.Code, msgID));

                switch (pdu.Code)
                {
                    // Fills the work sets without opening any window; this runs after
                    // OnMyAssetIDChanged asks for the mailbox.
                    case FTSPDUCODE.FTSPDUCODE_MAILBOX_AUTO:
                        // Parse off the requests
                        handle_MailboxData(pdu);
                        break;
                    // Stores the requests, then opens a new status form each time, replacing the
                    // frmMailboxStatus reference; this is skipped when asset data is empty.
                    case FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST:
                        handle_MailboxData(pdu);

                        if(m_AllAssets.Items.Count == 0)
                        {
                            MessageBox.Show("FTS is not initialized, please restart RIOSClient");
                            break;
                        }
                        frmMailboxStatus = new FrmWorkSets(this, m_AllAssets);
                        frmMailboxStatus.InitViewData();
                        frmMailboxStatus.Show();
                        break;

                    case FTSPDUCODE.FTSPDUCODE_TRANSFER_REQUEST:
                        // Decoded requests get linkRecords before being stored, the same as in
                        // handle_MailboxData.
                        IE_TransRequest xfer = pdu.TransferRequest;
                        xfer.linkRecords();
                        addWorkSet(xfer);
                        break;

                    // Marks the stored request PENDING and tells the open editor, if any, which
                    // request was acknowledged.
                    case FTSPDUCODE.FTSPDUCODE_TRANSFER_ACK:
                        {
                            var w = findWorkSet(pdu.RequestID);
                            w.Status = FTS_REQUEST_STATUS.PENDING;
                            if (mUploadForm != null)
                            {
                                mUploadForm.OnAckTransfer(pdu.RequestID);
                            }
                        }
                        break;

                    // Applies a transfer's new state and byte count to the stored record; an
                    // unknown request or transfer ID is logged, and the mailbox is dumped.
                    case FTSPDUCODE.FTSPDUCODE_TRANS_STATUS:
                        {
                            IE_Transfer t = GetTransRecord(pdu.RequestID, pdu.TransID);
                            if (t != null)
                            {
                                LogMessage(String.Format(">> Transfer Update. {0}  - {1} ", t.FileName, t.TransId));
                                LogMessage(String.Format(">> State: {0} ---> {1} ", t.TranState.ToString(), pdu.TranState.ToString()));
                                t.TranState = pdu.TranState;
                                // The status carries the running total (NotifyStatusChanged sends
                                // the record's count), so it replaces the count, as in UpdateTransferRecord.
                                t.BytesTransfered = pdu.BytesTransferred;
                                // Only the receiving side opens a window, and only once every
                                // transfer in the request is READY.
                                if (t.RecipientID == MyAssetID)
                                {
                                    var wset = findWorkSet(t.RequestId);
                                    if (wset != null)
                                    {
                                        // Starts from the total and subtracts the READY ones, e.g.
                                        // 3 transfers with 2 READY leaves 1 and no window; when
                                        // the third turns READY it reaches 0 and the viewer is
                                        // shown.
                                        int tc_count = wset.Transfers.Count;
                                        for(int i=0;i<wset.Transfers.Count;i++)
                                        {
                                            if(wset.Transfers[i].TranState == FTS_TRANS_STATUS.READY)
                                            {
                                                tc_count--;
                                            }
                                        }
                                        if(tc_count == 0)
                                        {
                                            // The request exists here, so GetRequestViewer returns
                                            // an existing viewer or a new one.
                                            var v = GetRequestViewer(wset.RequestID);
                                            v.Show();
                                        }
                                    }
                                    else
                                    {
                                        LogMessage("Warning: Status Updated for non-existing workset");
                                    }
                                }
                            }
                            else
                            {
                                LogMessage(String.Format("Transfer Record Update. TransID= {0} ", pdu.TransID));
                                LogMessage("TransState update cannot find TransID ");
                                dumpMailbox();
                            }
                        }
                        break;

                    case FTSPDUCODE.FTSPDUCODE_FILE_STATUS:
                        OnFileStatusUpdate(pdu);
                        break;

                    case FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS:
                        OnRequestStatusUpdate(pdu);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogMessage(ex.ToString ());
            }
        }

        /// <summary>
        /// Logs the index and ID of each file, then each transfer, from the flat lists rather than
        /// from the work sets.
        /// </summary>
        internal void dumpMailbox()
        {
            int i = 0;
            foreach (var f in m_Files)
            {
                LogMessage($"File: {i++} : {f.ID.ToString()} ");
            }
            i = 0;
            foreach (var t in m_Transfers)
            {
                LogMessage($"Trans: {i++} : {t.ToString()} ");
            }
        }

        /// <summary>
        /// GetRequestViewer builds and registers a hidden viewer if none exists yet, so this can
        /// add to FTSWindows without showing anything.
        /// </summary>
        internal void OnTransferStateChanged(IE_Transfer t)
        {
            FTSViewer viewer = GetRequestViewer(t.RequestId);
            if (viewer != null)
            {
                viewer.RefreshDisplay();
            }
        }

        /// <summary>
        /// Stores the new request state. AVAILABLE marks every file AVAILABLE, opens the viewer for
        /// requests we did not send, and refreshes the status form. DELETED drops the request and
        /// refreshes the form. Any other state is only stored.
        /// </summary>
        internal void OnRequestStatusUpdate(FTSPDU pdu)
        {
            LogMessage($"Request {pdu.RequestID} State Changed to : {pdu.RequestState.ToString()}");
            var workset = findWorkSet(pdu.RequestID);
            if (workset == null)
            {
                LogMessage("OnRequestStatusUpdate(): cannot find request with ID = " + pdu.RequestID.ToString());
                return;
            }
            workset.Status = pdu.RequestState;

            if (workset.Status == FTS_REQUEST_STATUS.AVAILABLE)
            {
                //find files for request
                for (int i = 0; i < workset.Files.Count; i++)
                {
                    workset.Files[i].Status = FTS_FILE_STATUS.AVAILABLE;
                }

                //if file does not originate from us, assume that a new request has been made for us, display it
                if (workset.SenderID != MyAssetID)
                {
                    NewReceiveFilesRequest(pdu);
                }

                if (frmMailboxStatus != null)
                {
                    // The form may be disposed already; a failed refresh is written to the console
                    // instead of stopping the update.
                    try
                    {
                        frmMailboxStatus.refreshGridDisplay();
                    }
                    catch
                    {
                        Console.WriteLine("Tree View Disposed");
                    }
                }
            }
            else if (workset.Status == FTS_REQUEST_STATUS.DELETED)
            {
                removeWorkSet(workset.RequestID);

                if (frmMailboxStatus != null)
                {
                    frmMailboxStatus.refreshGridDisplay();
                }
            }
        }
        /// <summary>
        /// Shows the viewer only when the request is stored; otherwise it logs and returns.
        /// </summary>
        internal void NewReceiveFilesRequest(FTSPDU pdu)
        {
            // do we have it?
            if (findWorkSet(pdu.RequestID) == null)
            {
                LogMessage("Request Not Found!");
                return;
            }

            ShowRequestWindow(pdu.RequestID);
        }

        /// <summary>
        /// Finds the file within its request, records the new status, then updates each transfer in
        /// m_Transfers whose FileId matches the file.
        /// </summary>
        internal void OnFileStatusUpdate(FTSPDU pdu)
        {
            LogMessage("OnFileStatusUpdate() ..");
            Guid fileID = pdu.FileID;
            FTS_FILE_STATUS newStatus = pdu.FileState;

            IE_File file = GetFileRecord(pdu.RequestID, fileID);
            if (file == null)
            {
                LogMessage("OnFileStatusUpdate(): File ID Could not be located");
                dumpMailbox();
                return;
            }
            if (file.Status != newStatus)
            {
                LogMessage(String.Format("File: {0} Status Change: {1} ---> {2} ", file.FileName, file.Status.ToString(), newStatus));
                file.Status = newStatus;
            }
            else
            {
                LogMessage(String.Format("File: {0} Status Unchanged: {1} ", file.FileName, file.Status.ToString()));
            }
            foreach (var trans in m_Transfers)
            {
                if (trans.FileId == file.ID)
                {
                    switch (newStatus)
                    {
                        // Sets the byte count to the full file size; PENDING and ERROR transfers
                        // turn READY, while DELIVERED and REJECTED ones keep their state.
                        case FTS_FILE_STATUS.AVAILABLE:
                            {
                                // file is now available
                                // transfer is ready, and receiver no longer needs transfer record
                                file.BytesTransferred = file.FileSize;

                                switch (trans.TranState)
                                {
                                    case FTS_TRANS_STATUS.PENDING:
                                        trans.TranState = FTS_TRANS_STATUS.READY;
                                        break;
                                    case FTS_TRANS_STATUS.ERROR:
                                        trans.TranState = FTS_TRANS_STATUS.READY;
                                        break;
                                    case FTS_TRANS_STATUS.DELIVERED:
                                        LogMessage(" File already delivered, ignoring READY state");
                                        break;
                                    case FTS_TRANS_STATUS.REJECTED:
                                        LogMessage(" File had been rejected, ignoring READY state");
                                        break;

                                }
                                break;
                            }
                        // Puts the transfer back to PENDING so a resent file can make it READY
                        // again.
                        case FTS_FILE_STATUS.ERROR:
                            {
                                // file is bad, 
                                trans.TranState = FTS_TRANS_STATUS.PENDING;
                                // Wait for sender to resend file..
                                break;
                            }

                    }
                    // Raised for each matching transfer, including file statuses that changed no
                    // transfer state.
                    if (OnFileUploadEvent != null)
                    {
                        OnFileUploadEvent.Invoke(trans);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the viewer if needed, brings it to the front if it is already visible, and
        /// otherwise shows it; an unknown request does nothing.
        /// </summary>
        internal void ShowRequestWindow(Guid reqId)
        {
            FTSViewer viewer = GetRequestViewer(reqId);
            if (viewer == null) return ;
            if (viewer.Visible)
            {
                viewer.BringToFront();
                return;
            }
            viewer.Show();

        }

        /// <summary>
        /// Only one editor exists at a time. If one is already open, it is brought forward and
        /// keeps its own work set, and ftw is not given to it.
        /// </summary>
        internal void ShowFTSEditor(IE_TransRequest ftw)
        {
            if (mUploadForm == null)
            {
                mUploadForm = new FTSEditor(this);
                mUploadForm.OnFTSEditorClosed += MUploadForm_OnFTSEditorClosed;
                mUploadForm.WorkSet = ftw;
                mUploadForm.Show();
            }
            else
            {
                mUploadForm.Show();
                mUploadForm.BringToFront();
            }
        }

        /// <summary>
        /// Clearing the field lets the next ShowFTSEditor build a fresh editor.
        /// </summary>
        private void MUploadForm_OnFTSEditorClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            mUploadForm = null;
        }

        /// <summary>
        /// Opens the editor for a stored request; an unknown ID does nothing.
        /// </summary>
        internal void ShowFTSEditor(Guid  reqId)
        {
            IE_TransRequest ftw = findWorkSet(reqId);
            if (ftw != null)
            {
                ShowFTSEditor(ftw);
            }
        }

        /// <summary>
        /// Reuses the viewer whose work set has this ID. Otherwise it builds, registers and returns
        /// a new hidden viewer when the request is stored, or null when it is not.
        /// </summary>
        FTSViewer GetRequestViewer(Guid reqId)
        {
            FTSViewer v = null;

            foreach (var w in FTSWindows)
            {
                if (w.WorkSet.RequestID == reqId)
                {
                    v = w;
                    break;
                }
            }

            if (v == null)
            {
                IE_TransRequest ftw = findWorkSet(reqId);
                if (ftw != null)
                {
                    v = new FTSViewer(this, m_AllAssets);
                    v.WorkSet = ftw;
                    v.OnFTSViewerClosed += onRequestWindowClosed;
                    FTSWindows.Add(v);
                }
            }

            return v;
        }

        /// <summary>
        /// Dropping the closed viewer makes the next lookup build a new one instead of returning a
        /// disposed form.
        /// </summary>
        void onRequestWindowClosed(FTSViewer v)
        {
            FTSWindows.Remove(v);
        }
        /// <summary>
        /// Searches only the files of the given request, so a file ID under another request returns
        /// null.
        /// </summary>
        internal IE_File GetFileRecord(Guid ReqId, Guid id)
        {
            var ws = findWorkSet(ReqId);
            if (ws == null) return null;
            foreach (var file in ws.Files)
            {
                if (file.ID == id)
                {
                    return file;
                }
            }
            return null;
        }

        internal List<IE_Transfer> GetTransfers()
        {
            return m_Transfers;
        }
        /// <summary>
        /// Searches only the transfers of the given request; null when the request or transfer is
        /// missing.
        /// </summary>
        internal IE_Transfer GetTransRecord(Guid ReqId, Guid id)
        {
            var ws = findWorkSet(ReqId);
            if (ws != null)
            {
                foreach (var transfer in ws.Transfers)
                {
                    if (transfer.TransId == id)
                    {
                        return transfer;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stores each request in the PDU after linking its records; no duplicate check, so it
        /// depends on the list having been cleared before the mailbox request.
        /// </summary>
        internal void handle_MailboxData(FTSPDU pdu)
        {
            for (int i = 0; i < pdu.RequestList.Length; i++)
            {
                IE_TransRequest ws = pdu.RequestList[i];

                ws.linkRecords();

                addWorkSet(ws);
            }
            checkActionRequired(0, 0);
        }

        /// <summary>
        /// Wraps each protobuf bundle in a PB_TransRequest that points back to this manager and
        /// stores it in mWorkSets2.
        /// </summary>
        internal void handle_MailboxDataV2(bradavan.rios.fts.FTS_Message ftm)
        {
            for(int w=0;w<ftm.Bundles.Count;w++)
            {

                PB_TransRequest ws = new PB_TransRequest(ftm.Bundles[w]) { mFTSManager = this };
                addWorkSet2(ws);
            }
            checkActionRequired(0, 0);
        }

        /// <summary>
        /// Uploads use our own asset ID as the src parameter.
        /// </summary>
        internal string GetFileUploadURL(IE_Transfer t)
        {
            return GetFileURL(t, MyAssetID);
        }
        /// <summary>
        /// Downloads use the recipient's asset ID as the src parameter.
        /// </summary>
        internal string GetFileDownloadURL(IE_Transfer t)
        {
            return GetFileURL(t, t.RecipientID);
        }
        /// <summary>
        /// Writes each ID in FTSUtils.guidStr form; any exception while building the URL is logged
        /// and an empty string is returned.
        /// </summary>
        internal string GetFileURL(IE_Transfer t, uint src)
        {
            string url="";
            try
            {
                if (t == null)
                {
                    LogMessage("Transfer record is null!");
                    return "";
                }
                else if (t.File == null)
                {
                    LogMessage("Transfer record is missing file reference");
                    return "";
                }
                var transHexId = FTSUtils.guidStr(t.TransId);
                var sesHexId = FTSUtils.guidStr(m_sessionGuid);
                var fileHexId = FTSUtils.guidStr(t.File.ID);
                var reqHexId = FTSUtils.guidStr(t.RequestId);

                // The address is HTTPS in SSLMode, else plain HTTP, on m_FTPort (FTS_PORT unless changed).
                // The src value chooses the side: for upload it is our asset ID, for download it
                // is the recipient's. Returns an empty string when the transfer or its file is
                // missing.
                url = $"{(SSLMode ? "https" : "http")}://{LogonSiteIP}:{m_FTPort}/src={src};guid={sesHexId}&tid={transHexId}&fid={fileHexId}&rid={reqHexId}&ftsclient=1";
            }
            catch(Exception ex)
            {
                LogMessage(ex.ToString());
            }
            return url;

        }

        /// <summary>
        /// Copies state and bytes transferred from t into the stored record with the same request
        /// and transfer IDs; nothing happens when no such record exists.
        /// </summary>
        internal void UpdateTransferRecord(IE_Transfer t)
        {
            IE_Transfer cur = GetTransRecord(t.RequestId, t.TransId);
            if (cur != null)
            {
                LogMessage(String.Format("Transfer Record Update. TransID= {0} ", t.TransId));
                LogMessage(String.Format("State: {0} ---> {1} ", cur.TranState.ToString(), t.TranState.ToString()));

                LogMessage(String.Format("BytesTransferred: {0} ---> {1} ", cur.ByteCounts, t.ByteCounts));

                cur.TranState = t.TranState;
                cur.BytesTransfered = t.BytesTransfered;
            }
        }

        /// <summary>
        /// Sends the transfer's current state, byte count and recipient as a TRANS_STATUS PDU, with
        /// a new message ID each time.
        /// </summary>
        internal void NotifyStatusChanged(IE_Transfer t)
        {
            FTSPDU pdu = new FTSPDU(FTSPDUCODE.FTSPDUCODE_TRANS_STATUS);

            pdu.MessageID = Guid.NewGuid();
            pdu.RequestID = t.RequestId;
            pdu.TransID = t.TransId;
            pdu.TranState = t.TranState;
            pdu.BytesTransferred = t.BytesTransfered;
            pdu.RecipientID = (int)t.RecipientID;
            SendPDUToServerModule(pdu);
        }

        internal void checkActionRequired(int newFiles, int newTransfers)
        {
        }

        /// <summary>
        /// Keeps one status form for reuse, separate from the one the MAILBOX_REQUEST case creates.
        /// </summary>
        public void ShowFTStatus()
        {
            if (frmWorkSets == null)
            {
                frmWorkSets = new FrmWorkSets(this,m_AllAssets);
            }
            if (frmWorkSets.Visible)
            {
                frmWorkSets.BringToFront();
                return;
            }
            frmWorkSets.Show();
        }

        public void ResumeDownloads()
        {
            foreach (var ws in mWorkSets)
            {
            }
        }


        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file does not exist; the exception
        /// is not caught here.
        /// </summary>
        internal long GetFileSize(string fname)
        {
            FileInfo f1 = new FileInfo(fname);
            return f1.Length;
        }


        /// <summary>
        /// Sends the whole request as a TRANSFER_REQUEST PDU from our asset ID; send errors are
        /// logged, not rethrown.
        /// </summary>
        internal void SendFTRequestMessage(IE_TransRequest ftw)
        {
            try
            {
                FTSPDU pdu = new FTSPDU(FTSPDUCODE.FTSPDUCODE_TRANSFER_REQUEST);
                pdu.RequestID = ftw.RequestID;
                pdu.SenderID = (int)m_myAssetID;
                pdu.TransferRequest = ftw;
                SendPDUToServerModule(pdu);
            }
            catch (Exception ex)
            {
                LogMessage($"OnRSCPMsgException:{ex.Message}");
            }
        }
        // Generic sendmessage function
        public void RequestFileTransferMailbox(FTSPDUCODE requestCode)
        {
            clearAllData();

            FTSPDU pdu = new FTSPDU(requestCode);
            pdu.SenderID = (int)m_myAssetID;
            SendPDUToServerModule(pdu);
            
        }
        public void RequestFileTransferMailboxV2(FTSPDUCODE requestCode)
        {
            // Clears only the V1 lists.
            clearAllData();

            // GET_MY_PACKAGES is answered through HandleFTSv2Message, which hands the reply to the
            // mailbox model.
            FTS_Message msg = new FTS_Message();
            msg.OpCode = FTS_Command.GET_MY_PACKAGES;
            msg.SenderID = MyAssetID;
            SendFTSMessage(msg);
        }

        /// <summary>
        /// Each frame is one prefix byte followed by the protobuf message; HandleFTSv2Message skips
        /// that byte when reading.
        /// </summary>
        public void SendFTSMessage(FTS_Message msg)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                ms.WriteByte((byte)150);
                ProtoBuf.Serializer.Serialize<FTS_Message>(ms, msg);
                
                SiteClient.SendModuleMessage(ms.ToArray(), RIOSConst.MODULE_FTS);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The PDU goes to the FTS module at our own site, e.g. asset 0x00030005 shifted right by
        /// 16 gives site 3.
        /// </summary>
        internal void SendPDUToServerModule(FTSPDU pdu)
        {
            BradaVan.Global.Prot.IBuffer pdu1_buffer = pdu.Encode(FTSIE.FTSPDU);
            MsgService.SendModuleMessage(pdu1_buffer, (int)(m_myAssetID >> 16), RIOSConst.MODULE_FTS);
        }

        public void LogMessage(string s)
        {
            
            if(OnLogMessage != null)
            {
                OnLogMessage(s);
            }
            
        }


        /// <summary>
        /// The log form is created once in the constructor and only hidden or shown, never rebuilt.
        /// </summary>
        public void ShowLogForm()
        {
            if(mLogForm.Visible)
            {
                mLogForm.BringToFront();
            }
            else
            {
                mLogForm.Show();
            }
        }
        public void HideLogForm()
        {
            if (mLogForm.Visible)
            {
                mLogForm.Hide();
            }
        }

        /// <summary>
        /// Empties the V1 requests, files and transfers; the V2 list and open windows are left as
        /// they are.
        /// </summary>
        internal void clearAllData()
        {
            m_Transfers.Clear();
            m_Files.Clear();
            mWorkSets.Clear();
        }
        /// <summary>
        /// Asks the server module to delete the request; the local copy goes only when a DELETED
        /// request status comes back.
        /// </summary>
        internal void sendDeleteWorksetRequest(Guid guid)
        {
            FTSPDU pdu = new FTSPDU(FTSPDUCODE.FTSPDUCODE_DELETE_REQUEST);
            pdu.SenderID = (int)m_myAssetID;
            pdu.RequestID = guid;
            SendPDUToServerModule(pdu);
        }


        /// <summary>
        /// Runs an FTS_Task2 over the stored request; an unknown ID does nothing.
        /// </summary>
        internal void TransferWorksetFiles(Guid guid)
        {
            var ws = findWorkSet(guid);
            if (ws != null)
            {
                FTS_Task2 ft = new FTS_Task2(this, ws);
                ft.Run();
            }
        }

        /// <summary>
        /// Matches the SslStream local certificate selection callback and hands the choice to
        /// SiteClient's certificate provider.
        /// </summary>
        internal X509Certificate LocalCertCallback(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
        {
            return SiteClient.GetCertProvider().SSLClient_LocalCertCallback(sender, targetHost, localCertificates, remoteCertificate, acceptableIssuers);    
        }

        public void ShowV2FileTransfer()
        {
            mMailboxModel.ShowAllTransfers();
        }

        /// <summary>
        /// Skips the prefix byte SendFTSMessage writes and needs LogonSite set by
        /// OnMyAssetIDChanged. Empty data makes the MemoryStream constructor throw, and that error,
        /// like parse errors, goes to the console.
        /// </summary>
        internal void HandleFTSv2Message(byte[] data)
        {
            try
            {
                FTS_Message msg;
                MemoryStream ms = new MemoryStream(data, 1, data.Length - 1);
                 msg = ProtoBuf.Serializer.Deserialize<bradavan.rios.fts.FTS_Message>(ms);
                mMailboxModel.OnClientFTSMessage(((SiteClientBase)this.LogonSite).SiteClient , msg );
                
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Parsing FTS Message:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Builds a NEW V2 request with a new GUID, a name from the local date and time, and one
        /// contact per asset. The request is shown in a fresh request model and is not added to
        /// mWorkSets2. Unlike the V1 path, it has no check for empty asset data or an empty list.
        /// </summary>
        internal void NewSendFilesRequest2(uint[] assetList)
        {
            FTS_TransRequest req = new FTS_TransRequest();

            req.RequestID = Guid.NewGuid().ToByteArray();
            var time = DateTime.Now;
            req.Name = "File Pkg: " + time.ToShortDateString() + " " + time.ToShortTimeString();
            req.SenderID = this.MyAssetID;
            // ToFileTimeUtc gives 100-nanosecond intervals since 1601 UTC.
            req.RequestDateTime = (ulong)DateTime.Now.ToFileTimeUtc();
            req.RequestState = PB_REQUEST_STATUS.NEW;
            
            FTSRequestModel model = new FTSRequestModel(this, m_AllAssets);
            foreach(var a in assetList )
            {
                var dest = new bradavan.rios.fts.RIOSContact() { asset_id =  a };
                req.Destinations.Add( dest ); 
            }
            model.ShowWorkset(new PB_TransRequest(req ) { mFTSManager = this },null );
        }

        /// <summary>
        /// Each call builds its own request model, so opening one request twice gives two windows.
        /// </summary>
        internal void OpenFTSRequest(FTS_TransRequest req, Notification_Message nm)
        {
            FTSRequestModel model = new FTSRequestModel(this, m_AllAssets);

            model.ShowWorkset(new PB_TransRequest(req) { mFTSManager = this }, nm);
        }
    }
}
