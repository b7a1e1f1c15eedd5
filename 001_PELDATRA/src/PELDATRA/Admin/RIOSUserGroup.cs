/*
 * Holds one user group's permissions as a bindable view model. InitFromPB copies an
 * AccessRightsGroup message into flat properties and builds one PortRightsData row per port-right
 * bit. ToPB builds a new message from those properties and expands the rows back into one
 * PortPermissions per port. The toggle commands switch whole permission sets at once and raise
 * change notifications by hand, because most properties are plain auto-properties that raise none.
 * Other commands reach outside the object: the LDAP commands need ADCFG assigned first, and
 * certificate requests need RUM assigned first.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using bradavan.rios.udb;
using bradavan.rios.config;
using BradaVan.Global.Tools;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Common;
using System.Collections.Generic;
using System.Windows;
using System.Linq;

namespace PELDATRA.Admin
{
public class RIOSUserGroup : INotifyPropertyChanged, IComparable
{
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged for one property name and does nothing when no handler is attached.
    /// Only the GroupName and CanArrangeScreen setters call it themselves, so changes to any other
    /// property must be announced by an explicit call.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Active Directory settings read by DefaultLdapFilter and LoadADUsers. Both dereference its
    /// RootDN, so it must be assigned before either command runs, or a NullReferenceException
    /// follows.
    /// </summary>
    public ADServiceConfig ADCFG { get; set; }
    /// <summary>
    /// Created only in InitFromPB, like LoadADUsersCommand, DefaultLdapFilterCommand and
    /// ToggleRIOSLitePermsCommand. It therefore stays null on groups built with the (gid, gname,
    /// numPorts) constructor.
    /// </summary>
    public GUIAction RecreateUserCertsCommand { get; private set; }

    private void CreateGroupCerts()
    {
        // Sends a group-level request through the users model, using the full GroupId. mRum must
        // be set through RUM before this runs.
        mRum.SendUDBGroupCommand(UDBCommandCode.RecreateUserCertsRequest, this.GroupId);
    }

    public GUIAction LoadADUsersCommand { get; private set; }
    public GUIAction DefaultLdapFilterCommand { get; private set; }

    private void DefaultLdapFilter()
    {
        // Builds a distinguished name for the group under the configured root. For example,
        // GroupName "Ops" with RootDN "DC=corp,DC=local" gives "CN=Ops,DC=corp,DC=local".
        LdapFilter = string.Format( "CN={0},{1}", GroupName, ADCFG.RootDN);
        // LdapFilter is an auto-property with no notification of its own, so the binding is
        // refreshed here.
        OnPropertyChanged("LdapFilter");
    }

    private void LoadADUsers()
    {
        LDAPClient ldp = new LDAPClient(ADCFG);

        // Looks up this group's users under the RIOSUsers container of the configured root. The
        // code treats a null list as a failure and reports LastError, while an empty list counts
        // as success with 0 records.
        List<RIOSUser> list = ldp.GetUsersByGroup(this, "CN=RIOSUsers,"+ADCFG.RootDN);
        if (list != null)
        {
            LdapResultMsg = String.Format("Ldap Query produced {0} User Records",  list.Count);
            foreach (RIOSUser user in list)
            {
                // The returned users are only written to the console and are not kept on the
                // group.
                Console.WriteLine(string.Format("Got User: {0}", user));
            }
        }
        else
        {
            LdapResultMsg = string.Format("Error: {0}", ldp.LastError);
            MessageBox.Show(ldp.LastError, "LDAP Connection Test", MessageBoxButton.OK);
        }
        // LdapResultMsg has a private setter that raises no event, so this one call covers both
        // branches.
        OnPropertyChanged("LdapResultMsg");
    }

    public GUIAction ToggleGroupPermsCommand { get; private set; }

    private void ToggleGroupPerms()
    {
        // CanArrangeScreen is the reference for the whole set. If it is true, every group
        // permission becomes false; if it is false, every one becomes true, whatever the others
        // held before.
        SetAllPerms(!this.CanArrangeScreen);
    }


    public GUIAction ToggleRIOSLitePermsCommand { get; private set; }
    private void ToggleRIOSLitePerms()
    {
        // Same pattern as the group toggle, but the reference is RIOSLite_AssetListView: true
        // turns every view off, and false turns every view on.
        SetAllRIOSLitePerms(!this.RIOSLite_AssetListView);
    }

    /// <summary>
    /// Holds one row per distinct PortRightBits value except FlagAsDimmed, and each row carries
    /// that right across all ports. It is filled by InitFromPB or the three-argument constructor
    /// and read back by ToPB.
    /// </summary>
    private List<PortRightsData> mPortRights = new List<PortRightsData>();
    public System.Collections.Generic.List<PortRightsData> PortRights
    {
        get { return mPortRights; }
        // Replaces the list reference outright, and ToPB and getPermissionData then use whichever
        // list was set.
        set { mPortRights = value; }
    }

    /// <summary>
    /// Linear search that returns the first row for the bit, or null when none matches. In lists
    /// built by this class, that includes FlagAsDimmed, because it is never added.
    /// </summary>
    public PortRightsData getPermissionData(PortRightBits RB)
    {
        foreach (var pr in mPortRights) 
        {
            if (pr.RightBit == RB) 
                return pr;
        }
        return null;
    }

    /// <summary>
    /// Can-execute predicate shared by the commands, so none of them is ever disabled.
    /// </summary>
    private bool CanTrue()
    {
        return true;
    }

    /// <summary>
    /// Copies a group message into this object and recreates the command objects. It can be called
    /// again on an existing instance, which replaces the commands and overwrites the copied fields.
    /// </summary>
    public void InitFromPB(AccessRightsGroup pUG)
    {

        ToggleGroupPermsCommand = new GUIAction((object param) => ToggleGroupPerms(), (object param) => CanTrue(), "Toggle All", "");
        ToggleRIOSLitePermsCommand = new GUIAction((object param) => this.ToggleRIOSLitePerms(), (object param) => CanTrue(), "Toggle All", "");
        this.RecreateUserCertsCommand = new GUIAction((object param) => CreateGroupCerts(), (object param) => CanTrue(),"Create Certs.","");
        this.LoadADUsersCommand = new GUIAction((object param) => LoadADUsers(), (object param) => CanTrue(), "Load AD Users.", "");
        this.DefaultLdapFilterCommand = new GUIAction((object param) => DefaultLdapFilter(), (object param) => CanTrue(), "Default Filter.", "");


        // Begin InitFromPB(pUG)
        GroupId = pUG.GroupId;
        GroupName = pUG.GroupName;
        // ToPB writes this stored flag back as it is, while the IsSystemGroup property works out
        // its own answer from GroupId.
        m_isSystemGroup = pUG.IsSystemGroup;
        NumPorts = pUG.NumPorts;
        UserRights = pUG.UserRights;
        UserRights2 = pUG.UserRights2;
        LdapFilter = pUG.ldap_filter;
        UseLdap = pUG.use_ldap;

        CanArrangeScreen = pUG.CanArrangeScreen;
        CanGotoUserSetup = pUG.CanGotoUserSetup;
        CanUseRIOSClient = pUG.CanUseRIOSClient;
        CanInitiateChatSessions = pUG.CanInitiateChatSessions;
        CanUsePlaybackClient = pUG.CanUsePlaybackClient;
        CanLoadPresets = pUG.CanLoadPresets;
        CanSavePresets = pUG.CanSavePresets;
        CanSeeBandwidthIndicator = pUG.CanSeeBandwidthIndicator;
        CanConfigureSites = pUG.CanConfigureSites;
        CanControlMicVolume = pUG.CanControlMicVolume;
        CanControlRemoteAssets = pUG.CanControlRemoteAssets;
        CanConfigureRemoteAssets = pUG.CanConfigureRemoteAssets;
        CanSendPages = pUG.CanSendPages;
        CanAuthorPages = pUG.CanAuthorPages;
        CanViewTransmissionLog = pUG.CanViewTransmissionLog;
        CanSeeAllCallButton = pUG.CanSeeAllCallButton;
        CanSeeRecordButton = pUG.CanSeeRecordButton;
        CanSeePlaybackButton = pUG.CanSeePlaybackButton;

        CanSelectSites = pUG.CanSelectSites;
        CanUseInstantRecall = pUG.CanUseInstantRecall;
        // When the message carries no lite section, the else branch applies defaults instead.
        if (pUG.RIOSLiteAccess != null)
        {
            RIOSLite_AssetListView = pUG.RIOSLiteAccess.AssetListView;
            RIOSLite_GroupListView = pUG.RIOSLiteAccess.GroupListView;
            RIOSLite_VideoFeedsView = pUG.RIOSLiteAccess.VideoFeedsView;
            RIOSLite_ChatroomsView = pUG.RIOSLiteAccess.ChatRoomsView;
            RIOSLite_MapGroupView = pUG.RIOSLiteAccess.MapGroupView;
            RIOSLite_VoipListView = pUG.RIOSLiteAccess.VoipListView;
            RIOSLite_ChannelListView = pUG.RIOSLiteAccess.ChannelListView;
            RIOSLite_CameraView = pUG.RIOSLiteAccess.CameraView;
            RIOSLite_FileTransView = pUG.RIOSLiteAccess.FileTransView;
            RIOSLite_SchedTransView = pUG.RIOSLiteAccess.SchedTransView;
            RIOSLite_SpeedDial1 = pUG.RIOSLiteAccess.RIOSLiteSeedDial1;
            RIOSLite_RapidPTTAlert = pUG.RIOSLiteAccess.RIOSLite_RapidPTTAlert;
            RIOSLite_ReportDeviceState = pUG.RIOSLiteAccess.RIOSLite_ReportDeviceState;
            // Maps a rapid-PTT count of 3..10 to list index 0..7 (index = count - 3), so 6 becomes
            // 3. Any other count falls back to index 0, which ToPB writes back as 3.
            switch (pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount)
            {
                case 3: RapidPTTIndex = 0; break;
                case 4: RapidPTTIndex = 1; break;
                case 5: RapidPTTIndex = 2; break;
                case 6: RapidPTTIndex = 3; break;
                case 7: RapidPTTIndex = 4; break;
                case 8: RapidPTTIndex = 5; break;
                case 9: RapidPTTIndex = 6; break;
                case 10: RapidPTTIndex = 7; break;
                default: RapidPTTIndex = 0; break;
            }
        }
        else
        {
            // Defaults turn every view on except scheduled transfers, leave speed dial empty and
            // switch alert and device-state reporting off. RapidPTTIndex keeps its current value.
            RIOSLite_AssetListView = true;
            RIOSLite_GroupListView = true;
            RIOSLite_VideoFeedsView = true;
            RIOSLite_ChatroomsView = true;
            RIOSLite_MapGroupView = true;
            RIOSLite_VoipListView = true;
            RIOSLite_ChannelListView = true;
            RIOSLite_CameraView = true;
            RIOSLite_FileTransView = true;
            RIOSLite_SchedTransView = false;
            RIOSLite_SpeedDial1 = "";
            RIOSLite_RapidPTTAlert = false;
            RIOSLite_ReportDeviceState = false;
        }

        // Port rights are rebuilt only when the declared port count matches the number of per-port
        // entries in the message. Otherwise mPortRights keeps its earlier contents, which is an
        // empty list on a new instance, and ToPB then has no rights to apply to the ports it
        // builds.
        if (NumPorts == pUG.PortsAccessRights.Count)
        {
            mPortRights.Clear();
            // Distinct drops enum names that share an underlying value, so each bit yields one
            // row, and each row reads that bit from every port's permissions.
            foreach (PortRightBits rb in Enum.GetValues(typeof(PortRightBits)).Cast<PortRightBits>().Distinct())
            {
                PortRightsData pdata = new PortRightsData( rb, pUG.PortsAccessRights);
                // FlagAsDimmed never becomes an editable row.
                if (rb == PortRightBits.FlagAsDimmed) continue;
                Console.WriteLine(string.Format("Port Right: {0} ", pdata.AuthName, pdata.IsAllowed[0]));
                mPortRights.Add(pdata);
            }
        }

        // End InitFromPB(pUG)
    }

    /// <summary>
    /// Users model used to send group commands. No constructor assigns it, so it must be set
    /// through RUM.
    /// </summary>
    RIOSUsersModel mRum;
    public RIOSUsersModel RUM
    {
        get { return mRum; }
        set { mRum = value; }
    }
    public GUIAction EditClientProfileCommand { get; private set; }
    ClientConfigModel GroupClientCFG = new ClientConfigModel(null);
    /// <summary>
    /// Replaces the group's config model with a new server-mode one whose config file has empty
    /// general, screen, audio and site sections, then shows it.
    /// </summary>
    public void ShowServerCFGProfile()
    {
        GroupClientCFG = new ClientConfigModel(null);
        GroupClientCFG.ServerMode = true;
        GroupClientCFG.CFGFile = new RIOSClientCFG();
        GroupClientCFG.CFGFile.GeneralSettings = new ClientGeneralSettings();
        GroupClientCFG.CFGFile.ScreenSettings = new ClientScreenOptions();
        GroupClientCFG.CFGFile.AudioSettings = new ClientAudioSettings();
        GroupClientCFG.CFGFile.SiteList = new RIOSSiteList();

        GroupClientCFG.ShowConfig(0);
    }


    /// <summary>
    /// Round-trips the config through protobuf so that ClientCFG gets a new object rebuilt from the
    /// serialized bytes rather than the caller's instance. Later changes to cc therefore do not
    /// reach ClientCFG.
    /// </summary>
    void CCM_OnCCMApplyChange(RIOSClientCFG cc)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();

        ProtoBuf.Serializer.Serialize(stream, cc);
        // Rewinds the stream; without this, Deserialize would start at the end and read nothing.
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        ClientCFG = ProtoBuf.Serializer.Deserialize<RIOSClientCFG>(stream);
    }

    private void EditSiteClientProfile()
    {
        ShowServerCFGProfile();
    }



    /// <summary>
    /// Builds a group from a message. Only this constructor creates EditClientProfileCommand.
    /// </summary>
    public RIOSUserGroup(AccessRightsGroup pUG)
    {
        InitFromPB(pUG);
        EditClientProfileCommand = new GUIAction((object param) => EditSiteClientProfile(), (object param) => true, " Client Profile ", "");
    }

    /// <summary>
    /// Builds a new, non-system group with every per-port right granted on all numPorts ports. Only
    /// ToggleGroupPermsCommand is created here, so the other command properties stay null.
    /// </summary>
    public RIOSUserGroup(UInt32 gid, string gname, UInt32 numPorts)
    {
        ToggleGroupPermsCommand = new GUIAction((object param) => ToggleGroupPerms(), (object param) => CanTrue(), "Toggle All", "");

        GroupId = gid;
        GroupName = gname;
        m_isSystemGroup = false;
        NumPorts = numPorts;

        List<PortPermissions> lpp = new List<PortPermissions>((int)this.NumPorts);
        for (uint i = 0; i < this.NumPorts; i++)
        {
            PortPermissions pp = new PortPermissions();
            // Ports are numbered from 1, so numPorts 3 produces PortIndex 1, 2 and 3.
            pp.PortIndex = i + 1;
            pp.CanChangeUCHChannel = true;
            pp.CanChatWithThisPort = true;
            pp.CanConfigurePort = true;
            pp.CanControlPort = true;
            pp.CanMakeAndBreakGroups = true;
            pp.CanMonitorAudioOnPort = true;
            pp.CanRecordThisPort = true;
            pp.CanSendAlertSignals = true;
            pp.CanTransmistOnPort = true;
            pp.CanUseVoicePrompts = true;
            pp.CanViewGPSFromPort = true;
            pp.CanViewVideoFromPort = true;

            lpp.Add(pp);
        }
        mPortRights.Clear();
        foreach (PortRightBits rb in Enum.GetValues(typeof(PortRightBits)).Cast<PortRightBits>().Distinct())
        {
            // Each row is seeded from the all-true port list, so every right starts allowed on
            // every port.
            PortRightsData pdata = new PortRightsData(rb, lpp);
            if (rb == PortRightBits.FlagAsDimmed) continue; 
            mPortRights.Add(pdata);
        }
    }

    public override string ToString()
    {
        return GroupName;
    }

    /// <summary>
    /// Builds a new message from the current state and leaves the instance passed to InitFromPB
    /// untouched.
    /// </summary>
    public AccessRightsGroup ToPB()
    {
        AccessRightsGroup pUG = new AccessRightsGroup();
        pUG.GroupId = GroupId;
        pUG.GroupName = GroupName;
        pUG.IsSystemGroup = m_isSystemGroup;

        pUG.NumPorts = NumPorts;

        pUG.UserRights = UserRights;
        pUG.UserRights2 = UserRights2;
        pUG.ldap_filter = LdapFilter;
        pUG.use_ldap = UseLdap;

        pUG.CanArrangeScreen = CanArrangeScreen;
        pUG.CanGotoUserSetup = CanGotoUserSetup;
        pUG.CanUseRIOSClient = CanUseRIOSClient;
        pUG.CanInitiateChatSessions = CanInitiateChatSessions;
        pUG.CanUsePlaybackClient = CanUsePlaybackClient;
        pUG.CanLoadPresets = CanLoadPresets;
        pUG.CanSavePresets = CanSavePresets;
        pUG.CanSeeBandwidthIndicator = CanSeeBandwidthIndicator;
        pUG.CanConfigureSites = CanConfigureSites;
        pUG.CanControlMicVolume = CanControlMicVolume;
        pUG.CanControlRemoteAssets = CanControlRemoteAssets;
        pUG.CanConfigureRemoteAssets = CanConfigureRemoteAssets;
        pUG.CanSendPages = CanSendPages;
        pUG.CanAuthorPages = CanAuthorPages;
        pUG.CanViewTransmissionLog = CanViewTransmissionLog;

        pUG.CanSeeAllCallButton = CanSeeAllCallButton;
        pUG.CanSeePlaybackButton = CanSeePlaybackButton;
        pUG.CanSeeRecordButton = CanSeeRecordButton;
        pUG.CanSelectSites = CanSelectSites;
        pUG.CanUseInstantRecall = CanUseInstantRecall;

        pUG.RIOSLiteAccess = new RIOSLiteViews();
        pUG.RIOSLiteAccess.AssetListView = RIOSLite_AssetListView;
        pUG.RIOSLiteAccess.GroupListView = RIOSLite_GroupListView;
        pUG.RIOSLiteAccess.VideoFeedsView = RIOSLite_VideoFeedsView;
        pUG.RIOSLiteAccess.ChatRoomsView = RIOSLite_ChatroomsView;
        pUG.RIOSLiteAccess.MapGroupView = RIOSLite_MapGroupView;
        pUG.RIOSLiteAccess.VoipListView = RIOSLite_VoipListView;
        pUG.RIOSLiteAccess.ChannelListView = RIOSLite_ChannelListView;
        pUG.RIOSLiteAccess.CameraView = RIOSLite_CameraView;
        pUG.RIOSLiteAccess.FileTransView = RIOSLite_FileTransView;
        pUG.RIOSLiteAccess.SchedTransView = RIOSLite_SchedTransView;
        pUG.RIOSLiteAccess.RIOSLiteSeedDial1 = RIOSLite_SpeedDial1;
        pUG.RIOSLiteAccess.RIOSLite_RapidPTTAlert = RIOSLite_RapidPTTAlert;
        pUG.RIOSLiteAccess.RIOSLite_ReportDeviceState = RIOSLite_ReportDeviceState;
        // Reverses the mapping in InitFromPB: index 0..7 becomes count 3..10 (count = index + 3),
        // and any out-of-range index is written as 3.
        switch (RapidPTTIndex)
        {
            case 0: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 3; break;
            case 1: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 4; break;
            case 2: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 5; break;
            case 3: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 6; break;
            case 4: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 7; break;
            case 5: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 8; break;
            case 6: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 9; break;
            case 7: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 10; break;
            default: pUG.RIOSLiteAccess.RIOSLite_RapidPTTCount = 3; break;
        }

        // Starts from an empty port list before adding exactly NumPorts entries.
        pUG.PortsAccessRights.Clear();
        // Each port, numbered from 1, gets a new PortPermissions, and every row writes its own
        // right onto it. With NumPorts 2, each row is applied once to port 1 and once to port 2.
        for (uint idx = 0; idx < NumPorts; idx++)
        {
            PortPermissions pp = new PortPermissions();
            pp.PortIndex = idx + 1;
            foreach (PortRightsData pr in PortRights)
            {
                System.Console.WriteLine(string.Format(" Setting Port Permission ToPB()  : {0}, {1}", pr.AuthName, pr.IsAllowed[0] ));
                pr.SetPermissionOnPort(pp);
                if (pr.RightBit == PortRightBits.MonitorAudio)
                {
                    System.Console.WriteLine(string.Format("Setting CAN MONITOR on Port {0} to : {1}", pp.PortIndex, pp.CanMonitorAudioOnPort));
                }
            }
            pUG.PortsAccessRights.Add(pp);
        }
        return pUG;
    }

    /// <summary>
    /// Copied from and written back to the message. Unlike IsSystemGroup it is not derived from
    /// GroupId, and the three-argument constructor sets it to false.
    /// </summary>
    bool m_isSystemGroup = false;



    /// <summary>
    /// Sets all twenty group-level flags to one value, then raises a change event for each, since
    /// only CanArrangeScreen's setter notifies on its own. UserRights, UserRights2 and the per-port
    /// rights are not touched.
    /// </summary>
    public void SetAllPerms(bool value)
    {
        this.CanArrangeScreen = value;

        this.CanGotoUserSetup = value;
        this.CanUseRIOSClient = value;
        this.CanInitiateChatSessions = value;
        this.CanUsePlaybackClient = value;
        this.CanLoadPresets = value;
        this.CanSavePresets = value;
        this.CanSeeBandwidthIndicator = value;

        this.CanConfigureSites = value;
        this.CanControlMicVolume = value;

        this.CanControlRemoteAssets = value;
        this.CanConfigureRemoteAssets = value;
        this.CanSendPages = value;
        this.CanAuthorPages = value;
        this.CanViewTransmissionLog = value;

        this.CanSeeAllCallButton = value;
        this.CanSeePlaybackButton = value;
        this.CanSeeRecordButton = value;
        this.CanSelectSites = value;
        this.CanUseInstantRecall = value;

        OnPropertyChanged("CanArrangeScreen");
        OnPropertyChanged("CanGotoUserSetup");
        OnPropertyChanged("CanUseRIOSClient");
        OnPropertyChanged("CanInitiateChatSessions");
        OnPropertyChanged("CanUsePlaybackClient");
        OnPropertyChanged("CanLoadPresets");
        OnPropertyChanged("CanSavePresets");
        OnPropertyChanged("CanSeeBandwidthIndicator");
        OnPropertyChanged("CanConfigureSites");
        OnPropertyChanged("CanControlMicVolume");
        OnPropertyChanged("CanControlRemoteAssets");
        OnPropertyChanged("CanConfigureRemoteAssets");
        OnPropertyChanged("CanSendPages");
        OnPropertyChanged("CanAuthorPages");
        OnPropertyChanged("CanViewTransmissionLog");
        OnPropertyChanged("CanSeeAllCallButton");
        OnPropertyChanged("CanSeePlaybackButton");
        OnPropertyChanged("CanSeeRecordButton");
        OnPropertyChanged("CanSelectSites");
        OnPropertyChanged("CanUseInstantRecall");

    }

    /// <summary>
    /// Sets the ten RIOS Lite view flags and announces each one. Speed dial, rapid-PTT and
    /// device-state settings keep their values.
    /// </summary>
    public void SetAllRIOSLitePerms(bool value)
    {
        this.RIOSLite_AssetListView = value;
        this.RIOSLite_GroupListView = value;
        this.RIOSLite_VideoFeedsView = value;
        this.RIOSLite_ChatroomsView = value;
        this.RIOSLite_MapGroupView = value;
        this.RIOSLite_VoipListView = value;
        this.RIOSLite_ChannelListView = value;
        this.RIOSLite_CameraView = value;
        this.RIOSLite_FileTransView = value;
        this.RIOSLite_SchedTransView = value;

        OnPropertyChanged("RIOSLite_AssetListView");
        OnPropertyChanged("RIOSLite_GroupListView");
        OnPropertyChanged("RIOSLite_VideoFeedsView");
        OnPropertyChanged("RIOSLite_ChatroomsView");
        OnPropertyChanged("RIOSLite_MapGroupView");
        OnPropertyChanged("RIOSLite_VoipListView");
        OnPropertyChanged("RIOSLite_ChannelListView");
        OnPropertyChanged("RIOSLite_CameraView");
        OnPropertyChanged("RIOSLite_FileTransView");
        OnPropertyChanged("RIOSLite_SchedTransView");

    }

    /// <summary>
    /// Orders groups by GroupName using string.CompareTo, which is culture-sensitive. A null
    /// argument compares as equal.
    /// </summary>
    public int CompareTo(object obj)
    {
        RIOSUserGroup ug = (RIOSUserGroup)obj;
        if (ug == null) return 0;

        return this.GroupName.CompareTo(ug.GroupName);
    }

    public uint GroupId { get; set; }
    public string GroupIDStr
    {
        get
        {
            // Splits the id into its high and low 16 bits, so GroupId 0x00020005 (131077) shows as
            // "2.5".
            return string.Format("{0}.{1}", GroupId >> 16, GroupId & 0xFFFF);
        }
    }

    public bool IsSystemGroup
    {
        get
        {
            // Only the low 16 bits count: 0x00020003 gives true and 0x00020004 gives false,
            // whatever the high half holds.
            return (GroupId & 0xFFFF) < 4;
        }
    }

    private string mGroupName;
    public string GroupName
    {
        get { return mGroupName; }
        set { mGroupName = value; OnPropertyChanged("GroupName"); }
    }

    /// <summary>
    /// Sets how many PortPermissions ToPB emits. It must also equal the message's port entry count
    /// for InitFromPB to rebuild the port rights.
    /// </summary>
    public uint NumPorts { get; set; }

    public System.Collections.ArrayList PortAccess { get; set; }

    /// <summary>
    /// Copied to and from the message unchanged, and no code here reads individual bits from it.
    /// </summary>
    public uint UserRights { get; set; }
    public uint UserRights2 { get; set; }

    public string LdapFilter { get; set; }
    public bool UseLdap { get; set; }
    public string LdapResultMsg { get; private set; }
    // Group Access Rights
    private bool mCanArrangeScreen;
    public bool CanArrangeScreen
    {
        get { return mCanArrangeScreen; }
        set { mCanArrangeScreen = value; OnPropertyChanged("CanArrangeScreen"); }
    }
    public bool CanGotoUserSetup { get; set; }
    public bool CanUseRIOSClient { get; set; }
    public bool CanInitiateChatSessions { get; set; }
    public bool CanUsePlaybackClient { get; set; }
    public bool CanLoadPresets { get; set; }
    public bool CanSavePresets { get; set; }
    public bool CanSeeBandwidthIndicator { get; set; }
    public bool CanConfigureSites { get; set; }
    public bool CanControlMicVolume { get; set; }
    public bool CanControlRemoteAssets { get; set; }
    public bool CanConfigureRemoteAssets { get; set; }
    public bool CanSendPages { get; set; }
    public bool CanAuthorPages { get; set; }
    public bool CanViewTransmissionLog { get; set; }
    public bool CanSeeAllCallButton { get; set; }
    public bool CanSeePlaybackButton { get; set; }
    public bool CanSeeRecordButton { get; set; }

    public bool CanSelectSites { get; set; }
    public bool CanUseInstantRecall { get; set; }

    public bool RIOSLite_AssetListView { get; set; }
    public bool RIOSLite_VoipListView { get; set; }

    public bool RIOSLite_GroupListView { get; set; }
    public bool RIOSLite_VideoFeedsView { get; set; }
    public bool RIOSLite_ChatroomsView { get; set; }
    public bool RIOSLite_MapGroupView { get; set; }
    public bool RIOSLite_ChannelListView { get; set; }
    public bool RIOSLite_CameraView { get; set; }
    public bool RIOSLite_FileTransView { get; set; }
    public bool RIOSLite_SchedTransView { get; set; }

    public string RIOSLite_SpeedDial1 { get; set; }
    /// <summary>
    /// Zero-based position within the 3..10 rapid-PTT count range, converted in InitFromPB and
    /// ToPB.
    /// </summary>
    public int  RapidPTTIndex { get; set; }
    public bool RIOSLite_RapidPTTAlert { get; set; }
    public bool RIOSLite_ReportDeviceState { get; set; }







    /// <summary>
    /// Set only by CCM_OnCCMApplyChange, and ToPB does not write it into the message it builds.
    /// </summary>
    public RIOSClientCFG ClientCFG { get; private set; }

}
}
