/*
 * Keeps the mailbox list of file-transfer requests for the all-transfers window and filters it for
 * display. Mailbox data arrives through the base class's message handling and is wrapped into
 * PB_TransRequest objects in AllWorksets. UpdateViewWorksets then copies the ones that pass the
 * ready/pending flags and the incoming/outgoing view mode into Worksets, which the window binds to
 * through its DataContext. ShowAllTransfers opens or reuses the single window and starts the site
 * connection. The selection, the command predicates and the column setup all read the window
 * reference it keeps, and that reference is cleared when the window closes.
 */
using BradaVan.RIOS.CHW.FTS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;
using System.IO;
using bradavan.rios.fts;
using BradaVan.RIOS.CHWCommon.BSCI;



namespace PELDATRA.FTS
{
    public class FTSMailboxModel : FTSv2BaseModel
    {
        public enum MailboxSortOrder { ByName, BySender, ByState, ByDate }

        /// <summary>
        /// Raised with the notification payload of each FTS_Notification message; nothing is raised
        /// when there are no subscribers.
        /// </summary>
        public delegate void DOnNotificationReceived(Notification_Message nm);
        public event DOnNotificationReceived OnNotificationReceived;

        private IAssetRepository m_allAssets;
        /// <summary>
        /// Backing field for SelectedViewMode; the default FTShowAll applies no sender-based
        /// filtering until the mode is changed.
        /// </summary>
        private FTViewMode mSelectedRadioButton = FTViewMode.FTShowAll;


        // The public Worksets property is what the main Mailbox Window is supposed to display.   We use this filtereing mechanisim to allow
        // seeing all of the incoming, outgoing, or any together.
        private bool mShowReadyX = true;
        private bool mShowPendingX = true;
        /// <summary>
        /// The single all-transfers window, or null before ShowAllTransfers runs and again after
        /// the window closes.
        /// </summary>
        private Window_AllTransfers mWinAll = null;

        public FTViewMode SelectedViewMode
        {
            get { return mSelectedRadioButton; }
            set
            {
                // Stored before SetViewMode so UpdateViewWorksets filters with the new mode and
                // rebuilds the grid columns for it.
                mSelectedRadioButton = value;
                SetViewMode(value);
                return;
            }
        }

        /// <summary>
        /// True if we want to show the  ready transfers
        /// </summary>
        public bool ShowReadyTrans
        {
            get { return mShowReadyX; }
            set
            {
                // Every change re-runs UpdateViewWorksets, so Worksets reflects the flag at once.
                mShowReadyX = value;
                UpdateViewWorksets();
            }
        }

        /// <summary>
        /// True if we want to show the pending transfers.
        /// </summary>
        public bool ShowPendingTrans
        {
            get { return mShowPendingX; }
            set
            {
                mShowPendingX = value;
                UpdateViewWorksets();
            }
        }



        /// <summary>
        /// UpdateViewWorksets clears and refills this collection rather than replacing it, so the
        /// window keeps its binding to the same instance.
        /// </summary>
        public ObservableCollection<PB_TransRequest> Worksets { get; set; }

        /// <summary>
        /// Contains all mailbox data, the Worksets collection is how its filtered/sorted
        /// </summary>
        private ObservableCollection<PB_TransRequest> AllWorksets { get; set; }

        public bool ShowSiteSelector { get; set; }


        public FTSMailboxModel(FTSManager mFTSManager, IAssetRepository m_allAssets) : base(mFTSManager)
        {
            this.mFTSManager = mFTSManager;
            this.m_allAssets = m_allAssets;
            // Both collections must exist before the flag setters below, because each setter calls
            // UpdateViewWorksets, which clears and iterates them; mWinAll is still null here, so
            // no grid columns are set up yet.
            Worksets = new ObservableCollection<PB_TransRequest>();
            AllWorksets = new ObservableCollection<PB_TransRequest>();
            ShowReadyTrans = true;
            ShowPendingTrans = true;


            InitCommands();
        }
        // Fill in our ICommands
        private void InitCommands()
        {
            ShowSiteSelector = false;

            // Each GUIAction takes an execute action, a can-execute predicate, a label and an
            // image resource path; the selection-based commands stay disabled while SelectedItem
            // is null.
            CloseWindowCommand = new GUIAction(param =>
            {
                CloseWin();
            }, param => { return true; }, " Close ", "");


            ShowTransferCommand = new GUIAction(param =>
            {
                ViewSelected();
            },
             param => { return (SelectedItem != null); }, " View Transfer ", "");

            NewBundleCommand = new GUIAction(param =>
            {
                CreateNewBundle();
            }, param => { return true; }, " New Transfer ", "/CHWCommon;component/Resources/list16_add.png");

            ViewBundleCommand = new GUIAction(param =>
            {
                ViewSelected();
            }, param => { return (SelectedItem != null); }, " View Transfer", "/CHWCommon;component/Resources/show.png");

            OpenFolderCommand = new GUIAction(param =>
            {
                OpenFolder();
            }, param => { return (SelectedItem != null); }, " View Downloads", "/CHWCommon;component/Resources/folder.png");


            ReloadMailboxCommand = new GUIAction(param =>
            {
                ReloadMailbox();
            }, param => { return true; }, " Reload ", "/CHWCommon;component/Resources/refresh.png");
        }


        private void ReloadMailbox()
        {
            // Start reuses an existing client, so this reconnects it, and the refreshed list
            // arrives through the message handlers below.
            Start(mWinAll, this.mFTSManager.LogonSite.Site);
        }

        // Once we get confirmation that we're ready we can read go into view only mode.
        protected override void OnFTSServiceReady()
        {
            // Runs after the base class has copied an FTS_GetMailbox reply into mailboxData, so
            // the list passed on is that reply's bundles.
            base.OnFTSServiceReady();
            SetWorksets(mailboxData);
        }


        public void SetWorksets(List<FTS_TransRequest> mbdata)
        {

            // Replaces the whole mailbox: each incoming request is wrapped with this model's
            // manager, then the visible list is rebuilt from scratch; an empty list leaves both
            // collections empty.
            AllWorksets.Clear();
            Worksets.Clear();
            foreach (FTS_TransRequest wk in mbdata)
            {
                AllWorksets.Add(new PB_TransRequest(wk) { mFTSManager = mFTSManager });
            }
            UpdateViewWorksets();
        }

        protected void UpdateViewWorksets()
        {
            // A request reaches Worksets only if it passes three checks in turn: ready requests
            // need ShowReadyTrans, non-ready ones need ShowPendingTrans, and the view mode must
            // accept its sender. With ShowReadyTrans false, a PB_READY request fails the first
            // test and is dropped; with ShowPendingTrans false, a PB_UNCONFIRMED request passes
            // the first test and fails the second.
            Worksets.Clear();
            foreach (PB_TransRequest wk in AllWorksets)
            {
                if ((wk.Status != PB_REQUEST_STATUS.PB_READY) || (ShowReadyTrans))
                {
                    if (wk.Status == PB_REQUEST_STATUS.PB_READY || ShowPendingTrans)
                    {
                        // Direction is decided by comparing SenderID with MyAssetId, which is 0
                        // when there is no manager.
                        switch (SelectedViewMode)
                        {
                            case FTViewMode.FTShowAll: Worksets.Add(wk); break;
                            case FTViewMode.FTShowIncoming:
                                if (wk.SenderID != MyAssetId) // skip outgoing messages
                                {
                                    Worksets.Add(wk);
                                }
                                break;
                            case FTViewMode.FTShowOutgoing:
                                if (wk.SenderID == MyAssetId) // only outgoing (sender is me)
                                {
                                    Worksets.Add(wk);
                                }
                                break;
                        }
                    }
                }

            }
            // Raised explicitly after the refill so bindings re-read the property; the column
            // layout follows the mode only while a window is open.
            OnPropertyChanged("Worksets");
            // Update column visibility in mailbox here.
            if (mWinAll != null)
            {
                mWinAll.SetupGridColumns(SelectedViewMode);
            }
        }


        protected override void OnFTSMessage(RIOSSiteClient site, FTS_Message msg)
        {
            // FTS_GetMailbox is not listed because the base class has already turned it into
            // OnFTSServiceReady; any other opcode is ignored here.
            switch (msg.OpCode)
            {
                case FTS_Command.FTS_GetTransferList:   // going to handle this myself
                    // A transfer-list reply replaces the mailbox in the same way as the initial
                    // mailbox load.
                    SetWorksets(msg.Bundles);
                    break;
                case FTS_Command.FTS_Notification:
                    if (OnNotificationReceived != null)
                    {
                        OnNotificationReceived(msg.Notification);
                    }
                    break;
            }
            ;
        }

        /// <summary>
        /// Lets code outside the class feed a message through the same handling as messages
        /// arriving on this model's own client.
        /// </summary>
        public void OnClientFTSMessage(RIOSSiteClient site, FTS_Message msg)
        {
            OnFTSMessage(site, msg);
        }



        /// <summary>
        /// Creates a new empty bundle and starts supplying to the send to ui
        /// </summary>
        internal void CreateNewBundle()
        {
            FTS_TransRequest trs = new FTS_TransRequest();

            // A fresh GUID in byte form gives the request a unique ID, and the sender is set to
            // this asset, so the request counts as outgoing in the view filters.
            trs.RequestID = Guid.NewGuid().ToByteArray();
            DateTime tt = DateTime.Now;
            trs.Name = "File Pkg: " + tt.ToShortDateString() + " " + tt.ToShortTimeString();
            trs.SenderID = mFTSManager.MyAssetID;

            // Stored as a UTC Windows file time, the count of 100-nanosecond intervals since 1601,
            // cast to ulong; the Name above uses local time instead.
            trs.RequestDateTime = (ulong)DateTime.Now.ToFileTimeUtc();
            trs.RequestState = PB_REQUEST_STATUS.PB_UNCONFIRMED;
            // The request is not added to the mailbox here; it is only handed to a new
            // FTSRequestModel through ShowWorkset.
            PB_TransRequest pbt = new PB_TransRequest(trs) { mFTSManager = mFTSManager };

            FTSRequestModel frm = new FTSRequestModel(mFTSManager, m_allAssets);
            frm.ShowWorkset(pbt, null);
        }


        /// <summary>
        /// Index into the window's list, set from the view; -1 means nothing is selected.
        /// </summary>
        public int SelectedIndex { get; set; }

        private PB_TransRequest SelectedItem
        {
            // Resolved through the window on every read, so it is null whenever nothing is
            // selected or no window is open; the command predicates rely on this.
            get
            {
                if ((SelectedIndex != -1) && (mWinAll != null))
                {
                    return mWinAll.GetItemAt(SelectedIndex);
                }
                return null;
            }
        }


        

        private void ViewSelected()
        {
            // Reached through the show and view commands, whose predicates already require a
            // selection.
            if (SelectedIndex != -1)
            {
                PB_TransRequest wset = mWinAll.GetItemAt(SelectedIndex);
                FTSRequestModel frm = new FTSRequestModel(mFTSManager, m_allAssets);
                frm.ShowWorkset(wset, null);
            }
        }


        private void CloseWin()
        {
            mWinAll.Close();
        }


        public void ShowAllTransfers()
        {
            // Keeps at most one window: an existing one is brought forward and shown again;
            // otherwise a new topmost window is created with this model as DataContext, so its
            // bindings reach Worksets and the commands.
            if (mWinAll != null)
            {
                
                mWinAll.BringIntoView();
                mWinAll.Show();
            }
            else
            {
                mWinAll = new Window_AllTransfers(mFTSManager, m_allAssets);
                mWinAll.DataContext = this;
                mWinAll.Topmost = true;
                // Clearing mWinAll on close lets the next call build a new window instead of
                // reusing a closed one.
                mWinAll.Closed += MWinAll_Closed;
                mWinAll.Show();
            }

            // Called on every open: the first call creates and connects the client, and later
            // calls reconnect it.
            Start(mWinAll, this.mFTSManager.LogonSite.Site);
        }

        

        internal void OnBundleDblClick()
        {
            // Runs the show-transfer command only when a selection exists, matching that command's
            // can-execute rule.
            if (SelectedItem != null)
            {
                ShowTransferCommand.Execute(this);
            }
        }

        
        internal void OnSortRequest(MailboxSortOrder sortOrder)
        {
            Console.WriteLine("Sorting By: " + sortOrder.ToString());
        }

        private void OpenWorkSet()
        {
           
            PB_TransRequest trs = this.SelectedItem;
            if (trs != null)
            {
                mFTSManager.ShowRequestWindow(trs.RequestID);
            }
        }

        private void OpenFolder()
        {
            // Opens the download folder for the selected request together with this asset's ID;
            // without a selection it does nothing.
            PB_TransRequest pbt = this.SelectedItem;
            if (pbt != null)
            {
                FTSUtils.OpenTransferFolder(mFTSManager.MyAssetID, pbt);
            }
        }

        private void MWinAll_Closed(object sender, EventArgs e)
        {
            // With the reference gone, SelectedItem returns null and UpdateViewWorksets stops
            // touching grid columns.
            mWinAll = null;
        }


        private void SetViewMode(FTViewMode value)
        {
            
            // The mode itself is already stored by the SelectedViewMode setter; only the filter is
            // re-run here.
            UpdateViewWorksets();
        }


        /// <summary>
        /// Commands are created in InitCommands and reached by the window through its DataContext.
        /// </summary>
        public GUIAction CloseWindowCommand { get; set; }
        public GUIAction ShowTransferCommand { get; set; }

        public GUIAction ViewBundleCommand { get; set; }    // will open the view for the bundle.

        public GUIAction NewBundleCommand { get; set; }

        public GUIAction OpenFolderCommand { get; set; }

        public GUIAction ReloadMailboxCommand { get; set; }
    }
}
