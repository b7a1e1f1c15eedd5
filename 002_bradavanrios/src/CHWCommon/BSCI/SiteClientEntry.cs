/*
 * Handles a site client's logon answer and keeps the local site record and status text in step
 * with it. InitSiteClient runs the base setup, then hooks BSCIC_OnLogonAnswer on the BSCI client.
 * A successful answer updates the version and may adopt a server-assigned site ID, raising
 * OnSiteIDChanged or OnPrimaryLogonAnswer; a failed one disconnects. UpdateSiteConfig copies
 * edited settings into this object and into any live client.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


using ProtoBuf;

using bradavan.rios;
using bradavan.rios.config;

using BradaVan.Global.Tools;
using BradaVan.Global.TCPIP;

using BradaVan.RIOS.CHWCommon;


namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class SiteClientEntry : SiteClientBase
    {
        public event DlgOnSiteIDChanged OnSiteIDChanged;
        public event DOnPrimaryLogonAnswer OnPrimaryLogonAnswer;

        public SiteClientEntry(RIOSLiteSite rs, BSCI_Application_Type at, Guid g)
            : base(rs, at)
        {
            ClientGuid = g;
            InitCommands();
        }

        public override void InitSiteClient(SiteCertProvider.CertStorageMode CSMode)
        {
            // Base setup runs first; the lines after it configure SiteClient.BSCIC.
            base.InitSiteClient(CSMode);
            SiteClient.BSCIC.DisableUpdate = disableUpdate;
            SiteClient.BSCIC.OnLogonAnswer += new BSCIClient.DOnLogonAnswer(BSCIC_OnLogonAnswer);

            SiteClient.BSCIC.ApplicationType = ApplicationType;
        }

        private void BSCIC_OnLogonAnswer(RIOSSiteClient site, TBSCI_LogonAns ans)
        {
            BradaVan.Global.Tools.Log.WriteDebug(ls, string.Format("Logon Answer: SiteID={0} Result-Code:{1}",ans.SiteID, ans.Result));

            // A result of 0 is success; any other value takes the failure branch below.
            if (ans.Result == 0)
            {
                SiteClient.LoggedIn = true;

                // Keeps only the top byte of ServerVersion, e.g. 0x03010000 >> 24 gives 3.
                VersionNumber = (ans.ServerVersion >> 24) & 0xff;
                OnPropertyChanged("Version");

                // The server's site ID is adopted only if it is nonzero and the local ID is still
                // 1; a nonzero AssetID marks the site as the logon site.
                if (ans.SiteID != 0 && Site.siteID == 1)
                {
                    Site.siteID = (ushort)ans.SiteID;
                    Site.isActive = true;
                    Site.isLogonSite = (ans.AssetID != 0);

                    OnPropertyChanged("Site");

                    if (this.OnSiteIDChanged != null)
                        this.OnSiteIDChanged(this, ans);
                }

                // Checks IsLogonSite on the client passed in, not on the Site record set above.
                if (site.IsLogonSite && this.OnPrimaryLogonAnswer != null)
                    this.OnPrimaryLogonAnswer(this);
            }
            else
            {
               BradaVan.Global.Tools.Log.WriteDebug(ls, "SiteClient_OnLogonAnswerEvent() Logon Failed.");
               // Disconnects before forwarding the answer to OnLogonFailed.
               SiteClient.Disconnect();
               SiteClient.OnLogonFailed(site, ans);
            }
        }


        private void SiteClient_SiteConnectedEvent(RIOSSiteClient site, ClientConnectionState cstate)
        {
            ConnectionStatus = cstate;
        }

        public void UpdateSiteConfig(RIOSLiteSite pbsite)
        {
            SiteID = pbsite.siteID;
            IPAddress = pbsite.siteIP;
            SitePort = pbsite.sitePort;
            SiteName = pbsite.siteName;
            SiteColor = pbsite.Color;
            IPOverride = pbsite.IPOverride;
            Site.VPNType = pbsite.VPNType;
            Site.VPNCACert = pbsite.VPNCACert;
            Site.clientName = pbsite.clientName;

            // A live client, if any, gets the same settings.
            if (SiteClient != null)
                SiteClient.UpdateSiteConfig(pbsite);

            if (SSLMode)
                StatusText = "SSL/TLSv12";
            else
                StatusText = "Plain TCP/IP";

            OnPropertyChanged("StatusText");
        }
    }
}
