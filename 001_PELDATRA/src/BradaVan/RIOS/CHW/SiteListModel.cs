/*
 * Keeps the client's list of remote sites for a WPF view. It loads the list from a protobuf file
 * in the app data folder and wraps each site in a SiteClientEntry. It exposes the entries and
 * GUIAction commands for binding, and writes changes back to disk. LogonSiteID is the shared state
 * that names the primary site, and se_OnSetPrimary, EnsurePrimarySelected and CreateSiteClients
 * keep it in step with each entry's IsPrimary flag. Site edits go through TempNewSite and a modal
 * Window_BasicSiteInfo, while site selection uses Window_ClientSiteSelection: SelectSites
 * snapshots entry properties, which AcceptClientList then saves or DiscardClientList restores.
 * Server config updates in OnGlobalConfigUpdate and profile imports in ImportRSP both rewrite the
 * list, save it and raise OnSiteListChanged.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.ComponentModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;

using ProtoBuf;
using Newtonsoft.Json;
using Windows = System.Windows;
using System.Windows.Interop;

using PELDATRA.Admin;

using BradaVan.Common.Visual;
using BradaVan.Common.Visual.MVVM;


using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.Global.Crypto;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that WPF bindings to SiteList and LogonSiteName reread
    /// their values whenever OnPropertyChanged is raised with those names.
    /// </summary>
    public class SiteListModel : INotifyPropertyChanged
    {
        // Binding Targets    
        public event DOnSiteListChanged OnSiteListChanged;
        /// <summary>
        /// Raised by ConfigureSite with the selected entry's RIOSLiteSite; when no handler is
        /// attached, ConfigureSite does nothing.
        /// </summary>
        public event DOnEditSiteConfig OnEditSiteConfig;
        /// <summary>
        /// Raised only from ImportRSP, and only when the imported file carried a site list.
        /// </summary>
        public event DOnClientCAListChanged OnClientCAListChanged;

        /// <summary>
        /// Toggled by ShowGlobalSites: true while sites from the server's global list are merged
        /// in, false while only active sites are shown.
        /// </summary>
        bool showingAllSites = false;

        /// <summary>
        /// Written by binding with no range check, so every reader (ConfigureSite, EditSite,
        /// FinishEditSite) tests that it lies in 0..Count-1 before indexing SiteList.
        /// </summary>
        int m_SelectedSiteIndex = 0;
        public delegate void DOnSiteListChanged(bradavan.rios.config.RIOSSiteList sl);
        public delegate void DOnEditSiteConfig(bradavan.rios.config.RIOSLiteSite rs);
        public delegate void DOnClientCAListChanged(System.Security.Cryptography.X509Certificates.X509Certificate2Collection cal);
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null test skips the event when nothing is subscribed, so models with no bound view
        /// can still raise property changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // List Of Sites
        private ObservableSortedList<SiteClientEntry> mSiteList = new ObservableSortedList<SiteClientEntry>();
        /// <summary>
        /// Empties the list and refills it with the same entries in their current order, then
        /// raises SiteList. Any ordering the list applies on Add is therefore applied again under
        /// the current SiteClientBase.SortMode.
        /// </summary>
        internal void SortChanged()
        {
            // The entries are copied out first because Clear below empties the only collection
            // holding them.
            ArrayList sa = new ArrayList();
            foreach (SiteClientEntry item in this.SiteList)
                sa.Add(item);

            SiteList.Clear();

            foreach (SiteClientEntry item in sa)
                SiteList.Add(item);

            OnPropertyChanged("SiteList");
        }

        public ObservableSortedList<SiteClientEntry> SiteList
        {
            get
            {
                return mSiteList;
            }
            set
            {
                // Replacing the collection raises SiteList so bound views switch to the new
                // instance; entries in the old collection keep their hooked handlers.
                mSiteList = value;
                OnPropertyChanged("SiteList");
            }
        }

        // Actions
        public GUIAction ShowGlobalSitesCommand { get; private set; }
        public GUIAction ImportFileCommand { get; private set; }
        public GUIAction DiscoverCommand { get; private set; }
        public GUIAction SelectSitesCommand { get; private set; }
        public GUIAction AcceptClientListCommand { get; private set; }
        public GUIAction DiscardClientListCommand { get; private set; }
        public GUIAction AddSiteCommand { get; private set; }
        public GUIAction EditSiteCommand { get; private set; }
        public GUIAction FinishEditSiteCommand { get; private set; }
        public GUIAction CancelEditSiteCommand { get; private set; }
        public GUIAction ApplyAndConnectSiteCommand { get; private set; }
        public GUIAction ConfigureServerCommand { get; private set; }
        public GUIAction SwitchToConfigureCommand { get; private set; }
        /// <summary>
        /// Copied into an entry's disableUpdate only when AddToSiteList or AddNewSiteEntry creates
        /// or adds it, so changing it later does not reach entries already in the list.
        /// </summary>
        public bool DisableUpdate { get; set; }

        /// <summary>
        /// Commands are built here so they exist before any view binds to them. SortMode is a
        /// static on SiteClientBase, so setting it affects every list that sorts by that class, not
        /// just this model.
        /// </summary>
        public SiteListModel()
        {
            InitCommands();
            SiteClientBase.SortMode = SiteClientBase.SiteSortMode.BY_SITENAME;

        }

        /// <summary>
        /// Each GUIAction takes an execute lambda, a can-execute lambda, a caption and an icon
        /// path. CanCancelChanges, CanTrue, CanSelectSites and CanConfigServer all return true, so
        /// only Apply (CanAcceptClientList), Show Global Sites (CanLoadGlobalList) and finishing an
        /// edit (CanFinishEditSite) are ever disabled.
        /// </summary>
        private void InitCommands()
        {
            SelectSitesCommand = new GUIAction(param => this.SelectSites(), param => this.CanSelectSites(), "TestConfig", "Resources/chatroom_add.png");
            ShowGlobalSitesCommand = new GUIAction(param => this.ShowGlobalSites(), param => this.CanLoadGlobalList(), "Show Global Sites", "Resources/chatroom_add.png");

            ImportFileCommand = new GUIAction(param => this.ImportSiteList(), param => this.CanCancelChanges(), "TestConfig", "Resources/chatroom_add.png");
            DiscoverCommand = new GUIAction(param => this.DiscoverSites(), param => this.CanCancelChanges(), "TestConfig", "Resources/chatroom_add.png");
            // Discover starts hidden in the view.
            DiscoverCommand.Visibility = System.Windows.Visibility.Hidden;
            AcceptClientListCommand = new GUIAction(param => this.AcceptClientList(), param => this.CanAcceptClientList(), "Apply", "Resources/chatroom_add.png");
            DiscardClientListCommand = new GUIAction(param => this.DiscardClientList(), param => this.CanCancelChanges(), "Cancel", "Resources/chatroom_add.png");

            EditSiteCommand = new GUIAction(param => this.EditSite(), param => this.CanCancelChanges(), "Edit Site", "Resources/chatroom_add.png");
            AddSiteCommand = new GUIAction(param => this.AddNewSiteEntry(), param => this.CanCancelChanges(), "Add Site", "Resources/chatroom_add.png");
            FinishEditSiteCommand = new GUIAction(param => this.FinishEditSite(), param => this.CanFinishEditSite(), "Apply", "/CHWCommon;component/Resources/save16.png");
            CancelEditSiteCommand = new GUIAction(param => this.CancelEditSite(), param => this.CanTrue(), "Apply", "/CHWCommon;component/Resources/save16.png");
            ApplyAndConnectSiteCommand = new GUIAction(param => this.ApplyAndConnect(true), param => this.CanFinishEditSite(), " OK ", "");
            // Collapsed, unlike Hidden above, so the button takes no layout space.
            ApplyAndConnectSiteCommand.Visibility = System.Windows.Visibility.Collapsed;

            ConfigureServerCommand = new GUIAction(param => this.ConfigureSite(), param => this.CanConfigServer(), " Manage Server ", "");
            // Runs the same ConfigureSite as ConfigureServerCommand, but starts collapsed so a
            // view can reveal it separately.
            SwitchToConfigureCommand = new GUIAction(param => this.ConfigureSite(), param => this.CanConfigServer(), " Manage Server ", "");
            SwitchToConfigureCommand.Visibility = System.Windows.Visibility.Collapsed;
        }

        private bool CanConfigServer()
        {
            return true;
        }

        private void ApplyAndConnect(bool v)
        {

        }



        /// <summary>
        /// Works on the selected row only; an index of -1 or one past the end (for example, any
        /// index on an empty list) does nothing.
        /// </summary>
        public void ConfigureSite()
        {
            if (SelectedSiteIndex > -1
                && SelectedSiteIndex < SiteList.Count)
            {
                SiteClientEntry se = SiteList[SelectedSiteIndex];
                if (OnEditSiteConfig != null)
                    OnEditSiteConfig(se.Site);



            }
        }
        private bool CanTrue()
        {
            return true;
        }

        /// <summary>
        /// A plain field wrapper that raises no PropertyChanged, so code that changes it must not
        /// expect bound views to follow.
        /// </summary>
        public int SelectedSiteIndex
        {
            get { return this.m_SelectedSiteIndex; }
            set
            {
                this.m_SelectedSiteIndex = value;
            }
        }
        public string LogonSiteName
        {
            get
            {
                if (this.SiteList.Count == 0)
                    return "<none>";

                SiteClientEntry se = null;
                for (int i = 0; i < this.SiteList.Count; i++)
                {
                    if (this.SiteList[i].SiteID == this.LogonSiteID)
                    {
                        se = this.SiteList[i];
                        break;
                    }
                }

                if (se == null)
                    return string.Format("Site {0} Missing", this.LogonSiteID);

                return string.Format("{0} : {1}", se.SiteID, se.SiteName);
            }
            // The assigned value is ignored; setting it only raises PropertyChanged so bindings
            // reread the getter after the site list or LogonSiteID changes.
            set
            {
                OnPropertyChanged("LogonSiteName");
            }
        }

        /// <summary>
        /// SSLMode becomes true only when VPNType equals "SSL" exactly, since string == is
        /// case-sensitive. Entries without a SiteClient are skipped.
        /// </summary>
        public void RefreshSiteConfig()
        {
            // Update SSL Mode.
            foreach (SiteClientEntry se in this.SiteList)
            {
                if (se.SiteClient != null)
                {
                    // Applied to the live client objects, so the change takes effect on each
                    // client's next connection.
                    se.SiteClient.SSLMode = (se.Site.VPNType == "SSL");
                }
            }
        }

        /// <summary>
        /// The server profile last received through OnGlobalConfigUpdate. It is null until then,
        /// which disables ShowGlobalSitesCommand and decides whether site names are read-only in
        /// EditSite and AddNewSiteEntry.
        /// </summary>
        public bradavan.rios.config.RIOSGlobalConfig ClientGlobalProfile { get; set; }


        /// <summary>
        /// Evaluated on every read, and null when no entry's site ID equals LogonSiteID;
        /// UpdateConnections and ImportRSP read through it directly.
        /// </summary>
        public SiteClientEntry LogonSiteClient
        {
            get { return this.GetLogonSiteClient(); }
        }
        public SiteClientEntry GetLogonSiteClient()
        {
            return FindSiteById(this.LogonSiteID);
        }


        #region SelectSite Window Logic

        /// <summary>
        /// Apply stays disabled while LogonSiteID is 0, the value se_OnSetPrimary stores when the
        /// logon site loses its primary flag.
        /// </summary>
        private bool CanAcceptClientList()
        {
            return (this.LogonSiteID != 0);
        }
        private bool CanCancelChanges()
        {
            return true;
        }
        public bool CanSelectSites()
        {
            return true;
        }
        /// <summary>
        /// Assigned by SelectSites and closed and nulled by AcceptClientList and DiscardClientList.
        /// ImportRSP uses it as the owner window for the certificate store prompt.
        /// </summary>
        Window_ClientSiteSelection win_SelectSites;
        /// <summary>
        /// The primary is fixed before saving so the file records a logon site. The window is
        /// closed before UpdateConnections runs, which drops and reopens connections.
        /// </summary>
        private void AcceptClientList()
        {
            // Saves an updated client site list and applies it to the server site list.
            EnsurePrimarySelected();
            SaveLocalSiteList();
            win_SelectSites.Close();
            win_SelectSites = null;
            UpdateConnections();
        }
        /// <summary>
        /// Disconnects every connected entry, then starts the default connection on the logon site
        /// alone. Secondary sites stay down until ConnectSecondarySites runs.
        /// </summary>
        void UpdateConnections()
        {
            foreach (SiteClientEntry se in this.SiteList)
            {
                if (se.IsConnected)
                {
                    se.Disconnect();
                }
            }
            // LogonSiteClient is looked up by LogonSiteID, so EnsurePrimarySelected and the save
            // in AcceptClientList run before this call.
            this.LogonSiteClient.SiteClient.DefaultConnect();
        }

        /// <summary>
        /// Undoes the edits made in the selection window by restoring what SelectSites saved
        /// through SaveSiteProps. Inactive entries that SelectSites removed from SiteList are not
        /// put back.
        /// </summary>
        private void DiscardClientList()
        {
            // Discards changes made to site list.
            // Restore Site Props.
            foreach (SiteClientEntry se in this.SiteList)
            {
                se.RestoreSiteProps();
            }
            win_SelectSites.Close();
            win_SelectSites = null;

        }


        /// <summary>
        /// When no logon site is set, opens the modal add-site dialog through AddSiteCommand; the
        /// call returns only after that dialog closes.
        /// </summary>
        public void InitPrimarySite()
        {
            if (this.LogonSiteID == 0) // If there is no Primary Site selected.
            {
                AddSiteCommand.Execute(this);
            }
        }
        /// <summary>
        /// Blocks Apply only while an edit is open with an empty site name. For example, siteName
        /// "" gives false, "Lab" gives true, and a null TempNewSite or Site counts as allowed.
        /// </summary>
        private bool CanFinishEditSite()
        {
            if (this.TempNewSite == null)
                return true;

            if (this.TempNewSite.Site == null)
                return true;

            if (this.TempNewSite.Site.siteName.Length == 0)
                return false;

            return true;
        }

        /// <summary>
        /// TempNewSite.IsNew picks the path. A new entry is hooked into SiteList and also passed to
        /// AllSites.UpdateOrAdd, while an edit copies TempNewSite.Site into the selected row
        /// through UpdateSiteConfig. Nothing is written to disk here; the file is saved later by
        /// AcceptClientList.
        /// </summary>
        private void FinishEditSite()
        {
            if (TempNewSite.IsNew == true)
            {
                AddToSiteList(this.TempNewSite);
                AllSites.UpdateOrAdd(this.TempNewSite.Site);
                win_BasicSiteInfo.Close();
                win_BasicSiteInfo = null;
                TempNewSite = null;
            }
            else
            {
                // The selection index is checked again because the list may have changed while the
                // modal dialog was open.
                if (SelectedSiteIndex > -1 && SelectedSiteIndex < SiteList.Count)
                {
                    SiteList[SelectedSiteIndex].UpdateSiteConfig(TempNewSite.Site);
                }
                // If the edit left no entry matching LogonSiteID, EnsurePrimarySelected marks the
                // first entry primary.
                EnsurePrimarySelected();
                win_BasicSiteInfo.Close();
                win_BasicSiteInfo = null;
                TempNewSite = null;
            }

            OnPropertyChanged("SiteList");
        }

        /// <summary>
        /// Closes the dialog and drops TempNewSite; for a new site nothing had yet been added to
        /// SiteList.
        /// </summary>
        private void CancelEditSite()
        {
            win_BasicSiteInfo.Close();
            win_BasicSiteInfo = null;
            TempNewSite = null;
        }
        /// <summary>
        /// The entry that Window_BasicSiteInfo edits; the window binds to it through this model,
        /// which is set as its DataContext.
        /// </summary>
        public SiteClientEntry TempNewSite { get; set; }


        Window_BasicSiteInfo win_BasicSiteInfo;

        /// <summary>
        /// Builds a fresh SiteClientEntry over the selected entry's Site for the dialog. The name
        /// is read-only when the server profile forces site attributes, and also when no profile
        /// has been received yet. ShowDialog blocks until FinishEditSite or CancelEditSite closes
        /// the window.
        /// </summary>
        private void EditSite()
        {
            if (this.SelectedSiteIndex > -1 && this.SelectedSiteIndex < this.SiteList.Count)
            {
                SiteClientEntry se = this.SiteList[SelectedSiteIndex];
                this.TempNewSite = new SiteClientEntry(se.Site, BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type.BSCIA_CLIENT, this.ClientGUID);
                if (this.ClientGlobalProfile != null)
                {
                    this.TempNewSite.SiteNameReadOnly = this.ClientGlobalProfile.ForceSiteAttributes;
                }
                else
                {
                    this.TempNewSite.SiteNameReadOnly = true;
                }
                this.TempNewSite.IsNew = false;

                win_BasicSiteInfo = new Window_BasicSiteInfo();
                win_BasicSiteInfo.ShowActiveSSLOption = false;
                win_BasicSiteInfo.DataContext = this;
                win_BasicSiteInfo.Topmost = true;
                win_BasicSiteInfo.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                win_BasicSiteInfo.ShowDialog();



            }


        }

        private void AddNewSiteEntry()
        {
            bradavan.rios.config.RIOSLiteSite newEntry = new bradavan.rios.config.RIOSLiteSite();

            newEntry.siteID = 1;
            newEntry.siteName = "<new>";
            newEntry.siteIP = "0.0.0.0";
            newEntry.sitePort = 5915;
            newEntry.Color = 3;

            this.TempNewSite = new SiteClientEntry(newEntry, BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type.BSCIA_CLIENT, this.ClientGUID);
            this.TempNewSite.disableUpdate = DisableUpdate;
            // True only when a profile exists and it forces site attributes.
            this.TempNewSite.SiteNameReadOnly = this.ClientGlobalProfile != null && this.ClientGlobalProfile.ForceSiteAttributes;
            this.TempNewSite.IsNew = true;
            this.TempNewSite.IPOverride = "";

            win_BasicSiteInfo = new Window_BasicSiteInfo();
            win_BasicSiteInfo.ShowActiveSSLOption = false;
            win_BasicSiteInfo.DataContext = this;
            win_BasicSiteInfo.Topmost = true;
            win_BasicSiteInfo.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            win_BasicSiteInfo.ShowDialog();

        }

        #endregion
        /// <summary>
        /// Returns the Site of the entry matching LogonSiteID, or null when no entry matches.
        /// </summary>
        public bradavan.rios.config.RIOSLiteSite GetLogonSite()
        {
            SiteClientEntry se = this.FindSiteById(this.LogonSiteID);
            if (se != null)
            {
                return se.Site;
            }
            return null;
        }
        /// <summary>
        /// If an entry matches LogonSiteID, it is marked primary. Otherwise the first entry is: for
        /// example, LogonSiteID 5 with entries 2 and 3 marks entry 2. An empty list is left
        /// unchanged.
        /// </summary>
        private void EnsurePrimarySelected()
        {
            // Ensure that Selected Site is Primary.
            SiteClientEntry sc = FindSiteById(this.LogonSiteID);
            if (sc != null)
            {
                if (sc.IsPrimary != true)
                {
                    sc.IsPrimary = true;
                }
            }
            else
            {
                if (this.SiteList.Count > 0)
                {
                    this.SiteList[0].IsPrimary = true;
                }
            }
        }
        /// <summary>
        /// Stores the value without raising PropertyChanged; views showing LogonSiteName update
        /// only when something sets that property.
        /// </summary>
        public uint LogonSiteID
        {
            get { return mLogonSiteID; }
            set { mLogonSiteID = value; }
        }


        /// <summary>
        /// Connects each active, non-primary entry, setting the codec on each site client before
        /// its connection starts. authOwner is passed on as the owner for any prompt during the
        /// connect.
        /// </summary>
        public void ConnectSecondarySites(System.Runtime.InteropServices.HandleRef authOwner, RIOS_Codecs codec)
        {
            foreach (SiteClientEntry se in SiteList)
            {
                if (se.IsPrimary == false
                    && se.IsActive == true)
                {
                    se.SiteClient.AudioCodec = codec;
                    se.Connect("remote", "*****", authOwner);
                }
            }
        }
        /// <summary>
        /// Saves every entry's properties so DiscardClientList can restore them, then drops
        /// inactive entries so the window lists only active sites. Removals are collected and made
        /// after the loop so SiteList is not changed while it is being enumerated. Show is
        /// modeless, so this returns at once.
        /// </summary>
        public void SelectSites()
        {
            List<SiteClientEntry> RemoveList = new List<SiteClientEntry>();
            foreach (SiteClientEntry cse in SiteList)
            {
                cse.SaveSiteProps();
                if (cse.IsActive == false)
                    RemoveList.Add(cse);
            }

            foreach (SiteClientEntry cse in RemoveList)
            {
                this.SiteList.Remove(cse);
            }

            win_SelectSites = new Window_ClientSiteSelection();
            win_SelectSites.Topmost = true;
            win_SelectSites.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            win_SelectSites.DataContext = this;
            win_SelectSites.Show();
        }

        private void SetLogonSite(uint siteId)
        {
            this.LogonSiteID = siteId;
            SiteClientEntry sc = SiteList[(int)siteId];
            // Marks only the entry whose site ID equals the new LogonSiteID as primary and clears
            // the flag on all the others.
            foreach (SiteClientEntry se in SiteList)
            {
                if (se.Site.siteID == this.LogonSiteID)
                    se.IsPrimary = true;
                else
                    se.IsPrimary = false;
            }
        }

        /// <summary>
        /// Read by AddToSiteList at add time and handed to each new entry. Set this property and
        /// CertStoreMode before loading sites, because changing them later does not reach existing
        /// entries.
        /// </summary>
        public CHWCommon.BSCI.SiteClientEventInterface CustomSiteHandlers { get; set; }
        public CHWCommon.BSCI.SiteCertProvider.CertStorageMode CertStoreMode { get; set; }
        

        /// <summary>
        /// Sets IsPrimary from LogonSiteID, hooks the active and primary handlers, forces the light
        /// colour scheme and non-admin mode, then initialises the site client. Only then is the
        /// entry added, so list observers receive a ready entry. The cast requires a
        /// SiteClientEntry.
        /// </summary>
        private void AddToSiteList(SiteClientBase scb, bool initSite=true)
        {
            scb.IsPrimary = (scb.Site.siteID == this.LogonSiteID);
            scb.OnSetActive += new SiteClientBase.DlgOnSetActive(se_OnSetActive);
            scb.OnSetPrimary += new SiteClientBase.DlgOnSetPrimary(se_OnSetPrimary);
            scb.ColorScheme = CHWCommon.BSCI.SiteClientBase.ColorSchemeMode.COLOR_SCHEME_LIGHT;

            SiteClientEntry sce = (SiteClientEntry)scb;
            sce.IsAdminMode = false;
            sce.disableUpdate = DisableUpdate;
            sce.InitSiteClient(this.CertStoreMode);
            sce.HookRIOSClientEvents(this.CustomSiteHandlers);

            SiteList.Add(sce);
        }

        /// <summary>
        /// Walks the first NumSites items of sl.siteList and returns the first site with a matching
        /// ID, or null. NumSites must not exceed the real item count.
        /// </summary>
        private bradavan.rios.config.RIOSLiteSite GetSiteFromList(bradavan.rios.config.RIOSSiteList sl, uint siteID)
        {
            // Loop through Site List based on content.
            for (int i = 0; i < sl.NumSites; i++)
            {
                bradavan.rios.config.RIOSLiteSite riosSite = sl.siteList[i];
                if (riosSite.siteID == siteID)
                    return riosSite;
            }
            return null;
        }
        /// <summary>
        /// Called with the site client that delivered a server config. Listed entries get the
        /// server's name and colour when ForceSiteAttributes is set, and its IP whenever it
        /// differs. Unlisted entries are disconnected and removed unless primary. The list is then
        /// saved, and SiteList and OnSiteListChanged are raised again after SaveLocalSiteList has
        /// raised them.
        /// </summary>
        public void OnGlobalConfigUpdate(BradaVan.RIOS.CHWCommon.BSCI.RIOSSiteClient sc, bradavan.rios.config.RIOSGlobalConfig conf)
        {


            this.ClientGlobalProfile = conf;

            List<bradavan.rios.config.RIOSLiteSite> newSites = new List<bradavan.rios.config.RIOSLiteSite>();
            List<SiteClientEntry> removedSites = new List<SiteClientEntry>();
            List<SiteClientEntry> updatedSites = new List<SiteClientEntry>();

            bool foundLogonSite = false;

            // Update/Remove Sites.
            foreach (SiteClientEntry se in this.SiteList)
            {
                // IF This site is the client's logon site...
                if (sc == se.SiteClient)
                {
                    // Restore or delete altered/removed sites.
                    System.Console.WriteLine("SiteList from LogonSite");
                }

                // See If this client site is in the server config.
                bradavan.rios.config.RIOSLiteSite riosSite
                        = GetSiteFromList(conf.Global_SiteList, se.SiteID);

                if (riosSite != null)
                {
                    // Site is Present, Update the Name based on what was supplied.
                    if (conf.ForceSiteAttributes)
                    {
                        se.SiteColor = riosSite.Color;
                        se.SiteName = riosSite.siteName;
                    }
                    // An IP change is always taken from the server, whether or not attributes are
                    // forced.
                    if (se.IPAddress != riosSite.siteIP)
                    {
                        se.IPAddress = riosSite.siteIP;
                        updatedSites.Add(se);
                    }


                    if (sc.SiteID == se.SiteID)
                    {
                        foundLogonSite = true;
                    }
                }
                else
                {
                    // The primary entry is kept even when the server no longer lists it, so the
                    // client does not lose its logon site.
                    if (!se.IsPrimary)
                        removedSites.Add(se);
                }
            }

            // Disconnect from and remove sites not in the config.
            foreach (SiteClientEntry s in removedSites)
            {
                s.Disconnect();
                SiteList.Remove(s);
            }

            // Add the New Sites.
            foreach (bradavan.rios.config.RIOSLiteSite riosSite in newSites)
            {
                SiteClientEntry sce = new SiteClientEntry(riosSite, BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type.BSCIA_CLIENT, ClientGUID);
                sce.SiteNameReadOnly = false; // SiteName is always Editable.
                AddToSiteList(sce);
                sce.SiteClient.BSCIC.Connect(false, sce.SSLMode);
            }

            // Save to Client File.
            bradavan.rios.config.RIOSSiteList newSiteList = SaveLocalSiteList();
            OnPropertyChanged("SiteList");
            if (OnSiteListChanged != null)
            {
                OnSiteListChanged(newSiteList);
            }
        }

        /// <summary>
        /// Runs through the command, so the snapshot and the removal of inactive entries in
        /// SelectSites happen as they would on a button press.
        /// </summary>
        public void ShowClientSiteList()
        {
            System.Console.WriteLine("Show Sites Command");
            SelectSitesCommand.Execute(null);
        }

        #region FILE I/O

        private void CreateDefaultSiteList(string sitesFile)
        {

            bradavan.rios.config.RIOSSiteList SD = new bradavan.rios.config.RIOSSiteList();
            SD.logonSiteID = 1;
            SD.NumSites = 1;
            SD.profileName = "default";
            SD.RPIStatus = "";
            SD.siteListVersion = 1;
            SD.SLChecksum = "";

            bradavan.rios.config.RIOSLiteSite site = new bradavan.rios.config.RIOSLiteSite();

            site.siteID = 1;
            site.siteName = "RIOS";
            site.siteIP = "127.0.0.1";
            site.sitePort = 5915;
            site.IPOverride = "";
            site.Color = 3;
            site.isLogonSite = true;
            site.isActive = true;

            SD.siteList.Add(site);

            this.LogonSiteID = 1;

            WriteToSiteListFile(SD);
        }

        /// <summary>
        /// Ensures clientsites.dat exists, first by renaming an older clientsites.cfg and otherwise
        /// by writing the default list. It then reads and deserializes the file, rebuilds the
        /// entries through CreateSiteClients and notifies listeners. Any failure is logged, and
        /// listeners are not told.
        /// </summary>
        public void LoadLocalClientSites()
        {
            try
            {
                Log.WriteDebug("ClientConfigModel", "LoadLocalClientSites() Clearing collection.");

                string clientSites_cfg_file = BradaVan.Global.Tools.BradaVanFolders.AppDataRiosClientFileName("clientsites.cfg");
                string sitesFile = BradaVan.Global.Tools.BradaVanFolders.AppDataRiosClientFileName("clientsites.dat");

                if (!File.Exists(sitesFile))
                {
                    if (File.Exists(clientSites_cfg_file))
                    {
                        // File.Move renames the old file, so clientsites.cfg is gone once
                        // clientsites.dat exists.
                        File.Move(clientSites_cfg_file, sitesFile );
                    }
                    else
                    {
                        CreateDefaultSiteList(sitesFile);
                    }

                }

                // Reads the whole file into a byte buffer with one Read call, sized from
                // FileInfo.Length, and closes the stream before parsing.
                FileStream s = new FileStream(sitesFile, FileMode.Open);
                FileInfo fi = new FileInfo(sitesFile);
                byte[] data = new byte[fi.Length];
                s.Read(data, 0, (int)fi.Length);
                s.Close();

                bradavan.rios.config.RIOSSiteList pbsl = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSSiteList>(new System.IO.MemoryStream(data));

                CreateSiteClients(pbsl);

                OnPropertyChanged("SiteList");

                if (OnSiteListChanged != null)
                {
                    OnSiteListChanged(pbsl);
                }
            }
            catch (Exception ex)
            {
                Log.WriteError("ClientConfigModel", "Error Loading LocalClientSites");
                Log.WriteException("ClientConfigMode", ex);
            }


        }
        #endregion

        /// <summary>
        /// Called after a logon answer gives the site a new ID. The entry is found under the
        /// client's old ID, both its old client and sc are disconnected, and sc is adopted with the
        /// new ID. For example, old ID 1 and answer 4 give entry 1 site ID 4 and LogonSiteID 4. The
        /// list is saved even when no entry matched.
        /// </summary>
        public void OnSiteIDChanged(RIOSSiteClient sc, BradaVan.RIOS.CHWCommon.BSCI.TBSCI_LogonAns ans)
        {
            SiteClientEntry se = this.FindSiteById(sc.SiteID);
            if (se != null)
            {
                se.SiteClient.Disconnect();
                sc.Disconnect();
                sc.Site.siteID = (uint)ans.SiteID;
                se.Site = sc.Site;
                se.SiteClient = sc;
                LogonSiteID = (uint)ans.SiteID;
            }
            SaveLocalSiteList();
        }



        /// <summary>
        /// Serializes the list to protobuf, copies the bytes into unmanaged memory and passes the
        /// pointer and length to RiosScreen. The memory is freed as soon as that call returns, so
        /// the callee must finish with or copy the data before returning.
        /// </summary>
        public void SendSiteListToRsControl(bradavan.rios.config.RIOSSiteList LocalSiteList)
        {

            System.Console.WriteLine("SendSiteListToRsControl()");
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, LocalSiteList);
            ms.Seek(0, SeekOrigin.Begin);

            byte[] listBytes = ms.ToArray();
            IntPtr pdata = System.Runtime.InteropServices.Marshal.AllocHGlobal(listBytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(listBytes, 0, pdata, listBytes.Length);
            RiosScreen.MsgConfig_SetSiteList(pdata, listBytes.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pdata);

        }




        /// <summary>
        /// Counts entries whose IsActive flag is set; SaveLocalSiteList stores this count as
        /// NumSites.
        /// </summary>
        private uint CountActiveSites()
        {
            uint count = 0;
            foreach (SiteClientEntry se in this.SiteList)
            {
                if (se.IsActive == true)
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Builds a version 2 list holding only active entries, so NumSites matches the number of
        /// sites added, with LogonSiteID and an empty checksum. It writes the list to disk and
        /// notifies listeners. The entries' own Site objects go into the list.
        /// </summary>
        public bradavan.rios.config.RIOSSiteList SaveLocalSiteList()
        {

            bradavan.rios.config.RIOSSiteList LocalSiteList = new bradavan.rios.config.RIOSSiteList();
            LocalSiteList.profileName = "Client Sites";
            LocalSiteList.logonSiteID = this.LogonSiteID;
            LocalSiteList.NumSites = CountActiveSites();
            LocalSiteList.siteListVersion = 2;
            LocalSiteList.SLChecksum = "";
            // An empty list is logged and returns null before anything is written, so the file on
            // disk keeps its previous contents.
            if (this.SiteList.Count == 0)
            {
                Log.WriteError("SLM", "SaveLocalSiteList() Saving an Empty Site List");
                return null;
            }

            foreach (SiteClientEntry cse in SiteList)
            {
                if (cse.IsActive == true)
                {
                    System.Console.WriteLine(string.Format("Saving Site: {0} With Color: {1}", cse.Site.siteName, cse.Site.Color));
                    LocalSiteList.siteList.Add(cse.Site);
                }
            }



            // WriteToSiteListFile catches its own errors, so this catch only sees exceptions from
            // property-changed or site-list handlers; those make the method return null after the
            // file is already written.
            try
            {
                WriteToSiteListFile(LocalSiteList);
                OnPropertyChanged("SiteList");
                if (OnSiteListChanged != null)
                {
                    OnSiteListChanged(LocalSiteList);
                }
                return LocalSiteList;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// Linear search returning the first entry whose Site.siteID matches, or null.
        /// </summary>
        public SiteClientEntry FindSiteById(uint siteID)
        {

            for (int i = 0; i < this.SiteList.Count; i++)
            {
                if (this.SiteList[i].Site.siteID == siteID)
                    return this.SiteList[i];
            }
            // CLIENT CAN BE IN THIS STATE, DO NOT REMOVE.

            return null;
        }

        #region GLOBAL SITE LIST LOGIC

        /// <summary>
        /// Show Global Sites stays disabled until OnGlobalConfigUpdate has stored a server profile.
        /// </summary>
        private bool CanLoadGlobalList()
        {
            return (ClientGlobalProfile != null);
        }

        /// <summary>
        /// Toggles between two views and updates the button caption. Showing all sites adds global
        /// sites that are not yet listed; switching back disconnects and removes every inactive
        /// entry. Both paths end in SortChanged.
        /// </summary>
        private void ShowGlobalSites()
        {
            if (this.showingAllSites)
            {
                this.showingAllSites = false;
                this.ShowGlobalSitesCommand.Text = "Show Global Sites";
                this.RemoveInactiveSites();
            }
            else
            {
                this.showingAllSites = true;
                this.ShowGlobalSitesCommand.Text = "Show Active Sites";
                this.LoadGlobalList();
            }

            this.SortChanged();
        }

        /// <summary>
        /// Inactive entries are disconnected as they are found, then removed after the loop so
        /// SiteList is not changed while it is being indexed.
        /// </summary>
        private void RemoveInactiveSites()
        {
            List<SiteClientEntry> toDelete = new List<SiteClientEntry>();

            for (int i = 0; i < this.SiteList.Count; i++)
            {
                SiteClientEntry se = this.SiteList[i];
                if (!se.IsActive)
                {
                    se.Disconnect();
                    toDelete.Add(se);
                }              
            }

            foreach (SiteClientEntry se in toDelete)
                this.SiteList.Remove(se);
        }

        /// <summary>
        /// Adds every server-listed site whose ID is not already present, reading the first
        /// NumSites items of the global list. Existing entries are left as they are.
        /// </summary>
        private void LoadGlobalList()
        {
            bradavan.rios.config.RIOSSiteList gsl = ClientGlobalProfile.Global_SiteList;

            for (int i = 0; i < gsl.NumSites; i++)
            {
                bradavan.rios.config.RIOSLiteSite rs = gsl.siteList[i];

                if (FindSiteById(rs.siteID) == null)
                {
                    Console.WriteLine(String.Format(" SiteID={0}  Color={1}", rs.siteID, rs.Color));

                    SiteClientEntry se = new SiteClientEntry(rs, BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type.BSCIA_CLIENT, ClientGUID);
                    se.SiteNameReadOnly = false; // SiteName is always Editable.
                    AddToSiteList(se);
                }
            }
        }
        #endregion

        /// <summary>
        /// When an entry becomes primary, every other entry's flag is cleared, the entry is kept
        /// active and LogonSiteID takes its ID. When the logon site loses the flag, LogonSiteID
        /// drops to 0, which disables Apply through CanAcceptClientList.
        /// </summary>
        void se_OnSetPrimary(SiteClientBase sce)
        {
            if (sce.IsPrimary == true)
            {
                // Reset All Other Sites's Primary Flags.
                foreach (SiteClientEntry s in this.SiteList)
                {
                    if (s.Site.siteID != sce.Site.siteID)
                    {
                        s.IsPrimary = false;
                    }
                }
                ((SiteClientEntry)sce).setPrimaryValue(true);
                sce.IsActive = true;
                this.LogonSiteID = sce.Site.siteID;
            }
            else
            {
                if (sce.Site.siteID == LogonSiteID)
                {
                    this.LogonSiteID = 0;
                }
            }
        }

        /// <summary>
        /// Turns the active flag back on if the primary entry is deactivated, so the logon site
        /// always stays active.
        /// </summary>
        void se_OnSetActive(SiteClientBase sce)
        {
            // Ensure Always Active if Primary.
            if (sce.IsPrimary == true
                && sce.IsActive == false)
            {
                sce.IsActive = true;
            }
        }

        /// <summary>
        /// Lets the user pick a profile file with the .rsp filter, then passes the chosen path to
        /// the password prompt; cancelling the dialog does nothing.
        /// </summary>
        private void ImportSiteList()
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".usp";
            ofd.Filter = "RIOS Site Profile|*.rsp|All files (*.*)|*.*";
            ofd.FilterIndex = 0;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fname = ofd.FileName;
                ShowImportAuthDialog(fname);
            }
        }
        /// <summary>
        /// Opens a ClientLogonModel prompt in RSP import mode; it calls ImportRSP through
        /// OnImportRSP once a password is entered. The model is held in CLM2, and each call
        /// replaces it.
        /// </summary>
        public void ShowImportAuthDialog(string fname)
        {
            // Show RPI Prompt.
            CLM2 = new ClientLogonModel(ClientLogonModel.PromptMode.RSP_IMPORT);
            CLM2.RSPFileName = fname;
            CLM2.OnImportRSP += new ClientLogonModel.DOnImportRSP(ImportRSP);
            CLM2.ShowImportRSPPrompt();

        }
        ClientLogonModel CLM2;
        /// <summary>
        /// Imports a RIOS Site Profile when presented with a RS Security Code.
        /// </summary>
        public void ImportRSP(string rspFile, string KeyPwd)
        {
            // The password is also copied into a SecureString, which is used to open the client
            // certificate's key data further down.
            char[] cp = KeyPwd.ToCharArray();
            SecureString ss = new SecureString();
            foreach (char c in cp)
            {
                ss.AppendChar(c);
            }
            String errorMsg = "";
            bradavan.rios.config.RIOSSiteList ImportedProfile;
            bradavan.rios.config.RIOSUserProfile newUserProfile =
                ClientConfig.RIOSProfileImporter.ImportRSPFile(rspFile, KeyPwd, out ImportedProfile, out errorMsg);
            if (newUserProfile != null)
            {
                // The import stops when the profile carries no CA certificate data; the message
                // shows the importer's error text.
                if (newUserProfile.CACert_Data.Length == 0)
                {

                    MessageBox.Show(errorMsg, "RSP Import Failed. - CA Certificate Missing ");
                    return;
                }
                // Save the CA Certificate
                X509Certificate2 caCert = new X509Certificate2(newUserProfile.CACert_Data);
                CertHelper.ExtractCommonName(caCert);

                // The CA certificate goes into the current user's Root store only when it is
                // missing there. A failed add is reported, but the import goes on.
                bool certExists = CertHelper.CertificateExists(caCert, StoreName.Root, StoreLocation.CurrentUser);
                if (!certExists)
                {
                    bool addCertSuccess = CertHelper.addCertToStore(caCert, StoreName.Root, StoreLocation.CurrentUser);
                    if (!addCertSuccess)
                    {
                        MessageBox.Show("Error Installing CA Cert - Please Check Windows Current User Root Certificates or Run as Administrator");
                    }
                }

                // Save the Client Certificate
                X509Certificate2 clientCert = new X509Certificate2(newUserProfile.ClientCert_Data, ss, X509KeyStorageFlags.Exportable);
                // Check if client cert is already installed - Don't delete existing.


                if (!CertHelper.CertificateExists(clientCert, StoreName.My, StoreLocation.CurrentUser, attemptAutoInstall: true))
                {
                    // The selection window serves as the owner for the store prompt, so
                    // win_SelectSites must be open when the import reaches this point.
                    var owner = new WindowInteropHelper(this.win_SelectSites);
                    System.Runtime.InteropServices.HandleRef authOwner = new System.Runtime.InteropServices.HandleRef(this.win_SelectSites, owner.Handle);
                    CertHelper.StoreClientCert(clientCert, KeyPwd, authOwner);
                    CertHelper.SaveClientCert(clientCert, newUserProfile.ClientCert_Data);
                }

                // Save the updated client site list.
                X509Certificate2Collection cacerts = new X509Certificate2Collection();

                if (ImportedProfile != null)
                {
                    // Force CA Certificate Update.
                    if (OnClientCAListChanged != null)
                    {
                        this.OnClientCAListChanged(cacerts);
                    }

                    // The imported list is written first and then reloaded through
                    // LoadLocalClientSites, which rebuilds every entry and sets LogonSiteID.
                    // LogonSiteClient must resolve after the reload for the certificate name to be
                    // set.
                    WriteToSiteListFile(ImportedProfile);
                    LoadLocalClientSites();
                    if (clientCert != null)
                    {
                        this.LogonSiteClient.SiteClient.CertProvider.SSLClientCertName = CertHelper.ExtractCommonName(clientCert);
                    }
                    OnPropertyChanged("SiteList");
                    if (OnSiteListChanged != null)
                    {
                        OnSiteListChanged(ImportedProfile);
                    }
                }

            }
            else
            {
                MessageBox.Show(errorMsg, "RSP Import Failed.");
            }
        }

        /// <summary>
        /// Writes the protobuf clientsites.dat that LoadLocalClientSites reads back, plus an
        /// indented JSON copy in ClientSites.txt. FileMode.Create truncates an existing file. Each
        /// write has its own catch so one failing does not stop the other. Errors go only to the
        /// console, and callers are never told.
        /// </summary>
        public void WriteToSiteListFile(bradavan.rios.config.RIOSSiteList LocalSiteList)
        {
            try
            {
                Log.WriteDebug("ClientConfigModel", "SaveLocalSiteList() saving clientsites.dat.");
                FileStream s = new FileStream(BradaVan.Global.Tools.BradaVanFolders.AppDataRiosClientFileName("clientsites.dat"), FileMode.Create);
                Serializer.Serialize<bradavan.rios.config.RIOSSiteList>(s, LocalSiteList);
                s.Close();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            try
            {
                Log.WriteDebug("ClientConfigModel", "SaveLocalSiteList() saving ClientSites.txt.");
                StreamWriter sw = new StreamWriter(BradaVan.Global.Tools.BradaVanFolders.AppDataRiosClientFileName("ClientSites.txt"));
                string json = JsonConvert.SerializeObject(LocalSiteList, Formatting.Indented);
                sw.Write(json);
                sw.Close();
                sw.Dispose();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }
        private void DiscoverSites()
        {

        }
        private void LoadSiteListFile(string sitesFile)
        {
            if (File.Exists(sitesFile))
            {
                FileStream s = new FileStream(sitesFile, FileMode.Open);
                bradavan.rios.config.RIOSSiteList pbsl
                    = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSSiteList>(s);
                s.Close();
            }
        }
        /// <summary>
        /// 0 means no logon site; CanAcceptClientList and InitPrimarySite test for it.
        /// </summary>
        uint mLogonSiteID = 0;

        /// <summary>
        /// Unlike SaveLocalSiteList, this includes every entry whether active or not, sets NumSites
        /// to the full count and stamps a new GUID as SLChecksum on each call. Each site is copied
        /// by a protobuf round trip, so changes to the result do not touch the entries.
        /// </summary>
        public bradavan.rios.config.RIOSSiteList GetClientSiteList()
        {
            bradavan.rios.config.RIOSSiteList LocalSiteList
                = new bradavan.rios.config.RIOSSiteList();

            LocalSiteList.NumSites = (uint)this.SiteList.Count;
            LocalSiteList.profileName = "My Site List";
            LocalSiteList.siteListVersion = 2;
            LocalSiteList.logonSiteID = LogonSiteID;
            LocalSiteList.SLChecksum = Guid.NewGuid().ToString();
            foreach (SiteClientEntry se in this.SiteList)
            {
                bradavan.rios.config.RIOSLiteSite s
                    = new bradavan.rios.config.RIOSLiteSite();

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                ProtoBuf.Serializer.Serialize(ms, se.Site);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                s = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSLiteSite>(ms);

                LocalSiteList.siteList.Add(s);
            }

            return LocalSiteList;
        }

        /// <summary>
        /// A new GUID for each model instance, passed to every SiteClientEntry it creates.
        /// </summary>
        public Guid ClientGUID = Guid.NewGuid();

        /// <summary>
        /// Records which site IDs were connected, disconnects them and clears the list. It then
        /// rebuilds entries from sites marked active or logon and reconnects those that were
        /// connected before. For example, with 1 and 2 connected and a new list of 1 and 3, site 1
        /// reconnects and site 3 is added unconnected.
        /// </summary>
        public void CreateSiteClients(bradavan.rios.config.RIOSSiteList pbsl)
        {
            try
            {
                Log.WriteDebug("ClientConfigModel", "LoadClientSites() Clearing collection.");

                List<uint> connectedSites = new List<uint>();
                // Disconnect all existing clients.
                foreach (SiteClientEntry scb in this.SiteList)
                {
                    if (scb.SiteClient.IsConnected)
                    {
                        scb.Disconnect();
                        connectedSites.Add(scb.SiteID);
                    }
                }
                this.SiteList.Clear();
                // LogonSiteID is set before the entries are added, because AddToSiteList compares
                // each site ID with it to set IsPrimary.
                LogonSiteID=pbsl.logonSiteID;
                
                foreach (bradavan.rios.config.RIOSLiteSite site in pbsl.siteList)
                {
                    if (site.isActive || site.isLogonSite)
                    {
                        Console.WriteLine(String.Format("SiteID={0} SiteName:{1} SiteIP:{2}",
                            site.siteID, site.siteName, site.siteIP));

                        SiteClientEntry se = new SiteClientEntry(site, BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type.BSCIA_CLIENT, ClientGUID);
                        se.SiteNameReadOnly = false; // SiteName is always Editable.
                        AddToSiteList(se, initSite: true);

                        if (connectedSites.Contains(se.SiteID))
                        {
                            Console.WriteLine(String.Format("Reconnecting Site", se.SiteClient.ToString()));
                            se.SiteClient.BSCIC.Connect(false, se.SSLMode);
                        }
                    }
                }
            
                this.LogonSiteID = pbsl.logonSiteID;
            }


            catch (Exception ex)
            {
                Console.WriteLine(String.Format("Error in CreateSiteClients."));
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
