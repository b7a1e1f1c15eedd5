/*
 * Drives the site logon and site-config import dialogs as the data context of a
 * Window_LogonToSite, and forwards user actions to whoever subscribes to its events. The
 * constructor's PromptMode decides whether the OK and Cancel commands log on to a site or import a
 * config file. ShowLogonDialog assigns the site, turns on SSL certificate mode, then blocks in
 * ShowDialog until LogonToSite or CancelLogon closes the window. In SSL mode, RefreshCerts fills
 * MyCertificateNames from CertProvider and picks a certificate. Each selection is pushed back to
 * the provider and raised through OnLogonCertificateChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;

using BradaVan.Common.Visual.MVVM;

using BradaVan.Global.Tools;


using bradavan.rios.config;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class ClientLogonModel : INotifyPropertyChanged
    {
        //Dialog event delegates
        public delegate void DOnCancelLogon();
        public delegate void DOnCloseErrorMessage();
        public delegate void DOnImportRSP(string rspFile, string KeyPwd);
        public delegate void DOnLogonCertificateChanged(string cert, int certIndex);
        public delegate void DOnLogonToSite(ClientLogonModel clm);
        public delegate void DOnShowClientConfig();
        public delegate void DOnShowSitelist();

        //dialog events
        public event DOnShowSitelist OnShowSiteList;
        public event DOnShowClientConfig OnShowClientConfig;
        public event DOnLogonCertificateChanged OnLogonCertificateChanged;
        public event DOnCloseErrorMessage OnCloseErrorMessage;
        public event DOnImportRSP OnImportRSP;

        /// <summary>
        /// RSP_IMPORT is an alias with the same value as Prompt_ImportRSP, so either name selects
        /// the import behaviour in InitCommands.
        /// </summary>
        public enum PromptMode
        {
            Prompt_LogonToSite=0,
            Prompt_ImportRSP=1,
            RSP_IMPORT = Prompt_ImportRSP
        }

        /// <summary>
        /// InitCommands must run first because it creates MyCertificateNames, which the
        /// SelectedCertIndex setter reads. The empty user and password strings keep the Length
        /// checks in CanAcceptLogin from hitting null.
        /// </summary>
        public ClientLogonModel(PromptMode pmode = PromptMode.Prompt_LogonToSite)
        {
            InitCommands(pmode);
            PrimaryLogonPassword = "";
            PrimaryLogonUser = "";
            ClientSetupButtons = Visibility.Visible;
        }
        public RiosScreen mRiosScreen { get; set; }



        public bool SSLMode { get; set; }

        #region Viewmodel Binding
        public string LogonUserID { get; set; }
        /// <summary>
        /// While not empty, this replaces the site text in LogonSiteName; ShowImportRSPPrompt sets
        /// it only for the life of its dialog.
        /// </summary>
        private string mDialogTitle = "";

        public Visibility PasswordFieldVisible { get; set; }
        public Visibility UsernameFieldVisible { get; set; }
        
        /// <summary>
        /// Chooses the header text in priority order: dialog title, then the site, then a
        /// placeholder. For example, a site with siteID 12 and siteName "North" gives "12 : North".
        /// </summary>
        public string LogonSiteName 
        {
            get
            {
                if (mDialogTitle.Length>0)
                {
                    return mDialogTitle;
                }
                
                if (Site!=null)
                {
                    return $"{Site.siteID} : {Site.siteName}";
                }
                
                return $"(Missing Logon Site)";
                    
            }
        }

        /// <summary>
        /// Rebuilds the certificate list and then makes sure a selection is applied. Any exception,
        /// including a failed cast in EnumerateCerts, is logged and swallowed, so the dialog still
        /// opens.
        /// </summary>
        public void RefreshCerts()
        {
            try
            {
                if (CertProvider != null)
                {
                    EnumerateCerts(CertProvider);

                    if (winLogonWindow != null)
                    {
                        // WindowInteropHelper.Handle is IntPtr.Zero until the window has been
                        // shown, so on the first ShowLogonDialog call this passes a zero handle.
                        IntPtr hWndActiveWindow = new WindowInteropHelper(winLogonWindow).Handle;
                        HandleRef hwndRef = new HandleRef(winLogonWindow, hWndActiveWindow);
                        CertProvider.OSPromptParentWindow = hwndRef;
                    }


                    if (SelectedCertIndex > -1 && SelectedCertIndex < MyCertificateNames.Count)
                    {
                        // Assigning the same value still runs the setter, which pushes the current
                        // name to CertProvider and raises OnLogonCertificateChanged for the
                        // rebuilt list.
                        SelectedCertIndex = SelectedCertIndex;
                    }
                    else
                    {
                        // An out-of-range index falls back to 0. If the list is empty, the setter
                        // only clears HaveClientCert.
                        SelectedCertIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(MethodBase.GetCurrentMethod().DeclaringType.Name, ex);
            }

        }

        public string PrimaryLogonUser
        {
            get => mPrimaryLogonUser;
            set { mPrimaryLogonUser = value; }
        }
        public string PrimaryLogonPassword
        {
            get;set;
        }
        private string mPrimaryLogonUser = "";

        #endregion

        private Window_LogonToSite winLogonWindow = null;
        public event DOnCancelLogon OnCancelLogon;
        public event DOnLogonToSite OnLogonToSite;


        public Visibility CertPickerVisibility { get; set; }
        public Visibility LogonLabelVisibility { get; set; }

        public SiteCertProvider CertProvider { get; set; }

        RIOSLiteSite mSite = null;
        /// <summary>
        /// Setting the site refreshes the header. The picker follows the site's VPNType only when a
        /// site is given, though ShowLogonDialog overrides it afterwards from enableSSL.
        /// </summary>
        public RIOSLiteSite Site
        {
            get { return mSite; }
            set
            {
                mSite = value;
                OnPropertyChanged("LogonSiteName");

                if (Site != null)
                {
                    CertPickerVisibility = (Site.VPNType == "SSL") ? Visibility.Visible : Visibility.Collapsed;
                }
                OnPropertyChanged("CertPickerVisibility");
            }
        }

        /// <summary>
        /// Blocks until the window closes; a window already shown takes the new site and fields and stays
        /// open. The window is created only while winLogonWindow is null, so the owner is taken from
        /// parentWin on that call alone.
        /// </summary>
        public void ShowLogonDialog(HandleRef parentWin, RIOSLiteSite rs, bool enableSSL, bool reuseWin)
        {
            ReUseWindow = reuseWin;
            if (winLogonWindow == null)
            {
                winLogonWindow = new Window_LogonToSite();
                winLogonWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                winLogonWindow.DataContext = this;
                var wih = new WindowInteropHelper(winLogonWindow);
                wih.Owner = parentWin.Handle;
            }
            Site = rs;
            OnPropertyChanged("LogonSiteName");
            SSLMode = enableSSL;
            // Picker visibility follows the enableSSL argument, not the site's VPNType.
            CertPickerVisibility = SSLMode ? Visibility.Visible : Visibility.Collapsed;

            if (SSLMode)
            {
                RefreshCerts();
            }

            winLogonWindow.InitLogon();

            if (!winLogonWindow.IsVisible)
                winLogonWindow.ShowDialog();
        }
        
        
        public bool HaveClientCert { get; set; }

        public ObservableCollection<string> MyCertificateNames { get; set; }

        private int mSelectedCertIndex = 0;

        /// <summary>
        /// The field is stored before anything else, so SetLogonCertificate and its listeners see
        /// the new index. With an empty list no certificate is set and no change is raised.
        /// </summary>
        public int SelectedCertIndex
        {
            get { return mSelectedCertIndex; }
            set { 
            
                mSelectedCertIndex = value;
                if (MyCertificateNames.Count > 0)
                {
                    string newCert = MyCertificateNames[SelectedCertIndex];
                    HaveClientCert = true;
                    SetLogonCertificate(newCert);
                    OnPropertyChanged("SelectedCertIndex");
                    OnPropertyChanged("HaveClientCert");

                }
                else
                {
                    HaveClientCert = false;
                }
            
            }
        
        }
        
        /// <summary>
        /// Returns "" when no certificate is selected, so callers never index an empty list.
        /// </summary>
        public string SelectedCertName 
        { 
            get {
                var c = SelectedCertIndex;
                if (HaveClientCert)
                {
                    return MyCertificateNames[SelectedCertIndex];
                }
                else
                {
                    return "";
                }
            } 

        }
        
        /// <summary>
        /// Lists each distinct certificate common name once, in the order the provider returns
        /// them. The counter i only advances for names actually added, so a matched index lines up
        /// with list positions. For example, certificates named A, A, B give [A, B], and B matches
        /// at index 1.
        /// </summary>
        private void EnumerateCerts(SiteCertProvider ssp)
        {
            MyCertificateNames.Clear();
            int i = 0;
            int matchingCertIndex = -1;

            X509CertificateCollection xCertCollect;
            xCertCollect = ssp.GetClientCertificates();
            
            foreach (X509Certificate c1 in xCertCollect)
            {
                X509Certificate2 c2 = (X509Certificate2)c1;

                var commonName = SiteCertProvider.ExtractCommonName(c2);

                if (!MyCertificateNames.Contains(commonName))
                {
                    MyCertificateNames.Add(commonName);

                    //Support choosing a certificate prior to logon ...
                    if (Site != null)
                    {
                        var profCommon = SiteCertProvider.ExtractCommonName(c2.IssuerName.Name);

                        // Only the first certificate whose issuer common name equals the site's
                        // VPNCACert is remembered. Later matches are ignored.
                        if (profCommon == Site.VPNCACert && matchingCertIndex == -1)
                        {
                            matchingCertIndex = i;
                        }
                    }

                    i++;
                }
            }

            OnPropertyChanged("MyCertificateNames");

            // Without a match, the selection is left as it was; RefreshCerts then validates or
            // resets it.
            if (matchingCertIndex != -1)
            {
                //Automatically set the selected cert index // Set cert to profile which has same SSL CA cert .. Minimizes number of times a user sees cert selector

                SelectedCertIndex = matchingCertIndex;
            }



        }

        /// <summary>
        /// Tells CertProvider which certificate name to use, then passes both the name and the
        /// index to OnLogonCertificateChanged subscribers.
        /// </summary>
        private void SetLogonCertificate(string clientCert)
        {
            if (CertProvider != null)
            {
                CertProvider.SSLClientCertName = clientCert;
            }
            if (OnLogonCertificateChanged != null)
            {
                OnLogonCertificateChanged(clientCert, SelectedCertIndex);
            }
        }

        /// <summary>
        /// An SSL logon needs only a selected certificate. Otherwise both user name and password
        /// must be non-empty, and a blank siteIP always refuses.
        /// </summary>
        private bool CanAcceptLogin()
        {
            if (Site.siteIP == "")
            {
                return false;
            }
            if (SSLMode)
            {
                return HaveClientCert;
            }
            return (PrimaryLogonUser.Length > 0 && PrimaryLogonPassword.Length > 0);
        }
        
        /// <summary>
        /// Closing the window first ends the blocking ShowDialog in ShowLogonDialog. With
        /// ReUseWindow set, the reference is kept, so the next ShowLogonDialog call skips building
        /// a new window.
        /// </summary>
        private void LogonToSite()
        {
            if (winLogonWindow != null)
            {
                winLogonWindow.Close();
                if (!ReUseWindow)
                {
                    winLogonWindow = null;
                }
            }
            if (OnLogonToSite != null)
            {
                OnLogonToSite(this);
            }
        }
        /// <summary>
        /// Unlike LogonToSite, this always drops the window reference, whatever ReUseWindow says.
        /// </summary>
        private void CancelLogon()
        {
            if (winLogonWindow != null)
            {
                winLogonWindow.Close();
                winLogonWindow = null;
            }
            if (OnCancelLogon != null)
            {
                OnCancelLogon();
            }
        }

        public Visibility ClientSetupButtons { get; set; }
        public GUIAction LogonToSiteCommand { get; private set; }
        public GUIAction CancelLogonSiteCommand { get; private set; }
        public GUIAction ShowClientSiteListCommand { get; private set; }
        public GUIAction ShowClientConfigCommand { get; private set; }
        public GUIAction CloseErrorMsgCommand { get; private set; }



        /// <summary>
        /// Every command's can-execute check returns true, so the buttons are never disabled. OK
        /// and Cancel are wired to logon handlers or to config-import handlers depending on pmode.
        /// </summary>
        private void InitCommands(PromptMode pmode)
        {
            ShowClientSiteListCommand = new GUIAction(
                (param) => ShowClientSiteList(),
                (param) => CanTrue(), " Sites ");

            ShowClientConfigCommand = new GUIAction(
                (param) => ShowConfig(),
                (param) => CanTrue(), " Config");

            if (pmode==PromptMode.Prompt_LogonToSite)
            { 
                LogonToSiteCommand = new GUIAction(
                    (param) => LogonToSite(),
                    (param) => CanTrue(), " OK ");

                CancelLogonSiteCommand = new GUIAction(
                    (param) => CancelLogon(),
                    (param) => CanTrue(), " CANCEL ");
            }
            else
            {
                LogonToSiteCommand = new GUIAction(
                    (param) => ImportUserRSPProfile(),
                    (param) => CanTrue(), " OK ");

                CancelLogonSiteCommand = new GUIAction(
                    (param) => CancelRSPImport(),
                    (param) => CanTrue(), " CANCEL ");
            }

            CloseErrorMsgCommand = new GUIAction(
                (param) => CloseErrorMsg(),
                (param) => CanTrue(), "SMTP Setup", "/CHWCommon;component/Resources/save16.png");

            MyCertificateNames = new ObservableCollection<string>();

            CertPickerVisibility = Visibility.Collapsed;
            LogonLabelVisibility = Visibility.Visible;
        }

        private void CloseErrorMsg()
        {
            if (OnCloseErrorMessage != null)
            {
                OnCloseErrorMessage();
            }
        }

        private void ShowConfig()   // VIEW
        {
            if (OnShowClientConfig != null)
            {
                OnShowClientConfig();
            }
        }
        private void ShowClientSiteList()   // VIEW
        {
            if (OnShowSiteList != null)
            {
                OnShowSiteList();
            }
        }

        private bool CanTrue() { return true; }



        private Window_LogonToSite winAuthRSPWindow = null;

        /// <summary>
        /// Closing the import window lets ShowDialog in ShowImportRSPPrompt return. Nothing is
        /// raised to subscribers.
        /// </summary>
        public void CancelRSPImport()
        {
            if (winAuthRSPWindow != null)
            {
                winAuthRSPWindow.Close();
                winAuthRSPWindow = null;
            }

            CertPickerVisibility = Visibility.Visible;
            LogonLabelVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes the import window, then hands RSPFileName and PrimaryLogonPassword, used here as
        /// the key password, to OnImportRSP.
        /// </summary>
        public void ImportUserRSPProfile()
        {
            if (winAuthRSPWindow != null)
            {
                winAuthRSPWindow.Close();
                winAuthRSPWindow = null;
            }

            CertPickerVisibility = Visibility.Visible;
            LogonLabelVisibility = Visibility.Visible;

            if (OnImportRSP != null)
            {
                OnImportRSP(RSPFileName, PrimaryLogonPassword);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler into a local first avoids a null call if the last subscriber
        /// detaches between the check and the invoke.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var theEvent = PropertyChanged;
            if (theEvent != null) theEvent(this, new PropertyChangedEventArgs(propertyName));
        }

        public string RSPFileName { get; set; }

        public bool ReUseWindow { get; set; }

        /// <summary>
        /// Blocks until the import dialog closes. mDialogTitle is set before DataContext so the
        /// header binding reads the import title. It is cleared afterwards so later logon dialogs
        /// show the site again.
        /// </summary>
        public void ShowImportRSPPrompt()
        {
            ReUseWindow = true;
            winAuthRSPWindow = new Window_LogonToSite();
            mDialogTitle = "Import Site Config File";
            winAuthRSPWindow.setPromptLabel("Import Site Config File");
            winAuthRSPWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            winAuthRSPWindow.Topmost = true;

            winAuthRSPWindow.DataContext = this;
            winAuthRSPWindow.ShowDialog();
            mDialogTitle = "";
        }
    }
}
