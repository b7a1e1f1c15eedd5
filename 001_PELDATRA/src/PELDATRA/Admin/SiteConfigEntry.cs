/*
 * Serves as the view model for administering one site server: it holds that site's server
 * configuration, the global site list, connection lists and port status, and it exposes GUI
 * commands that send requests to the site. Outgoing requests go through SiteClient as config,
 * PCTRL, RPI or UDB commands, or as raw legacy BSCI structures. Replies arrive through the
 * handlers wired in InitSiteClient, which dispatch on message code or destination module, refill
 * the bound collections, and then raise property-change notifications and the public events.
 * Connect records whether the session is for reading or writing, and the logon answer uses that
 * status together with the server version to choose the config exchange. Configuration objects
 * assigned from outside are cloned through a protobuf round trip, so later edits here work on
 * separate instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.Global.TCPIP;
using BradaVan.Global.Tools;
using bradavan.rios.config;
using bradavan.rios.udb;
using BradaVan.Common.Visual.MVVM;

using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using System.Windows;
using BSCIAT = BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type;

namespace PELDATRA.Admin
{
  public class SiteConfigEntry : SiteClientBase
  {
    public ClientConfigModel CCM;
      
    #region Events 
    /// <summary>
    /// Handlers for these events all receive this entry, except the licence event, which receives
    /// the site system profile. Each event is raised only when it has at least one subscriber.
    /// </summary>
    public delegate void DlgOnErrorStateChanged(SiteConfigEntry sce);
    public delegate void DlgOnReceivedConfig0(SiteConfigEntry sce);
    public delegate void DlgOnServerConfigStatus(SiteConfigEntry sce, RIOSServerConfigValidation CfgStatus);
    public delegate void DlgOnServerLicEvent(SiteSystemProfile ssp);
    public delegate void DlgOnServerStateUpdate(SiteConfigEntry sce);
    public delegate void DlgOnShowGlobalConfig(SiteConfigEntry sce);

    public event DlgOnReceivedConfig0  OnReceiveGuid;
    public event DlgOnErrorStateChanged  OnErrorStateChanged;
    public event DlgOnServerConfigStatus OnServerConfigStatus;
    public event DlgOnServerStateUpdate OnServerStateUpdate;
    public event DlgOnServerLicEvent    OnServerLicEvent;
    public event DlgOnShowGlobalConfig  OnShowGlobalConfig;

    #endregion

    #region LDAP Stuff

    /// <summary>
    /// Holds the editable directory settings. The ServerCFG getter copies them into the server
    /// config on every read, and the ServerCFG setter rebuilds this object from the incoming
    /// config.
    /// </summary>
    public ADServiceConfig ADCFG { get; set; }

    #endregion

    #region SQLSeverSettings
    /// <summary>
    /// Passes straight through to ServerCFG, so reading it is only valid after ServerCFG has been
    /// assigned. The ServerCFG setter creates an empty SQL configuration when the incoming one has
    /// none.
    /// </summary>
    public SQLDBConfiguration SQLConfig
    {
       get
       {
         return ServerCFG.SQLConfig;
       }
       set
       {
         ServerCFG.SQLConfig = value;
       }
    }

    /// <summary>
    /// Reads and writes the SIP settings inside ServerCFG, so it also depends on ServerCFG having
    /// been assigned.
    /// </summary>
    public ServerSIPConfig SIPConfig
    {
      get
      {
        return ServerCFG.SIP_Settings;
      }
      set
      {
        ServerCFG.SIP_Settings = value;
      }
    }

    public string VideoFolder {get; set;}

    public GUIAction LoadADUsersCommand { get; private set; }
    public string LdapResultMsg { get; private set; }

    /// <summary>
    /// Runs synchronously on the calling thread, through LoadADUsersCommand. TestConnection returns
    /// an object count, or -1 on failure; on failure the client's LastError text is shown instead
    /// of the count.
    /// </summary>
    private void TestLdapConnection()
    {
      LDAPClient lc = new LDAPClient(ADCFG);
      int cnt = lc.TestConnection();
      if( cnt != -1)
          LdapResultMsg = string.Format("Ldap Query produced {0} Objects ", cnt);
      else
          LdapResultMsg = string.Format("Error: {0}", lc.LastError);
      OnPropertyChanged("LdapResultMsg");
    }

    public string ErrorMsg_SQLServerIP {get; set;}
    #endregion

    #region Site Details
    private RIOSServerConfig m_serverCfg;
    /// <summary>
    /// This is the server config for the site that this configuration is for
    /// </summary>
    public RIOSServerConfig ServerCFG
    {
      // Before returning the config, the getter replaces LdapConfig with a fresh object filled
      // from ADCFG. Any directory edits made through ADCFG therefore reach the config on the next
      // read, and values written directly into LdapConfig are overwritten. ADCFG must not be null
      // at that point.
      get 
      {
        if( m_serverCfg != null)
        {
          m_serverCfg.LdapConfig = new LDAPServiceInfo();
          m_serverCfg.LdapConfig.domain = ADCFG.Domain;
          m_serverCfg.LdapConfig.ipaddress = ADCFG.IPAddress;
          m_serverCfg.LdapConfig.root_dn = ADCFG.RootDN;
          m_serverCfg.LdapConfig.username = ADCFG.Username;
          m_serverCfg.LdapConfig.password = ADCFG.Password;
        }
        return m_serverCfg; 
      }
      set
      {
        // We need to stream it and create it again with deserialize
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        // The serialize-then-deserialize round trip yields a separate RIOSServerConfig instance.
        // Later changes made here do not alter the object the caller passed in, such as a received
        // command's ServerSettings.
        ProtoBuf.Serializer.Serialize(ms, value);
        ms.Seek(0, System.IO.SeekOrigin.Begin);
        m_serverCfg = ProtoBuf.Serializer.Deserialize<RIOSServerConfig>(ms);

          #region - Parse the Chat String -
        // Rebuilds the alias list only when the config carries alias text; otherwise the previous
        // list stays. Lines are separated by '\n' and empty lines are skipped.
        if (m_serverCfg.Site_Chat_Aliases != null)
        {
          SiteAliasList.Clear();
          string[] aliases = m_serverCfg.Site_Chat_Aliases.Split(new char[] {'\n'});
          foreach(string alias in aliases)
          {
            if (alias.Length > 0)
            {  
              ChatAlias ca = new ChatAlias();
              // Each alias line is split on single spaces. The second field becomes the ID and the
              // third the name, and the first field is ignored. For example, "x 12 Dispatch" gives
              // ID "12" and name "Dispatch", so every non-empty line needs at least three fields.
              string[] parts = alias.Split(new char[] {' '});
              ca.AliasID   = parts[1];
              ca.AliasName = parts[2]; 
              SiteAliasList.Add(ca);
            }
          }

        }
        #endregion

        OnPropertyChanged("ServerCFG");
        OnPropertyChanged("SiteAliasList");
        OnPropertyChanged("AcceptedCAList");
        
        // ADCFG is rebuilt here, before the backup code below reads ServerCFG. That read copies
        // ADCFG back into LdapConfig, so ADCFG must already reflect the incoming directory
        // settings. When the config has no LdapConfig, ADCFG stays empty and the next read writes
        // empty values.
        ADCFG = new ADServiceConfig();
        if (m_serverCfg.LdapConfig != null)
        {
          ADCFG.Domain = m_serverCfg.LdapConfig.domain;
          ADCFG.IPAddress = m_serverCfg.LdapConfig.ipaddress;
          ADCFG.RootDN = m_serverCfg.LdapConfig.root_dn;
          ADCFG.Username = m_serverCfg.LdapConfig.username;
          ADCFG.Password = m_serverCfg.LdapConfig.password;
        }

        if (m_serverCfg.SQLConfig == null)
        {
          m_serverCfg.SQLConfig = new SQLDBConfiguration();
        }

        // We can make a site backup.
        WorkSpace = new SiteWorkBackup();
        // Reading ServerCFG runs the getter, and the WorkSpace setter then clones the result. The
        // backup therefore holds a snapshot and not a live link to m_serverCfg.
        WorkSpace.Server_Settings = ServerCFG;
        // The name joins the site ID and the current local time parts without zero padding. Month
        // 3, minute 5 and second 9 appear as 3, 5 and 9, and the name has one-second resolution.
        WorkSpace.workspace_Name = string.Format("Site_{0}_Backup_{1}_{2}_{3}_{4}_{5}_{6}",
          ServerCFG.SiteID, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

        // and control what gets backed up.
        WorkSpace.backup_location = "C:/RIOS_SITE_BACKUP/";
        // This step resets the backup date and status and turns on every include flag. Each new
        // server config therefore starts with a full backup definition at the fixed location.
        WorkSpace.backup_date=0;
        WorkSpace.backup_status=0;
        WorkSpace.Include_Audio_Files = true;
        WorkSpace.Include_Chat_History = true;
        WorkSpace.Include_Configuration = true;
        WorkSpace.Include_File_Transfers = true;
        WorkSpace.Include_Map_Collab_Data = true;
        WorkSpace.Include_Ports = true;
        WorkSpace.Include_Talkgroups = true;
        WorkSpace.Include_Video_Files = true;
      }
    }

    public RIOSServerConfigValidation ServerValidation {get; set;}

    private RIOSGlobalConfig m_all_config;
    public RIOSGlobalConfig AllConfig
    {
      get { return m_all_config;}
      // The value is stored and then replaced by a protobuf clone. Only the clone is kept, and the
      // logon details are stripped from it.
      set
      {
        m_all_config = value;
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, value);
        ms.Seek(0, System.IO.SeekOrigin.Begin);
        m_all_config = ProtoBuf.Serializer.Deserialize<RIOSGlobalConfig>(ms);

        if (m_all_config.Global_SiteList != null)
        {
          // Each site in the cloned global list has its client name and PIN blanked, so the global
          // config kept here holds no per-site logon details.
          foreach(RIOSLiteSite ls in m_all_config.Global_SiteList.siteList)
          {
            ClearSiteLogonInfo(ls);
          }
        }
        OnPropertyChanged("AllConfig");
      }
    }

    private void ClearSiteLogonInfo(RIOSLiteSite site)
    {
      site.clientName = "";
      site.riosPin = "";
    }

    public RIOSUsersModel RUM { get; private set; }

    /// <summary>
    /// The users model and its own UDB-type site client are built only on the first call, and they
    /// reuse this entry's site, certificate store mode, certificate name and SSL mode. Later calls
    /// only show the admin window and connect again with the new credentials. A missing client
    /// certificate is logged and reported in a message box, while any other exception reaches the
    /// caller.
    /// </summary>
    public void InitUserManagement(Window w, string user, string pwd)
    {
      try
      {
        if (RUM == null)
        {
          RUM = new RIOSUsersModel();
          RIOSSiteClient rios_site_client = new RIOSSiteClient(Site, SiteClient.CertStoreMode, BSCI_Application_Type.UDB);
          rios_site_client.SSLClientCertName = SiteClient.SSLClientCertName;
          rios_site_client.SSLMode = ActiveSSLMode;
          rios_site_client.OnLogonSuccess += RUM_OnLogonSuccess;
          RUM.SetLogonSite(rios_site_client);
          // The directory settings are passed only when a server config exists. They come from the
          // ServerCFG getter, so they reflect the current ADCFG values.
          if (ServerCFG != null)
            RUM.SetADConfig(ServerCFG.LdapConfig);
          RUM.OnCloseSession += RUM_OnCloseSession;
        }
        RUM.ShowUserAdmin();
        RUM.LogonSiteClient.Connect(user, pwd, w);
      }
      catch (BSCIClient.MissingCertException mce)
      {
        Log.WriteException(ls, mce);
        System.Windows.MessageBox.Show("Missing Client Certificate");
      }
    }

    /// <summary>
    /// Runs after the user-admin client logs on. A new session GUID is assigned before the user
    /// database is loaded, so the load runs under that session.
    /// </summary>
    private void RUM_OnLogonSuccess(RIOSSiteClient site, TBSCI_LogonAns ans)
    {
      Console.WriteLine("UserAdmin Logon Success");

      // We need to create a new sessionID for this instance, so it knows its from us
      RUM.CurrentSessionId = System.Guid.NewGuid();
      RUM.LoadUDB(false); // No Deletes allowed
    }

    /// <summary>
    /// Closing the user-admin window disconnects its logon client, but RUM itself is kept. The next
    /// InitUserManagement reuses it and reconnects.
    /// </summary>
    private void RUM_OnCloseSession(RIOSUsersModel rum)
    {
      Console.WriteLine("UserAdmin Window Closed");
      RUM.LogonSiteClient.Disconnect();
    }

    #region Fields for individual config elements
    ObservableCollection<ChatAlias> mSiteAliasList = new ObservableCollection<ChatAlias>();
    ObservableCollection<RIOSUser> mSelectedGroupUsers = new ObservableCollection<RIOSUser>();
    #endregion

    #region Properties for individual Config Elements
    public ObservableCollection<ChatAlias> SiteAliasList
    {
      get { return mSiteAliasList; }
      set { mSiteAliasList = value;  OnPropertyChanged("SiteAliasList");}
    }

    public ObservableCollection<RIOSUser> SelectedGroupUsers
    {
      get { return mSelectedGroupUsers; }
      set { mSelectedGroupUsers = value; OnPropertyChanged("SelectedGroupUsers"); }
    }

    public GUIAction TestVideoDBCommand { get; private set; }

    /// <summary>
    /// The server stores the flag as the strings "1" and "0", and this property maps it to a bool.
    /// The getter returns false when no SQL configuration exists, but the setter expects one to
    /// exist.
    /// </summary>
    public bool SQLDBEnabled
    {
      get
      {
        if (SQLConfig == null)
          return false;
        else
          return (SQLConfig.DBEnabled == "1");
      }
      set
      {
        // This visible property must now match the production DBEnabled
        if (value == true)
          SQLConfig.DBEnabled = "1";
        else
          SQLConfig.DBEnabled = "0";
      }
    }

    public GUIAction GetAllPortsCommand { get; private set; }
    public GUIAction ReloadConnectionListCommand { get; private set; }
    public GUIAction DisconnectStaleCommand { get; private set; }
    public GUIAction DisconnectAllCommand { get; private set; }
    

    public GUIAction ReloadRPIConnectionsCommand { get; private set; }
    public GUIAction DisconnectRPICommand { get; private set; }
    public GUIAction ConnectRPICommand { get; private set; }

    



    #endregion

    #region Connection Management
    /// <summary>
    /// The local list is cleared first and refilled only when OnRPIMessage handles the matching
    /// reply. Until then the view shows an empty list.
    /// </summary>
    internal void ReloadRPIConnectionList()
    {
      RPIConnectionList.Clear();
      bradavan.rios.rpi.RPI_Command cmd = new bradavan.rios.rpi.RPI_Command();
      cmd.Sender_ID = SiteClient.MyAssetID;
      cmd.CmdCode = bradavan.rios.rpi.RPI_CommandCode.RPICMD_GET_CONNECTION_LIST;
      SiteClient.SendRPICommand(cmd);
    }

    /// <summary>
    /// The list is emptied before the request is sent. The reply comes back as CMD_CONNECTION_LIST
    /// and is applied as add, drop and update events by HandleConnectionNotification.
    /// </summary>
    internal void ReloadBSCIConnectionList()
    {
      BSCIClientList.Clear();
      ConfigCommand cc = new ConfigCommand();
      cc.site_id = SiteID;
      cc.CmdCode = ConfigOperation.CMD_CONNECTION_LIST;
      SiteClient.SendConfigCommand(cc);
    }

    /// <summary>
    /// The method acts only when c is null, and then drops the connection at SelectedConnection. A
    /// non-null argument does nothing.
    /// </summary>
    internal void DisconnectSingleClient(BSCIConnection c)
    {
      // ignore parameter and use selected one
      if (c == null)
      {
        // -1 means no selection; CMD_CONNECTION_LIST resets it to -1. An index beyond the list
        // is ignored.
        if (SelectedConnection >= 0 && SelectedConnection < BSCIClientList.Count)
        {
          // GetConnection supplies the connection record that the drop command sends back to the
          // server for that row.
          SiteConfigBSCIConnectionItem citem = BSCIClientList[SelectedConnection];
          ConfigCommand cc = new ConfigCommand();
          cc.ClientConnections.Add(citem.GetConnection());
          cc.site_id = SiteID;
          cc.CmdCode = ConfigOperation.CMD_DROP_CONNECTION;
          SiteClient.SendConfigCommand(cc);

        }
      }
    }

    /// <summary>
    /// One command asks the server to drop every client connection on this site. The local list is
    /// not changed here; it changes only when a later connection-list reply arrives.
    /// </summary>
    internal void DisconnectAllClients()
    {
      ConfigCommand cc = new ConfigCommand();
      cc.site_id = SiteID;
      cc.CmdCode = ConfigOperation.CMD_DROP_ALL_CONNECTIONS;
      SiteClient.SendConfigCommand(cc);
    }

    public ObservableCollection<SiteConfigBSCIConnectionItem> BSCIClientList { get; set;} = new ObservableCollection<SiteConfigBSCIConnectionItem>();
    public ObservableCollection<SiteConfigRPIConnectionItem> RPIConnectionList { get; set;} = new ObservableCollection<SiteConfigRPIConnectionItem>();

    public bool GlobalMode { get; set; }
    /// <summary>
    /// Index into BSCIClientList for the selected row, with -1 meaning no selection. The
    /// CMD_CONNECTION_LIST handler resets it to -1.
    /// </summary>
    public int SelectedConnection { get; set; }
    #endregion

    #region Status Screen
    int mSelectedStatusPort;

    public ObservableCollection<RIOSPortStatusItem> SitePortsStatus {get; set;} = new ObservableCollection<RIOSPortStatusItem>();

    public ObservableCollection<RIOSPortDestItem> DestPortDetail { get; set; } = new ObservableCollection<RIOSPortDestItem>();

    /// <summary>
    /// Setting a non-negative index loads that port's destination list into DestPortDetail, and -1
    /// clears it. Any other value must be a valid index into SitePortsStatus.
    /// </summary>
    public int SelectedStatusPortIndex
    {
      get { return mSelectedStatusPort; }
      set
      {
        mSelectedStatusPort = value;
        if (value != -1)
        {
          RIOSPortStatusItem item = SitePortsStatus[value];
          DestPortDetail.Clear();
          foreach (RIOSPortDest p in item.PortObject.DestPorts)
          {
            DestPortDetail.Add(new RIOSPortDestItem(p));
          }
          OnPropertyChanged("DestPortDetail");
        }
        else
        {
          DestPortDetail.Clear();
          OnPropertyChanged("DestPortDetail");
        }
      }
    }
    #endregion

    /// <summary>
    /// Management is allowed whenever the site reports no licence. Otherwise it needs a live
    /// connection and a server version of 44 or higher, and 44 is the same version at which the
    /// logon answer switches from the legacy config messages.
    /// </summary>
    public bool CanManage
    { 
      get
      {
        if (NotLicensed)
          return true;
        return (IsConnected && (VersionNumber>=44));
      }
    }

    public SolidColorBrush CanManageBrush
    {
      get
      {
        if (CanManage)
          return Brushes.Black;
        return Brushes.Gray;
      }
    }
    #endregion

    private void ChkFailoverChanged(object sender, RoutedEventArgs e)
    {
      Console.WriteLine("Failover Changed");
    }

    private void ChkRadioCtrlChanged(object sender, RoutedEventArgs e)
    {
      Console.WriteLine("Radio Control Changed");
    }

    /// <summary>
    /// Editor model for the client configuration kept inside ServerCFG. ShowServerCFGProfile
    /// replaces it with a new model on each call.
    /// </summary>
    ClientConfigModel ServerCCM = new ClientConfigModel(null);

    #region Constructors/Initialization
    /// <summary>
    /// This is going to be a client side config environment
    /// </summary>
    /// <param name="rs"></param>
    public SiteConfigEntry(RIOSLiteSite rs) : base(rs, BSCI_Application_Type.CAPTAIN)
    {
      // SSL is chosen only when the site's VPN type is exactly "SSL". The licence fields start
      // empty, GPS and multi-site features are enabled, and the commands are built last, once the
      // state they use exists.
      Site = rs;
      SiteNameReadOnly = false;
      ActiveSSLMode = (rs.VPNType == "SSL");
      ColorScheme = ColorSchemeMode.GLOBAL_MODE;

      ls = ("SiteConfigEntry");
      NotLicensed = false;
      EditableLic = false;
      SystemID = "";
      LicenseKey = "";

      // the site we are connecting to might be licensed for global
      LicensedFeatures = new FeatureSet();
      LicensedFeatures.LicGPS = true;
      LicensedFeatures.LicMultiSite = true;
      ADCFG = new ADServiceConfig();

      InitCommands();
    }

    
    /// <summary>
    /// The base commands are created first, and then the ones for this view. Each lambda ignores
    /// its parameter. The two RPI connect and disconnect commands always report that they cannot
    /// run, so bound controls stay disabled.
    /// </summary>
    protected override void InitCommands()
    {
      base.InitCommands();

      ReloadConnectionListCommand = new GUIAction((param) => { ReloadBSCIConnectionList(); }, (param) => { return true; }, " Refresh List ");
      DisconnectStaleCommand = new GUIAction((param) => { DisconnectSingleClient(null); }, (param) => { return true; }, " Drop Selected ");
      DisconnectAllCommand = new GUIAction((param) => { DisconnectAllClients(); }, (param) => { return true; }, " Disconnect All ");
      
      ReloadRPIConnectionsCommand = new GUIAction((param) => { ReloadRPIConnectionList(); }, (param) => { return true; }, " Refresh List ");
      DisconnectRPICommand = new GUIAction((param) => { DisconnectSingleClient(null); }, (param) => { return false; }, " Disconnect RPI ");
      ConnectRPICommand = new GUIAction((param) => { DisconnectAllClients(); }, (param) => { return false; }, " Connect RPI");

      
      // The Get All Port command uses the PCTRL request, not the config-module request in
      // RequestAllPortStatus. Both replies refill SitePortsStatus the same way.
      GetAllPortsCommand = new GUIAction((param) => { RequestAllPortStatus2(); }, (param) => { return true; }, "Get All Port");
      LoadADUsersCommand = new GUIAction((param) => { TestLdapConnection(); }, (param) => { return true; }, "Load AD Users.");
    }

    /// <summary>
    /// The config-module path for port status: the reply is handled under CMD_GET_SITE_STATUS in
    /// OnCONFIGMessage.
    /// </summary>
    internal void RequestAllPortStatus()
    {
      // CMD_GET_SITE_STATUS
      ConfigCommand cc = new ConfigCommand();
      cc.CmdCode = ConfigOperation.CMD_GET_SITE_STATUS;
      cc.site_id = SiteID;
      SiteClient.SendConfigCommand(cc);
    }

    /// <summary>
    /// The PCTRL path for port status: the reply is handled in OnPCTRLMessage under GET_ALL_PORTS.
    /// </summary>
    internal void RequestAllPortStatus2()
    {
      bradavan.rios.pctrl.PCTRLMessage pc = new bradavan.rios.pctrl.PCTRLMessage();
      pc.CommandCode = bradavan.rios.pctrl.PCtrlCommandCode.GET_ALL_PORTS;
      pc.port_masks = 0x0003;
      pc.status_code = 0;
      SiteClient.SendPCTRLCommand(pc);
    }

    /// <summary>
    /// A new site client is created for this entry as a CAPTAIN application, and its four events
    /// are routed to this class's handlers. DeInitSiteClient detaches the same four handlers, so
    /// each call here must be paired with one call there on the same SiteClient.
    /// </summary>
    public override void InitSiteClient(SiteCertProvider.CertStorageMode CSMode)
    {
      Console.WriteLine(string.Format("InitBSCIClient() site={0} {1}", Site.siteID, SSLMode ? "SSL" : "Plain"));

      SiteClient = new RIOSSiteClient(Site, CSMode, BSCI_Application_Type.CAPTAIN);
      SiteClient.SSLMode = ActiveSSLMode;

      SiteClient.BSCIC.SiteConnectedEvent += SiteClient_SiteConnectedEvent;
      SiteClient.BSCIC.OnLogonAnswer += BSCIC_OnLogonAnswer;
      SiteClient.BSCIC.OnModuleMessageReceived += BSCIC_OnModuleMessageReceived;
      SiteClient.BSCIC.OnBSCIMessageReceived += BSCIC_OnBSCIMessageReceived;
    }

    /// <summary>
    /// Detaches exactly the handlers that InitSiteClient attached. It must run before SiteClient is
    /// replaced, or the old client keeps calling into this entry.
    /// </summary>
    internal void DeInitSiteClient()
    {
      SiteClient.BSCIC.SiteConnectedEvent -= SiteClient_SiteConnectedEvent;
      SiteClient.BSCIC.OnLogonAnswer -= BSCIC_OnLogonAnswer;
      SiteClient.BSCIC.OnModuleMessageReceived -= BSCIC_OnModuleMessageReceived;
      SiteClient.BSCIC.OnBSCIMessageReceived -= BSCIC_OnBSCIMessageReceived;
    }

    #endregion

    #region BSCI Config Messages
    /// <summary>
    /// The raw buffer is marshalled into the fixed CFG0 structure. The config GUID is taken from
    /// it, and OnReceiveGuid is raised last, after the primary flag has been updated.
    /// </summary>
    public void BSCI_Config0(byte[] buffer)
    {
      TBSCI_Config0 cfg0 = new TBSCI_Config0();
      object o = cfg0;
      MarshalUtils.ByteArrayToStructure(buffer, ref o);
      cfg0 = (TBSCI_Config0)o;
      ConfigGUID = new Guid(cfg0.ConfigGuid);// We might get this from component

      // An entry marked primary is downgraded on a CFG0 reply and shows "Not Primary Capable" as a
      // not-in-sync status.
      if( IsPrimary)
      {
        // BSCI CFG0 message doesn' work with V5.x or greater
        SetStatus(SCE_STATUS.GCST_NOT_IN_SYNC, "Not Primary Capable");
        IsPrimary = false;
      }

      if( OnReceiveGuid != null)
        OnReceiveGuid(this);
    }

    public void BSCI_Config1(byte[] data) // re-synch
    {
      TBSCI_Config1 cfg1 = new TBSCI_Config1();
      object o = cfg1;
      MarshalUtils.ByteArrayToStructure(data, ref o);
      cfg1 = (TBSCI_Config1)o;

      // Assigning a new object goes through the AllConfig setter, which stores a clone. The fields
      // set below therefore modify that stored clone.
      AllConfig = new RIOSGlobalConfig();
      // Encoding.ASCII keeps the trailing NUL padding of the fixed-size fields, so these strings
      // can end with '\0' characters.
      AllConfig.System_Name = Encoding.ASCII.GetString(cfg1.SystemName);
      AllConfig.Superuser_Id = Encoding.ASCII.GetString(cfg1.SuperUserID);
      AllConfig.site_id = cfg1.SiteID;
      AllConfig.ForceSiteAttributes = false;
      for (int i = 0; i < (int)cfg1.NumSites; i++)
      {
        // Each site entry is read at a 56-byte stride from SiteListOffset. The loop stops at the
        // first entry that would run past the buffer, so a truncated message yields only the whole
        // entries present.
        int offset = cfg1.SiteListOffset + i * 56;
        object obj = new TRIOSSiteIP4();
        if (offset < 0 || data == null ||
            (long)offset + System.Runtime.InteropServices.Marshal.SizeOf(obj) > data.Length)
          break;
        MarshalUtils.ByteArrayToStructureExt(data, offset, ref obj);
        TRIOSSiteIP4 ts4 = (TRIOSSiteIP4)obj;

        // Each site from the legacy message gets the fixed port 5915 and colour 3. A site counts
        // as active when its Selected byte is non-zero.
        RIOSLiteSite ls = new RIOSLiteSite();
        ls.siteName = Encoding.ASCII.GetString(ts4.Name);
        ls.siteID = (uint)ts4.ID;   // NOTE: this has become shortuint for 5.25
        ls.siteIP = Encoding.ASCII.GetString(ts4.IP);
        ls.sitePort = 5915;
        ls.isActive = (ts4.Selected != 0);
         ls.Color = 3;
        AllConfig.Global_SiteList.siteList.Add(ls);
      }
    }

    /// <summary>
    /// A reply whose error text starts with a zero byte means the legacy write was accepted. Any
    /// other text becomes the not-in-sync status message.
    /// </summary>
    public void BSCI_Config1Conf(byte[] buffer)
    {
      TBSCI_Config1Conf conf = new TBSCI_Config1Conf();
      object o = conf;
      MarshalUtils.ByteArrayToStructure(buffer, ref o);
      conf = (TBSCI_Config1Conf)o;
      if (conf.ErrorString[0] == 0)
        SetStatus(SCE_STATUS.GCST_IN_SYNC, "");
      else
      {
        string r = Encoding.ASCII.GetString(conf.ErrorString);
        SetStatus(SCE_STATUS.GCST_NOT_IN_SYNC, r);
      }
    }

    #endregion

    /// <summary>
    /// Replaces the client's GUID, site and certificate store mode on the existing SiteClient. It
    /// does not reconnect.
    /// </summary>
    public void SetSiteConfiguration(RIOSLiteSite rs, SiteCertProvider.CertStorageMode csm, Guid g)
    {
      SiteClient.ClientGuid = g;
      SiteClient.Site = rs;
      SiteClient.CertStoreMode = csm;
    }

    /// <summary>
    /// A new server-mode editor is opened on the ClientCFG held in ServerCFG, so ServerCFG must be
    /// set first. Applied changes come back through CCM_OnCCMApplyChange.
    /// </summary>
    public void ShowServerCFGProfile()
    {
      ServerCCM = new ClientConfigModel(null);
      ServerCCM.ServerMode = true;
      ServerCCM.OnCCMApplyChange += CCM_OnCCMApplyChange;
      ServerCCM.CFGFile = ServerCFG.ClientCFG;
      ServerCCM.ShowConfig(0);
    }

    /// <summary>
    /// The applied client config is cloned before it is stored. Later edits in the editor do not
    /// change the stored copy until they are applied again.
    /// </summary>
    void CCM_OnCCMApplyChange(RIOSClientCFG cc)
    {
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      ProtoBuf.Serializer.Serialize(ms, cc);
      ms.Seek(0, System.IO.SeekOrigin.Begin);
      ServerCFG.ClientCFG = ProtoBuf.Serializer.Deserialize<RIOSClientCFG>(ms);
    }

    #region State Change
    /// <summary>
    /// Starts as GCST_NEW, the enum's zero value, until SetStatus is called.
    /// </summary>
    private SCE_STATUS m_status;

    /// <summary>
    /// Errors show red, connecting shows blue, in-sync shows green and no licence shows violet.
    /// GCST_NEW falls to the default black.
    /// </summary>
    public override SolidColorBrush StatusColor
    {
      get
      {
        switch (m_status)
        {
          case SCE_STATUS.GCST_ACCESS_DENIED: return Brushes.Red;
          case SCE_STATUS.GCST_NOT_IN_SYNC: return Brushes.Red;
          case SCE_STATUS.GCST_CONNECTING_FOR_READ: return Brushes.Blue;
          case SCE_STATUS.GCST_CONNECTING_FOR_WRITE: return Brushes.Blue;
          case SCE_STATUS.GCST_IN_SYNC: return Brushes.Green;
          case SCE_STATUS.NO_LICENSE: return Brushes.MediumVioletRed;
          default: return Brushes.Black;
        } 
      }
    }

    #endregion

    /// <summary>
    /// Does nothing without a server config or its global user list. Otherwise the list is rebuilt,
    /// and each user gets its own new "Global" group with ID 0 and the site client's port count.
    /// </summary>
    public void SelectGlobalUsers()
    {
      if (ServerCFG != null && ServerCFG.Global_Users != null)
      {
        SelectedGroupUsers.Clear();
        foreach (RIOSUserRecord ur in ServerCFG.Global_Users)
        {
          RIOSUserGroup g = new RIOSUserGroup(0, "Global", (uint)SiteClient.NumPorts);
          RIOSUser u = new RIOSUser(ur, g);
          SelectedGroupUsers.Add(u);
        }
        OnPropertyChanged("SelectedGroupUsers");
      }
    }

    /// <summary>
    /// The status must be set before connecting, because the logon answer reads it to decide
    /// between reading the config (CheckConfig) and writing it (WriteConfig).
    /// </summary>
    public void Connect(bool isWriting, string LogonUser, string LogonPassword, Window authOwner)
    {
      if (isWriting)
        SetStatus(SCE_STATUS.GCST_CONNECTING_FOR_WRITE, "");
      else
        SetStatus(SCE_STATUS.GCST_CONNECTING_FOR_READ, "");
      Connect(LogonUser, LogonPassword, authOwner);
    }

    /// <summary>
    /// After the base disconnect, the status returns to GCST_NEW. A logon answer in that state only
    /// logs a message.
    /// </summary>
    public override void Disconnect()
    {
      base.Disconnect();
      SetStatus(SCE_STATUS.GCST_NEW, "");
    }

    public void ConnectCFG(bool isWriting)
    {
    }

    public void DisconnectCFG()
    {
    }

    // Classes for inner Lists
    public class ChatAlias
    {
      public ChatAlias() { }
      public string AliasID { get; set; }
      public string AliasName { get; set; }

    }

    public class RIOSPortDestItem : System.ComponentModel.INotifyPropertyChanged
    {
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      protected virtual void OnPropertyChanged(string propertyName)
      {
        if (this.PropertyChanged != null)
          this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }

      public RIOSPortDest PortDest { get; set; }

      /// <summary>
      /// The 32-bit member ID is shown as its high and low 16-bit halves. For example, 0x00030005
      /// gives "3.5".
      /// </summary>
      public string DestPortStr { get { return string.Format("{0}.{1}", PortDest.MemberID >> 16, PortDest.MemberID & 0xffff); } }
      public string NetName { get { return string.Format("{0}.{1}", PortDest.NetID >> 16, PortDest.NetID & 0xffff); } }
      /// <summary>
      /// Only the low 8 bits of the type select the name, and any value outside the listed cases
      /// shows "&lt;UNKNOWN&gt;".
      /// </summary>
      public string NetType { get { return string.Format("{0}", GetNetName(PortDest.NetType)); } }

      private string GetNetName(uint type)
      {
        switch ((NET_TYPE)(type & 255))
        {
          case NET_TYPE.NT_TALKGROUP: return "TALKGROUP";
          case NET_TYPE.NT_DISPATCHGROUP: return "DISPATCHGROUP";
          case NET_TYPE.NT_RXGROUP: return "RXGROUP";
          case NET_TYPE.NT_VRXGROUP: return "VRXGROUP";
          case NET_TYPE.NT_GRXGROUP: return "GRXGROUP";
          case NET_TYPE.NT_DCONNECT: return "DCONNECT";
          case NET_TYPE.NT_PRIVATE: return "PRIVATE";
          case NET_TYPE.NT_FULL_DUPLEX: return "FULL_DUPLEX";
          case NET_TYPE.NT_LFD: return "LFD";
          case NET_TYPE.NT_ALL: return "ALL";
          case NET_TYPE.NT_STRAN: return "STRAN";
          case NET_TYPE.NT_CHAT: return "CHAT";
          case NET_TYPE.NT_MAP: return "MAP";
          case NET_TYPE.NT_CHANNEL: return "CHANNEL";
          default: return "<UNKNOWN>";
        }

      }
      public RIOSPortDestItem(RIOSPortDest pd)
      {
        this.PortDest = pd;
      }
    }
    
    public class RIOSPortStatusItem : System.ComponentModel.INotifyPropertyChanged
    {
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      protected virtual void OnPropertyChanged(string propertyName)
      {
        if (this.PropertyChanged != null)
          this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }

      public RIOSLitePort PortObject { get; set; }

      public RIOSPortStatusItem(RIOSLitePort port) { PortObject = port; }

      public uint PortID { get { return PortObject.AssetID; } }
      /// <summary>
      /// Uses the same high.low 16-bit split as the destination items, so asset 0x00020001 shows as
      /// "2.1".
      /// </summary>
      public string PortIDStr { get { return string.Format("{0}.{1}", PortObject.AssetID >> 16, PortObject.AssetID & 0xffff); } }
      public string PortName { get { return PortObject.CI_SCREEN_PORT_NAME; } }
      public string ProfileName { get { return PortObject.CI_SCREEN_PROFILE_NAME; } }
      /// <summary>
      /// A port shows "Active" only when its in-use value is exactly 1.
      /// </summary>
      public string IsActive { get { return (PortObject.CI_ASSET_IN_USE == 1) ? "Active" : "InActive"; } }
    }

    #region BSCI Messages
    /// <summary>
    /// Only the three legacy config codes and the no-licence code are handled, and all other codes
    /// are ignored here.
    /// </summary>
    private void BSCIC_OnBSCIMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer)
    {
      switch(mcode)
      {
        case BSCI_MESSAGE_CODES.CFG0:
          BSCI_Config0(buffer);
          break;
        case BSCI_MESSAGE_CODES.CFG1:
          BSCI_Config1(buffer);
          break;
        case BSCI_MESSAGE_CODES.CFG1CONF:
          BSCI_Config1Conf(buffer);
          break;
        case BSCI_MESSAGE_CODES.NO_LICENSE:
          BSCI_NotLicensed(buffer);
          break;
      }
    }

    /// <summary>
    /// The base class processes the message first, and this override then refreshes the licence
    /// fields. When unlicensed it sets error 555, raises OnErrorStateChanged and sets the
    /// NO_LICENSE status. OnServerLicEvent is raised in both cases.
    /// </summary>
    protected override void BSCI_NotLicensed(byte[] buffer)
    {
      base.BSCI_NotLicensed(buffer);

      OnPropertyChanged("LicenseKey");
      OnPropertyChanged("SystemID");
      if (NotLicensed)
      {
        // Event Via the interface if we are not licensed
        ErrorCode = 555;
        ErrorMessage = "NOT Licensed";
        OnPropertyChanged("ErrorCode");
        OnPropertyChanged("ErrorMessage");
        if (OnErrorStateChanged != null)
          OnErrorStateChanged(this);
        SetStatus(SCE_STATUS.NO_LICENSE, "NOT Licensed");
      }
      else
      {
        Console.WriteLine("Valid License ");
      }
      if( OnServerLicEvent != null)
        OnServerLicEvent(SSP);
    }

    /// <summary>
    /// Each module payload is protobuf-decoded by destination module. Decoding failures for PCTRL
    /// and RPI are swallowed, while failures for UDB and CONFIG propagate to the caller of this
    /// handler. Messages for other modules are ignored.
    /// </summary>
    private void BSCIC_OnModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] messageData)
    {
      // Depricated BSCI messages will not get here. convert messages via the cone to send commands
      Console.WriteLine(string.Format("Received {0} Module Message from Site-BSCIC", mm.DestinationModule));

      switch (mm.DestinationModule)
      {
        case RIOSConst.MODULE_UDB: // UDB module
          UDBOperation uCmd = ProtoBuf.Serializer.Deserialize<UDBOperation>(new System.IO.MemoryStream(messageData));
          OnUDBMessage(uCmd);
          break;
        case RIOSConst.MODULE_CONFIG: // Global Configs configuration manager
          ConfigCommand cCmd = ProtoBuf.Serializer.Deserialize<ConfigCommand>(new System.IO.MemoryStream(messageData));
          OnCONFIGMessage(cCmd);
          break;
        case RIOSConst.MODULE_PCTRL: // PCTRL module
          try
          {
            bradavan.rios.pctrl.PCTRLMessage pCmd = ProtoBuf.Serializer.Deserialize<bradavan.rios.pctrl.PCTRLMessage>(new System.IO.MemoryStream(messageData));
            OnPCTRLMessage(pCmd);
          }
          catch (Exception)
          {
            // We should just ignore unknown messages, but having the framework throw the exception
            // is not desireable so we will eat it here, rather then in the lower level framework
          }
          break;

        case RIOSConst.MODULE_RPI: // RPI module
          try
          {
            bradavan.rios.rpi.RPI_Command rpiCmd = ProtoBuf.Serializer.Deserialize<bradavan.rios.rpi.RPI_Command>(new System.IO.MemoryStream(messageData));
            OnRPIMessage(rpiCmd);
          }
          catch (Exception)
          {
            // We should just ignore unknown messages, but having the framework throw the exception
            // is not desireable so we will eat it here, rather then in the lower level framework
          }
          break;
      }
    }
    #endregion

    #region BSCI Message Handling after Deprecation
    /// <summary>
    /// Only the connection-list reply is handled. The list is rebuilt from the reply, and
    /// OnServerStateUpdate is raised afterwards.
    /// </summary>
    private void OnRPIMessage(bradavan.rios.rpi.RPI_Command rpiCmd)
    {
      if (rpiCmd.CmdCode == bradavan.rios.rpi.RPI_CommandCode.RPICMD_GET_CONNECTION_LIST)
      {
        // We will Update RPIConnectionList for seleced RPI Gateway
        RPIConnectionList.Clear();
        foreach (bradavan.rios.rpi.RPI_Connection rpiconn in rpiCmd.Connections)
        {
          RPIConnectionList.Add(new SiteConfigRPIConnectionItem(rpiconn));
        }
        OnPropertyChanged("RPIConnectionList");
        if (OnServerStateUpdate != null)
          OnServerStateUpdate(this);
      }
    }

    /// <summary>
    /// Only GET_ALL_PORTS is handled. The status list is always cleared, so a reply without ports
    /// leaves it empty.
    /// </summary>
    private void OnPCTRLMessage(bradavan.rios.pctrl.PCTRLMessage uCmd)
    {
      if( uCmd.CommandCode ==  bradavan.rios.pctrl.PCtrlCommandCode.GET_ALL_PORTS)
      {
        RIOSSitePorts sp = uCmd.SitePorts;
        SitePortsStatus.Clear();
        if (sp != null)
        {
          foreach (RIOSLitePort port in sp.ports)
          {
            SitePortsStatus.Add(new RIOSPortStatusItem(port));
          }
        }
        OnPropertyChanged("SitePortsStatus");
      }
    }

    // Move to UDB Model
    private void OnUDBMessage(UDBOperation uCmd)
    {
      // Only a successful logon for a GLOBAL_CONFIG session raises OnShowGlobalConfig. Logons for
      // other session types are just logged. RequestGlobalConfigSession sends the matching
      // request.
      if (uCmd.UDBCommand == UDBCommandCode.UDB_LOGON)
      {
        string appnm = GlobalUtils.GetApplicationTypeName((BSCIAT)uCmd.ApplicationType);
        System.Console.WriteLine(string.Format("UDB: Logon Message Received from Site: {0} For Session Type: {1}",
                                                uCmd.SiteID, appnm));
        if( (uCmd.status_code == 0) && (uCmd.ApplicationType == (uint)BSCIAT.GLOBAL_CONFIG)) // Global config session
        {
          if (OnShowGlobalConfig != null)
            OnShowGlobalConfig(this);
        }

      }
    }
    

    private void OnCONFIGMessage(ConfigCommand uCmd)
    {
      switch (uCmd.CmdCode)
      {
        // CMD_CONFIG_REQ is the reply to CheckConfig for a non-primary entry: it carries only the
        // server settings and the GUID.
        case ConfigOperation.CMD_CONFIG_REQ:
          ConfigGUID = new Guid(uCmd.Guid);
          ServerCFG = uCmd.ServerSettings;
          if (OnReceiveGuid != null)
          {
            OnReceiveGuid(this);
          }
          break;

        // For a primary entry the global config is stored before the server settings, and both are
        // in place before OnReceiveGuid is raised.
        case ConfigOperation.CMD_GET_ALL_CONFIG:
          ConfigGUID = new Guid(uCmd.Config.Guid);
          AllConfig = uCmd.Config;
          ServerCFG = uCmd.ServerSettings;
          if (OnReceiveGuid != null)
          {
            OnReceiveGuid(this);
          }
          break;

        // OnErrorStateChanged is raised for every error reply. OnServerConfigStatus is raised only
        // for a non-zero error code, and it receives the validation results.
        case ConfigOperation.CMD_CONFIG_ERROR:
          System.Console.WriteLine(uCmd.error_message);
          ErrorCode = uCmd.error_code;
          ErrorMessage = uCmd.error_message;
          ServerValidation = uCmd.ServerValidation; // This holds the errors with the CCM Validation
          OnPropertyChanged("ErrorCode");
          OnPropertyChanged("ErrorMessage");

          if (OnErrorStateChanged != null)
            OnErrorStateChanged(this);

          if (uCmd.error_code != 0)
          {
            if (OnServerConfigStatus != null)
            {
              OnServerConfigStatus(this, uCmd.ServerValidation);
            }
          }
          break;

        case ConfigOperation.CMD_GET_SITE_STATUS:
          RIOSSitePorts sp = uCmd.site_ports;
          SitePortsStatus.Clear();
          if (sp != null)
          {
            foreach (RIOSLitePort port in sp.ports)
            {
              SitePortsStatus.Add(new RIOSPortStatusItem(port));
            }
          }
          OnPropertyChanged("SitePortsStatus");
          break;

        case ConfigOperation.CMD_CONNECTION_LIST:
          SelectedConnection = -1; // if global it will be set again
          HandleConnectionNotification(uCmd.ClientConnections);
          break;
      }
    }

    /// <summary>
    /// Applies incremental events in order. ADD appends without checking for an existing CID, so a
    /// repeated ADD yields two rows. DROP removes the first row with that CID, and ready or
    /// not-ready events update that row in place. An unknown CID is ignored.
    /// </summary>
    private void HandleConnectionNotification(List<BSCIConnection> ClientConnections)
    {

      foreach (BSCIConnection con in ClientConnections)
      {
        switch (con.EventCode)
        {
          case ConnectionEventCode.CONNECTION_EVENT_ADD:
            BSCIClientList.Add(new SiteConfigBSCIConnectionItem(con));
            break;

          case ConnectionEventCode.CONNECTION_EVENT_DROP:
            // Find the entry and delete it
            SiteConfigBSCIConnectionItem delItem = null;
            foreach (SiteConfigBSCIConnectionItem item in BSCIClientList)
            {
              if (item.CID == con.CID)
              {
                delItem = item;
                break;
              }
            }
            if (delItem != null)
            {
              BSCIClientList.Remove(delItem);
            }
            break;

          case ConnectionEventCode.CONNECTION_EVENT_CLIENTID_READY:
          case ConnectionEventCode.CONNECTION_EVENT_CLIENTID_NOTREADY:
            foreach (SiteConfigBSCIConnectionItem item in BSCIClientList)
            {
              if (item.CID == con.CID)
              {
                item.update(con);
                break;
              }
            }
            break;
        }
      }
      OnPropertyChanged("BSCIClientList");
      if (OnServerStateUpdate != null)
        OnServerStateUpdate(this);
    }
    #endregion

    #region Start CONFIG Actions
    /// <summary>
    /// Uses the logon credentials stored on SiteClient. The server's reply is handled by
    /// OnUDBMessage, which opens the global config view.
    /// </summary>
    internal void RequestGlobalConfigSession()
    {
      bradavan.rios.udb.UDBOperation uCmd = new bradavan.rios.udb.UDBOperation();
      uCmd.UDBCommand = bradavan.rios.udb.UDBCommandCode.UDB_LOGON;
      uCmd.LogonName = SiteClient.UserName;
      uCmd.LogonPassword = SiteClient.Password;
      uCmd.SessionId = (new Guid()).ToByteArray();
      uCmd.ApplicationType = (uint)BSCIAT.GLOBAL_CONFIG; // Global config session
      SiteClient.SendToUDB(uCmd);
    }
    #endregion

    #region Site Client Messages
    /// <summary>
    /// Runs when the site answers a logon. Result 0 means success; any other result stores a
    /// readable error message and sets the access-denied status.
    /// </summary>
    private void BSCIC_OnLogonAnswer(RIOSSiteClient site, TBSCI_LogonAns ans)
    {
      Log.WriteDebug(ls,
        string.Format("Logon Answer: SiteID={0} Result-Code:{1}", ans.SiteID, ans.Result));
      if (ans.Result == 0)
      {
        SiteClient.LoggedIn = true;
        // pull the site id from the TBSCI_LogonAns and set our Site configuration so
        // the caller can update their windows
        VersionNumber = (int)(ans.ServerVersion >> 24) & 255;
        OnPropertyChanged("Version");
        // A non-zero site ID that differs from the local one replaces it in both the client's site
        // and this entry's site. Only the low 16 bits are kept, so 0x10005 becomes 5.
        if (ans.SiteID != 0)
        {
          if (ans.SiteID != Site.siteID)
          {
            SiteClient.Site.siteID = (uint)(ushort)ans.SiteID;
            Site.siteID = (uint)(ushort)ans.SiteID;
            OnPropertyChanged("Site");
          }
        }

        // The status set by Connect selects the follow-up: a read sets not-in-sync and then
        // requests the config, and a write sends it. Below version 44 the legacy BSCI messages are
        // used instead of config commands.
        switch (m_status)
        {
          case SCE_STATUS.GCST_CONNECTING_FOR_READ:
            SetStatus(SCE_STATUS.GCST_NOT_IN_SYNC, "");
            if (m_version < 44)
              LegacyCheckConfig();
            else
              CheckConfig();
            break;
          case SCE_STATUS.GCST_CONNECTING_FOR_WRITE:
            if (m_version < 44)
              WriteLegacyConfig();
            else
              WriteConfig();
            break;
          case SCE_STATUS.GCST_NEW:  // this is passive monitor mode
            Console.WriteLine("Received Message to site in NEW state");
            break;
        }
      }
      // ERROR logging on to Site for Management
      else
      {
        ErrorMessage = String.Format("{0}: {1}", ans.Code, 
                                    SiteClient.GetLogonErrorMessage(ans.Result));
        SetStatus(SCE_STATUS.GCST_ACCESS_DENIED, "");
      }
    }

    public enum SCE_STATUS {
      GCST_NEW,
      GCST_CONNECTING_FOR_READ,
      GCST_CONNECTING_FOR_WRITE,
      GCST_ACCESS_DENIED,
      GCST_IN_SYNC,
      GCST_NOT_IN_SYNC,
      NO_LICENSE
    }

    /// <summary>
    /// Each status has default text, which a non-empty text argument overrides. For example,
    /// BSCI_Config1Conf passes the server's error string. The status image starts at -1, so any
    /// status not listed keeps -1.
    /// </summary>
    public void SetStatus(SCE_STATUS newStatus, string text)
    {
      m_statusImage = -1;
      m_status = newStatus;

      switch (newStatus)
      {
        case SCE_STATUS.GCST_NEW:
          m_statusText = "New";
          m_statusImage = 1;
          break;
        case SCE_STATUS.GCST_CONNECTING_FOR_READ:
          m_statusText = "Connecting...";
          m_statusImage = 1;
          // While connecting for a read, an IP override is shown through ErrorMessage. In this
          // case the message is informational.
          if (IPOverride != "")
            ErrorMessage = string.Format("OverrideIP: {0}", IPOverride);
          break;
        case SCE_STATUS.GCST_CONNECTING_FOR_WRITE:
          m_statusText = "Updating...";
          m_statusImage = 1;
          break;
        case SCE_STATUS.GCST_ACCESS_DENIED:
          m_statusText = "Access denied.";
          m_statusImage = 2;
          break;
        case SCE_STATUS.GCST_IN_SYNC:
          m_statusText = "OK";
          m_statusImage = 0;
          break;
        case SCE_STATUS.GCST_NOT_IN_SYNC:
          m_statusText = "Different configuration";
          m_statusImage = 2;
          break;
        case SCE_STATUS.NO_LICENSE:
          m_statusText = "Not Licenced";
          m_statusImage = 2;
          break;
      }
      if (text != "")
        m_statusText = text;
      OnPropertyChanged("StatusText");
      OnPropertyChanged("StatusColor");
      OnPropertyChanged("Status");
    }

    public SCE_STATUS Status
    {
      get { return m_status; }
    }


    /// <summary>
    /// The connection state is stored first, and the error message is cleared when connected.
    /// Otherwise it shows the state's name.
    /// </summary>
    private void SiteClient_SiteConnectedEvent
      (RIOSSiteClient site, ClientConnectionState cstate)
    {
      Console.WriteLine(string.Format("Site[{0}] - {1} ", site.SiteID.ToString(), cstate.ToString()));
      ConnectionStatus = cstate;
      if (IsConnected)
        ErrorMessage = "";
      else
        ErrorMessage = cstate.ToString();
    }
    #endregion

    #region Config Actions
    private void CheckConfig()
    {
      Console.WriteLine(string.Format("!--! Site Hash : {0} in CheckConfig", Site.GetHashCode()));
      ConfigCommand cc = new ConfigCommand();
      // A primary entry asks for the whole global config; any other entry asks only for its server
      // settings. Both replies are handled in OnCONFIGMessage.
      cc.CmdCode = IsPrimary ? ConfigOperation.CMD_GET_ALL_CONFIG : ConfigOperation.CMD_CONFIG_REQ;
      cc.site_id = Site.siteID;
      SiteClient.SendConfigCommand(cc);
    }

    /// <summary>
    /// The legacy request for sites older than version 44. Its reply arrives as a CFG0 message and
    /// is handled by BSCI_Config0.
    /// </summary>
    private void LegacyCheckConfig()
    {
      TBSCI_ConfigReq req = new TBSCI_ConfigReq();
      req.MsgSize = 9;
      req.Code = 41;
      req.Type = 0;  // offsets into the structure
      SendBSCIMessage(req, BSCI_MESSAGE_CODES.CFG0REQ);
    }

    /// <summary>
    /// Returns exactly fixedLen characters, truncating longer input and padding shorter input with
    /// NUL. For example, "Main" with length 8 becomes "Main" followed by four NULs. ASCII encoding
    /// then yields a byte array of that same length.
    /// </summary>
    private string PaddedString(string s, int fixedLen)
    {
      string r = "";
      if (s.Length > fixedLen)
      {
        r = s.Substring(0, fixedLen);
      }
      else
      {
        r = s.PadRight(fixedLen, '\0');
      }
      return r;
    }
    #endregion

    /// <summary>
    /// Writes the global configuration to a site server older than version 44
    /// using the legacy CFG1 message
    /// </summary>
    private void WriteLegacyConfig()
    {
      int hs = 83; // CFG1 header size
      int ss = 56; // site entry size
      // Header plus one 56-byte entry per site, e.g. 3 sites give 83 + 168 = 251 bytes. The reader
      // in BSCI_Config1 steps at the same 56 bytes.
      uint totSize = (uint)hs + (uint)ss * AllConfig.Global_SiteList.NumSites;
      byte[] buffer = new byte[totSize];

      TBSCI_Config1 cfg1 = new TBSCI_Config1();
      cfg1.MsgSize = totSize;
      cfg1.Code = 43;
      cfg1.ConfigGuid = new byte[16];
      // AllConfig.Guid must hold at least 16 bytes, because exactly 16 are copied into the header.
      Array.Copy(AllConfig.Guid, cfg1.ConfigGuid, 16);
      cfg1.SuperUserID = Encoding.ASCII.GetBytes(PaddedString(AllConfig.Superuser_Id, 16));
      cfg1.SystemName = Encoding.ASCII.GetBytes(PaddedString(AllConfig.System_Name, 32));
      cfg1.SiteID = Site.siteID;
      cfg1.NumSites = AllConfig.Global_SiteList.NumSites;
      cfg1.SiteListOffset = (ushort)hs;
      cfg1.Version = 0; // For RIOS Config
      MarshalUtils.StructureToByteArray(cfg1, buffer, 0);

      // Each site is written at the same 56-byte stride after the header, with Selected always 0.
      // The name and IP are padded to 32 and 16 bytes to fill the structure's fixed fields.
      for (int i = 0; i < AllConfig.Global_SiteList.NumSites; i++)
      {
        RIOSLiteSite rios_site = AllConfig.Global_SiteList.siteList[i];
        TRIOSSiteIP4 s4 = new TRIOSSiteIP4();
        s4.Selected = 0;
        string ts = PaddedString(rios_site.siteName, 32);
        s4.Name = Encoding.ASCII.GetBytes(ts);
        ts = PaddedString(rios_site.siteIP, 16);
        s4.IP = Encoding.ASCII.GetBytes(ts);
        s4.ID = rios_site.siteID;
        int offset = hs + i * ss;
        MarshalUtils.StructureToByteArray(s4, buffer, offset);
      }

      // -- Send Final Request
      SiteClient.BSCIC.Send(buffer, (int)totSize, BSCI_MESSAGE_CODES.CFG1);
    }

    /// <summary>
    /// This is a Config 2 For Version 5.x
    /// It assumes that AllSites includes all the Sites and is preconfigured as desired
    /// </summary>
    public void WriteConfig()
    {
      // Sends the whole global config in one command and echoes its GUID. The GUID lets the reply
      // be matched to this version of the config.
      ConfigCommand cc = new ConfigCommand();
      cc.CmdCode = ConfigOperation.CMD_SET_ALL_CONFIG;
      cc.Config = AllConfig;
      cc.Guid = AllConfig.Guid;
      cc.site_id = Site.siteID;
      SiteClient.SendConfigCommand(cc);
    }

    /// <summary>
    /// Requests the full global config with a fresh 16-byte GUID field. The reply goes through the
    /// CMD_GET_ALL_CONFIG case of OnCONFIGMessage.
    /// </summary>
    internal void GetAllConfig()
    {
      ConfigCommand cc = new ConfigCommand();
      cc.CmdCode = ConfigOperation.CMD_GET_ALL_CONFIG;
      cc.site_id = Site.siteID;
      cc.Guid = new byte[16];
      SiteClient.SendConfigCommand(cc);
    }


    public override string ToString()
    {
      // displayed in AddSite
      return Site.ToString();
    }

    #region SiteServerWorkspaceManagement
    /// <summary>
    /// The setter stores a protobuf clone and not the given object. Changes to the original after
    /// assignment do not reach the stored backup definition.
    /// </summary>
    public SiteWorkBackup WorkSpace {
      get { return mWorkSpace; }
      set {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, value);
        ms.Seek(0, System.IO.SeekOrigin.Begin);
        mWorkSpace = ProtoBuf.Serializer.Deserialize<SiteWorkBackup>(ms);
        OnPropertyChanged("WorkSpace");
      }
    }
    private SiteWorkBackup mWorkSpace;

    public bool DeleteOnUpdate { get; internal set; }

    #endregion
  }
}
