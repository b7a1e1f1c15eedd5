using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using bradavan.rios.config;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.BSCI;
using static BradaVan.RIOS.CHWCommon.BSCI.SiteCertProvider;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The global configuration of all sites: the configuration as read (AllConfig), the copy being
    /// edited (TempAllConfig) and one managed entry per site of the global site list.
    /// </summary>
    public class GlobalConfigModel
    {
        public RIOSGlobalConfig AllConfig { get; set; } = new RIOSGlobalConfig();
        public RIOSGlobalConfig TempAllConfig { get; set; }
        public RIOSLiteSite LogonSiteCreds { get; set; }
        public CertStorageMode CertStoreMode { get; set; }
        public ClientLogonModel CLM { get; } = new ClientLogonModel();
        public ObservableCollection<SiteConfigEntry> Sites { get; } = new ObservableCollection<SiteConfigEntry>();

        public GUIAction ApplyChangesCommand { get; }

        Window_GlobalConfigTool mWin;

        public GlobalConfigModel()
        {
            ApplyChangesCommand = new GUIAction(p => ApplyChanges(), p => TempAllConfig != null, "Apply");
        }

        /// <summary>
        /// The edited configuration becomes AllConfig and is written to every connected site.
        /// </summary>
        void ApplyChanges()
        {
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
            sce.Connect(isWriting, CLM.PrimaryLogonUser, CLM.PrimaryLogonPassword, win);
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
                    sce.Connect(false, CLM.PrimaryLogonUser, CLM.PrimaryLogonPassword, mWin);
        }
    }
}
