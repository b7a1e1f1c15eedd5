/*
 * Routes messages that reach the client to the parts that act on them. RSCP config messages carry
 * a protobuf RIOSClientCFG, which is merged into the RIOSClient, while UDB and CONFIG messages
 * each carry their own protobuf command. A successful viewer logon reply stores the user and
 * session id, and the two admin session requests later send these back to the user database, so
 * that reply must come first. A device config update refreshes the client config, the global
 * config and the RUM settings, then raises OnClientGlobalConfig.
 */
using PELDATRA.Admin;
using bradavan.rios.config;
using bradavan.rios.udb;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.RSCP;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BSCIAT = BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type;

namespace BradaVan.RIOS.CHW
{
    public class ClientModules
    {
        /// <summary>
        /// The client whose config manager (CCM) and site list manager (SLM) the message handlers
        /// below call into.
        /// </summary>
        public RIOSClient mRIOSClient { get; set; }

        /// <summary>
        /// Replaced by the received object on every CFG_UPDATE_DEVICE message.
        /// </summary>
        public RIOSGlobalConfig GlobalConfig;
        /// <summary>
        /// Users model that sends UDB requests; its SMTP settings and session id are kept in step
        /// from this class.
        /// </summary>
        public RIOSUsersModel RUM;
        private RIOSUserRecord mLogonUser;
        private Guid mCurrentSessionId;

        /// <summary>
        /// RC.CCM must already exist, since SMTP parameters are read here before any server config
        /// arrives; they are read again after each config update.
        /// </summary>
        public ClientModules(RIOSClient RC)
        {
            mRIOSClient = RC;
            RUM = new RIOSUsersModel();
            RUM.SmtpSettings = RC.CCM.GetSMTPParams();
            GlobalConfig = new RIOSGlobalConfig();
        }

        public RIOSUserRecord LogonUser
        {
            get { return mLogonUser; }
            set
            {
                mLogonUser = value;
            }
        }

        /// <summary>
        /// The setter also pushes the new id into RUM whenever RUM exists, so both hold the same
        /// session.
        /// </summary>
        public Guid CurrentSessionId
        {
            get { return mCurrentSessionId; }
            set
            {
                mCurrentSessionId = value;
                if (RUM != null)
                {
                    RUM.CurrentSessionId = mCurrentSessionId;
                }
            }

        }

        /// <summary>
        /// Raised after a device config update has been applied, with the site client it came from.
        /// </summary>
        public delegate void OnClientGlobalConfigDelegate(RIOSSiteClient sc, RIOSGlobalConfig conf, RIOSServerConfig srv_conf);
        public event OnClientGlobalConfigDelegate OnClientGlobalConfig;
        /// <summary>
        /// Raised after any logon reply with status_code 0, whatever its application type.
        /// </summary>
        public delegate void DOnClientSessionStarted(RIOSUserRecord user, Guid sid);
        public event DOnClientSessionStarted OnClientSessionStarted;        

        /// <summary>
        /// Dispatches on msg.Operation cast to RCFG_OP; only the four device operations read data,
        /// each deserializing it as a RIOSClientCFG.
        /// </summary>
        public void onClientRSCPMessage(TRSCPClientConfig msg, byte[] data)
        {
            RCFG_OP InOp = (RCFG_OP)msg.Operation;
            switch (InOp)
            {
                // Merges the received config but leaves the current site list as it is.
                case RCFG_OP.OP_MERGE_READONLY_DEVICE:
                    {
                        try
                        {
                            System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                            RIOSClientCFG new_conf;
                            new_conf = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSClientCFG>(mstream);
                            mRIOSClient.UpdateConfigExceptSiteList(new_conf);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    break;
                // Merges the received config and opens it for editing.
                case RCFG_OP.OP_MERGE_READWRITE_DEVICE:
                    {
                        try
                        {
                            System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                            RIOSClientCFG new_conf;
                            new_conf = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSClientCFG>(mstream);
                            mRIOSClient.UpdateAndEditConfig(new_conf);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    break;
                // Takes only the site list from the received config, stores it in the config file
                // and shows the config view.
                case RCFG_OP.OP_SITELIST_READWRITE_DEVICE:
                    try
                    {
                        System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                        RIOSClientCFG new_conf;
                        new_conf = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSClientCFG>(mstream);
                        mRIOSClient.CCM.CFGFile.SiteList = new_conf.SiteList;
                        mRIOSClient.CCM.ShowConfig(0);
                    }
                    catch (Exception e)
                    {
                        Log.WriteDebug("RCFG", e.ToString());
                    }

                    break;
                // Passes the received config on for audio editing.
                case RCFG_OP.OP_GET_AUDIO_READWRITE_DEVICE:
                    {
                        try
                        {
                            System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                            RIOSClientCFG new_conf;
                            new_conf = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.RIOSClientCFG>(mstream);
                            mRIOSClient.EditAudioConfig(new_conf);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    break;
                // Both admin requests reuse the credentials of the user who is already logged on.
                case RCFG_OP.OP_GET_USERADMIN_SESSION:
                        RequestUserAdminSession();
                    break;
                case RCFG_OP.OP_GET_CONFIGADMIN_SESSION:
                    RequestGlobalConfigSession();
                    break;
                case RCFG_OP.OP_SHOW_SITE_RESULTS:
                    mRIOSClient.SLM.SelectSites();
                    break;
                // Unknown operations are ignored without reading data.
                default:
                    break;

            }

        }

        /// <summary>
        /// Builds a logon command with the stored credentials and the 16-byte form of the current
        /// session id; the UDB_ADMIN type routes the reply to RUM in onUDBMessage.
        /// </summary>
        internal void RequestUserAdminSession()
        {
            // Precondition: LogonUser is set by a successful viewer logon reply; without it the
            // user sees an error box and nothing is sent.
            if (LogonUser == null)
            {
                MessageBox.Show("Logon User Not Defined","Internal Error");
                return;
            }
            UDBOperation UDBMessage = new UDBOperation();
            UDBMessage.UDBCommand = UDBCommandCode.UDB_CMD_LOGON;
            UDBMessage.LogonName = LogonUser.LogonName;
            UDBMessage.LogonPassword = LogonUser.LogonPass;
            UDBMessage.SessionId = CurrentSessionId.ToByteArray();
            UDBMessage.ApplicationType = (uint)BSCIAT.BSCIAT_UDB_ADMIN;

            string LogLine = string.Format("Sending UDB Session Request from ClientSession: {0} for User: {1}", CurrentSessionId.ToString(), LogonUser.LogonName);
            Log.WriteNormal("UDB", LogLine);

            RUM.SendToUDB(UDBMessage);
        }

        /// <summary>
        /// Same request as the user-admin one but typed CONFIG_ADMIN and not logged; its reply hits
        /// the default case in onUDBMessage, so only OnClientSessionStarted fires.
        /// </summary>
        internal void RequestGlobalConfigSession()
        {
            if (LogonUser == null)
            {
                MessageBox.Show("Logon User Not Defined", "Internal Error");
                return;
            }
            UDBOperation UDBMessage = new UDBOperation();
            UDBMessage.UDBCommand = UDBCommandCode.UDB_CMD_LOGON;
            UDBMessage.LogonName = LogonUser.LogonName;
            UDBMessage.LogonPassword = LogonUser.LogonPass;
            UDBMessage.SessionId = CurrentSessionId.ToByteArray();
            UDBMessage.ApplicationType = (uint)BSCIAT.BSCIAT_CONFIG_ADMIN;

            RUM.SendToUDB(UDBMessage);
        }

        /// <summary>
        /// Logon replies are handled here by application type; every other UDB command is passed
        /// straight to RUM.
        /// </summary>
        public void onUDBMessage(RIOSSiteClient sc, byte[] data)
        {
            try
            {
                System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                bradavan.rios.udb.UDBOperation UDBMessage = ProtoBuf.Serializer.Deserialize<bradavan.rios.udb.UDBOperation>(mstream);
                if (UDBMessage.UDBCommand == UDBCommandCode.UDB_CMD_LOGON)
                {
                    string app = global::PELDATRA.Admin.GlobalUtils.GetApplicationTypeName((BSCIAT)UDBMessage.ApplicationType);
                    string LogLine = string.Format("UDB: Logon Message Received from Site: {0} For Session Type: {1}", UDBMessage.SiteID, app);
                    // A logon reply with non-zero status_code changes no state and raises no
                    // event.
                    if (UDBMessage.status_code == 0)
                    {
                        switch ((BSCIAT)UDBMessage.ApplicationType)
                        {
                            case BSCIAT.BSCIAT_UDB_VIEWER:
                                // Only the first user and group are used; an empty Users list
                                // throws before any change, while an empty Groups list throws
                                // after LogonUser has already been replaced.
                                LogonUser = UDBMessage.Users[0];
                                LogonUser.UserAccessGroup = UDBMessage.Groups[0];
                                // The Guid constructor needs exactly 16 bytes; the property setter
                                // also copies the id into RUM.
                                CurrentSessionId = new Guid(UDBMessage.SessionId);
                                mRIOSClient.LogonUserRecord = LogonUser;
                                // Admin rights in the config manager follow the group's
                                // CanConfigureSites flag.
                                mRIOSClient.CCM.IsAdmin = LogonUser.UserAccessGroup.CanConfigureSites;
                                RUM.CurrentSessionId = CurrentSessionId;
                                // The site that answered the logon becomes RUM's logon site and is
                                // given the user's credentials.
                                RUM.LogonSiteClient = sc;
                                RUM.LogonSiteClient.UserName = LogonUser.LogonName;
                                RUM.LogonSiteClient.Password = LogonUser.LogonPass;
                                break;
                            case BSCIAT.BSCIAT_UDB_ADMIN:
                                RUM.onUDBMessage(UDBMessage);
                                break;
                            default:
                                break;
                        }

                        // Passes mRIOSClient.LogonUserRecord, which only the viewer branch
                        // updates, so for admin replies it still holds the earlier viewer user.
                        if (OnClientSessionStarted != null)
                        {
                            OnClientSessionStarted(mRIOSClient.LogonUserRecord, CurrentSessionId);
                        }
                    }
                }
                else
                {
                    RUM.onUDBMessage(UDBMessage);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Handling UDB Message! ");
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Only CFG_UPDATE_DEVICE is acted on; CFG_REQ and other codes are ignored.
        /// </summary>
        public void OnCONFIGMessage(RIOSSiteClient sc, byte[] data)
        {
            try
            {
                System.IO.MemoryStream mstream = new System.IO.MemoryStream(data);
                bradavan.rios.config.ConfigCommand ConfigMessage = ProtoBuf.Serializer.Deserialize<bradavan.rios.config.ConfigCommand>(mstream);
                bradavan.rios.config.ConfigOperation CmdCode = ConfigMessage.CmdCode;
                switch (CmdCode)
                {
                    case ConfigOperation.CFG_REQ:
                        break;
                    case ConfigOperation.CFG_UPDATE_DEVICE:
                        {
                            // The client is configured first, so the GetSMTPParams call below
                            // returns the SMTP settings from this update.
                            mRIOSClient.CCM.ConfigureClient(ConfigMessage.Config, ConfigMessage.ServerSettings);

                            // The site of the sending client; its siteID is recorded as the logon
                            // site in RUM's global site list.
                            RIOSLiteSite logon_site = sc.Site;

                            GlobalConfig = ConfigMessage.Config;
                            GlobalConfig.Global_SiteList = ConfigMessage.Config.Global_SiteList;
                            RUM.SmtpSettings = mRIOSClient.CCM.GetSMTPParams();
                            RUM.GlobalSiteList = GlobalConfig.Global_SiteList;
                            RUM.GlobalSiteList.logonSiteID = logon_site.siteID;
                            RUM.CACertData = GlobalConfig.CAcert;
                            RUM.CACertName = GlobalConfig.CAcert_Name;
                            RUM.SetADConfig(ConfigMessage.ServerSettings.LdapConfig);

                            // A restart happens only when the profile is forced and the server
                            // marks a restart as required; otherwise the new config is saved.
                            if (ConfigMessage.Config.ForceClientProfile && ConfigMessage.Restart_Required)
                            {
                                Action act = delegate
                                {
                                    MessageBox.Show("The server sent a configuration update.\nClick OK to restart and apply changes.", "System Update", MessageBoxButton.OK);
                                    mRIOSClient.CCM.ApplyChanges();
                                };
                                
                                // Posting queues the dialog on the current synchronization
                                // context, so this handler goes on and raises OnClientGlobalConfig
                                // before the user clicks OK and ApplyChanges runs.
                                SynchronizationContext.Current.Post(_=>act(), null);
                            }
                            else
                            {
                                mRIOSClient.CCM.SaveClientCFG(false);
                            }

                            if (OnClientGlobalConfig != null)
                            {
                                OnClientGlobalConfig(sc, GlobalConfig, ConfigMessage.ServerSettings);
                            }
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Opens site selection, as the OP_SHOW_SITE_RESULTS operation does.
        /// </summary>
        public void OnSelectLogonSite()
        {
            mRIOSClient.SLM.SelectSites();

        }
    }
}
