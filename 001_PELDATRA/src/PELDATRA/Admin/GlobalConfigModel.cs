using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using bradavan.rios.config;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.BSCI;
using static BradaVan.RIOS.CHWCommon.BSCI.SiteCertProvider;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The global configuration of all sites: the configuration as read (AllConfig), the copy being
    /// edited (TempAllConfig) and one managed entry per site of the global site list, which Add Site
    /// and Remove Site edit and Apply writes as the configuration's Global_SiteList.
    /// </summary>
    public class GlobalConfigModel
    {
        public RIOSGlobalConfig AllConfig { get; set; } = new RIOSGlobalConfig();
        public RIOSGlobalConfig TempAllConfig { get; set; }
        public RIOSLiteSite LogonSiteCreds { get; set; }
        public CertStorageMode CertStoreMode { get; set; }
        public ClientLogonModel CLM { get; } = new ClientLogonModel();
        public ObservableCollection<SiteConfigEntry> Sites { get; } = new ObservableCollection<SiteConfigEntry>();
        public SiteConfigEntry SelectedSite { get; set; }
        /// <summary>The site being added, shown by Window_BasicSiteInfo.</summary>
        public SiteConfigEntry TempNewSite { get; set; }
        /// <summary>The logon site client's certificate name, which the sites' clients take before they connect.</summary>
        public string SSLClientCertName { get; set; } = "";

        public GUIAction ApplyChangesCommand { get; }
        public GUIAction AddSiteCommand { get; }
        public GUIAction RemoveSiteCommand { get; }
        public GUIAction FinishEditSiteCommand { get; }
        public GUIAction CancelEditSiteCommand { get; }

        Window_GlobalConfigTool mWin;
        Window_BasicSiteInfo mSiteWin;

        public GlobalConfigModel()
        {
            ApplyChangesCommand = new GUIAction(p => ApplyChanges(), p => TempAllConfig != null, "Apply");
            AddSiteCommand = new GUIAction(p => AddSite(), p => true, "Add Site");
            RemoveSiteCommand = new GUIAction(p => RemoveSite(), p => SelectedSite != null && !SelectedSite.IsPrimary, "Remove Site");
            FinishEditSiteCommand = new GUIAction(p => FinishEditSite(), p => TempNewSite != null && TempNewSite.SiteName.Length > 0, "Apply");
            CancelEditSiteCommand = new GUIAction(p => mSiteWin.Close(), p => true, "Cancel");
        }

        /// <summary>
        /// The tool's site list becomes the edited configuration's Global_SiteList, then the edited
        /// configuration becomes AllConfig and is written to every connected site.
        /// </summary>
        void ApplyChanges()
        {
            RIOSSiteList rsl = TempAllConfig.Global_SiteList ?? new RIOSSiteList();
            rsl.siteList.Clear();
            rsl.siteList.AddRange(Sites.Select(s => s.Site));
            rsl.NumSites = (uint)rsl.siteList.Count;
            rsl.logonSiteID = LogonSiteCreds.siteID;
            TempAllConfig.Global_SiteList = rsl;
            AllConfig = TempAllConfig;
            foreach (SiteConfigEntry sce in Sites)
            {
                if (sce.IsConnected)
                {
                    sce.AllConfig = AllConfig;
                    sce.WriteConfig();
                }
            }
        }

        public void LoadModelSiteList(RIOSSiteList rsl)
        {
            DisconnectAllSites();
            Sites.Clear();
            foreach (RIOSLiteSite rs in rsl.siteList)
            {
                SiteConfigEntry sce = new SiteConfigEntry(rs);
                sce.InitSiteClient(CertStoreMode);
                Sites.Add(sce);
            }
        }

        /// <summary>A new site, as the client's site list starts one (port 5915, colour 3), with the next free ID.</summary>
        void AddSite()
        {
            RIOSLiteSite rs = new RIOSLiteSite { siteID = Sites.Select(s => s.SiteID).DefaultIfEmpty(0u).Max() + 1, siteName = "<new>", siteIP = "0.0.0.0", sitePort = 5915, Color = 3 };
            TempNewSite = new SiteConfigEntry(rs) { IsNew = true, IPOverride = "" };
            mSiteWin = new Window_BasicSiteInfo();
            mSiteWin.ShowActiveSSLOption = false;
            mSiteWin.DataContext = this;
            mSiteWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mSiteWin.ShowDialog();
            TempNewSite = null;
        }

        void FinishEditSite()
        {
            TempNewSite.InitSiteClient(CertStoreMode);
            Sites.Add(TempNewSite);
            mSiteWin.Close();
        }

        /// <summary>Drops the selected site from the list; the primary (logon) site stays.</summary>
        void RemoveSite()
        {
            SiteConfigEntry sce = SelectedSite;
            if (sce.IsConnected)
                sce.Disconnect();
            Sites.Remove(sce);
        }

        public void SetLogonSiteAsPrimary()
        {
            foreach (SiteConfigEntry sce in Sites)
                sce.IsPrimary = (LogonSiteCreds != null && sce.SiteID == LogonSiteCreds.siteID);
        }

        /// <summary>
        /// Opens the global configuration window over a copy of AllConfig.
        /// </summary>
        public void ShowGlobalConfig()
        {
            MemoryStream ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, AllConfig);
            ms.Position = 0;
            TempAllConfig = ProtoBuf.Serializer.Deserialize<RIOSGlobalConfig>(ms);
            if (mWin == null)
            {
                mWin = new Window_GlobalConfigTool();
                mWin.DataContext = this;
                mWin.Closed += (s, e) => mWin = null;
            }
            mWin.Show();
        }

        public void CloseGlobalConfig()
        {
            if (mWin != null)
                mWin.Close();
        }

        /// <summary>
        /// Connects only the primary (logon) site and opens its server editor.
        /// </summary>
        public void ConnectPrimarySingle(bool isWriting)
        {
            SiteConfigEntry sce = Sites.FirstOrDefault(s => s.IsPrimary);
            if (sce == null)
                return;
            Window_SiteConfigEditor win = new Window_SiteConfigEditor();
            win.DataContext = sce;
            win.Closed += (s, e) => sce.Disconnect();
            win.Show();
            Connect(sce, isWriting, win);
        }

        void Connect(SiteConfigEntry sce, bool isWriting, Window authOwner)
        {
            sce.SiteClient.SSLClientCertName = SSLClientCertName;
            sce.Connect(isWriting, CLM.PrimaryLogonUser, CLM.PrimaryLogonPassword, authOwner);
        }

        public void DisconnectAllSites()
        {
            foreach (SiteConfigEntry sce in Sites)
                if (sce.IsConnected)
                    sce.Disconnect();
        }

        public void ReconnectSites()
        {
            foreach (SiteConfigEntry sce in Sites)
                if (!sce.IsConnected)
                    Connect(sce, false, mWin);
        }
    }
}
