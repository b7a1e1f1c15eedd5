/*
 * Holds a global configuration model and helpers for file and folder pickers. GlobalConfigTool
 * wraps a server-supplied RIOSGlobalConfig in a GlobalConfigModel, and InitModel fills that
 * model's logon credentials, certificate storage mode and site list. It must run before the model
 * is shown, so ShowGlobalConfig calls it first. GlobalUtils opens WinForms dialogs that return a
 * shared sentinel string on cancel, and maps application types to display names.
 */
using bradavan.rios.config;
using BradaVan.RIOS.CHWCommon.BSCI;
using static BradaVan.RIOS.CHWCommon.BSCI.SiteCertProvider;
using System.Windows.Forms;
using BradaVan.Global.Tools;
using BSCIAT = BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type;

namespace PELDATRA.Admin
{
    public class GlobalConfigTool
    {
        private GlobalConfigModel mConfig;
        public GlobalConfigModel GCONFIG
        {
            set { mConfig = value; }
            get { return mConfig; }
        }
        /// <summary>
        /// Builds a fresh model around the given configuration, so GCONFIG is non-null until
        /// something assigns null through the setter.
        /// </summary>
        public GlobalConfigTool(RIOSGlobalConfig GConf)
        {
            this.mConfig = new GlobalConfigModel();
            this.mConfig.AllConfig = GConf;
        }
        /// <summary>
        /// The site list is loaded before the logon site is made primary, so that site must already
        /// be in the loaded list. logonSiteCreds is dereferenced only in the fallback branch.
        /// </summary>
        public void InitModel(RIOSLiteSite logonSiteCreds, CertStorageMode csm)
        {
            if (GCONFIG != null)
            {
                GCONFIG.LogonSiteCreds = logonSiteCreds;
                GCONFIG.CertStoreMode = csm;
                RIOSSiteList rsl = GCONFIG.AllConfig.Global_SiteList;
                // With no server list, the fallback list holds only the logon site: NumSites is 1,
                // logonSiteID is that site's siteID, and the profile is "TempSites".
                if (rsl == null)
                {
                    Log.WriteWarning("GlobalConfig", "Server Global Site List NOT configured. Using Temp Local Site List");
                    rsl = new RIOSSiteList();
                    rsl.logonSiteID = logonSiteCreds.siteID;
                    rsl.NumSites = 1;
                    rsl.profileName = "TempSites";
                    rsl.siteList.Add(logonSiteCreds);
                }
                GCONFIG.LoadModelSiteList(rsl);
                GCONFIG.SetLogonSiteAsPrimary();
            }
            else
            {
                Log.WriteWarning("GlobalConfig", "InitModel() - GCONFIG is null !");
            }
        }
        /// <summary>
        /// InitModel only logs when GCONFIG is null, so the call on the next line would then fail
        /// with a null reference.
        /// </summary>
        public void ShowGlobalConfig(RIOSLiteSite logonSiteCreds, CertStorageMode csm)
        {
            InitModel(logonSiteCreds, csm);
            GCONFIG.ShowGlobalConfig();
        }
        public void CloseGlobalConfig()
        {
            GCONFIG.CloseGlobalConfig();
        }
        /// <summary>
        /// The credentials are written to CLM before connecting, so the connection attempt uses
        /// them.
        /// </summary>
        public void ShowSiteConfigEditor(RIOSLiteSite rs, string user, string pwd)
        {
            GCONFIG.CLM.PrimaryLogonUser = user;
            GCONFIG.CLM.PrimaryLogonPassword = pwd;
            GCONFIG.ConnectPrimarySingle(false);
        }
    }
    public class GlobalUtils
    {
        /// <summary>
        /// Returned by every picker here when the dialog is not confirmed, so callers compare
        /// against this value rather than checking for null or empty.
        /// </summary>
        public static string SELECTED_NONE = "NO_FOLDER_SELECTED_USER_CANCELLED";
        public static string SelectFolder()
        {
            // An empty start path lets the dialog pick its own starting folder.
            return SelectFolder("");
        }
        public static string SelectFolder(string sp)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "Select a Folder";
                fbd.SelectedPath = sp;
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    return fbd.SelectedPath;
                }
            }
            return SELECTED_NONE;
        }
        public static string SelectFile(string title, string sp, string filterStr)
        {
            string selectedFile = SELECTED_NONE;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = sp;
                ofd.Title = title;
                ofd.Multiselect = false;
                ofd.DefaultExt = "*.RWS";
                ofd.Filter = filterStr;
                // FilterIndex is one-based, so the first pattern in filterStr is preselected.
                ofd.FilterIndex = 1;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = ofd.FileName;
                }
            }
            return selectedFile;
        }
        public static string SelectOutFile(string title, string sp, string filterStr)
        {
            string selectedFile = SELECTED_NONE;
            using (SaveFileDialog ofd = new SaveFileDialog())
            {
                ofd.InitialDirectory = sp;
                ofd.Title = title;
                ofd.DefaultExt = "*.RWS";
                ofd.Filter = filterStr;
                ofd.FilterIndex = 1;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = ofd.FileName;
                }
            }
            return selectedFile;
        }
        public static string GetApplicationTypeName(BSCIAT t)
        {
            switch (t)
            {
                case BSCIAT.RIOS_CLIENT:
                    return "RIOS Client";
                case BSCIAT.RIOS_USER_EDITOR:
                    return "User Editor";
                case BSCIAT.PLAYBACK_CLIENT:
                    return "Playback Client";
                case BSCIAT.GLOBAL_CONFIG:
                    return "Global Config";
                case BSCIAT.RIOS_LITE:
                    return "RIOS Lite";
                case BSCIAT.UNKNOWN:
                    return "Unknown";
                // Enum values not named above, including casts of undefined numbers, also map to
                // "Unknown".
                default:
                    return "Unknown";
            }
        }
    }
}
