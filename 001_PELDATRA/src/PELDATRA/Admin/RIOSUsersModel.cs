/*
 * Keeps in-memory lists of users and access groups that mirror a remote UDB module, and exposes
 * them with GUIAction commands to the WPF user-administration windows. Each edit becomes a
 * UDBOperation, serialized with protobuf and sent through MsgService to the logon site. Replies
 * come back through the handlers hooked in SetLogonSite: UDB module messages go to onUDBMessage,
 * which merges them into Users and AccessGroups and then rebuilds the group-filtered
 * SelectedGroupUsers list, while config module messages refresh the site list and CA certificate
 * used for profile export. User and group edits work on a scratch copy (TempUser or TempGroup)
 * shown in a modal window, and the listed records change only when the site's reply is merged.
 * SetLogonSite has to run before any send, because SendToUDB and most commands read
 * LogonSiteClient.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;

using System.ComponentModel;
using System.Windows;

using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon;
using bradavan.rios.udb;

using BradaVan.Global;
using BradaVan.Global.Crypto;
using BradaVan.Global.Tools;
using BradaVan.RIOS.PELDATRA;

using ProtoBuf;
using BradaVan.Common.Visual.MVVM;
using System.Security.Cryptography.X509Certificates;
using bradavan.rios.config;
using bradavan.rios.sw;
using bradavan.rios.api;
using BradaVan.RIOS.CHW.ClientConfig;
using System.Windows.Interop;
using System.DirectoryServices;
using System.Windows.Controls;
using BSCIAT = BradaVan.RIOS.CHWCommon.BSCI.BSCI_Application_Type;


namespace PELDATRA.Admin
{
	// The RIOS Users Model
	public class RIOSUsersModel : INotifyPropertyChanged
	{
		#region VARIABLES
		//WPF int of group that the dialog wants to select - set OnPropertyChanged
		int mGroupToSelect = 0;
		#endregion

        #region USERADMIN_EVENTS

		/// <summary>
		/// Signature of OnCloseSession, which onUDBMessage raises with this model after a QUIT
		/// reply whose session id matches CurrentSessionId has closed the admin window.
		/// </summary>
		public delegate void DOnCloseSession( RIOSUsersModel rum );
		public event DOnCloseSession OnCloseSession;

        #endregion

        #region NOTIFY_PROPERTY_CHANGED
        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when a handler is attached. Some setters raise it under a
		/// different name, for example StatusCode announces "OpStatusColor".
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
		
		#region GUI_COMMANDS

		#region USERADMIN_WINDOWS

		/// <summary>
		/// Main admin window created by ShowUserAdmin. A matching QUIT reply closes it and sets it
		/// back to null, and PopulateCertificateNames uses it as the owner object of the OS prompt
		/// handle.
		/// </summary>
		private Window_UserAdminTool win_UserAdmin = null;

        /// <summary>
        /// Editor windows are created anew on each New or Edit command, and the Finish and Cancel
        /// handlers hide them rather than close them.
        /// </summary>
        private Window_UserRecord winUserEditor;
        private Window_GroupRecord winGroupEditor;

        /// <summary>
        /// Backs TempUser, the scratch record the user editor binds to. EditUser fills it with a
        /// copy built from SelectedUser.ToPB(), so typing in the editor does not touch the listed
        /// user.
        /// </summary>
        private RIOSUser mEditUser;
        private RIOSUserGroup mEditGroup;
        private RIOSUser mSelectedUser;
        private RIOSUserGroup mSelectedGroup;
        private RIOSUserGroup mSelectedAssignGroup;
		/// <summary>
		/// Index into MyCertificateNames chosen in the editor; SetUseStoreCert acts only when it
		/// lies inside the list, so -1 for no selection does nothing.
		/// </summary>
		private int mSelectedCertIndex;

		/// <summary>
		/// Non-null while the multi-user update dialog is open; UpdateMultiUsers opens a dialog
		/// only when this is null, and closeMultiUpdateWindow clears it.
		/// </summary>
		private Window_UpdateMultiUsers winUpdateGroupUsers;
        private Window_AssignAccessGroup winAssignGroup;

        #endregion

        #region IndividualUserActionCommands
		/// <summary>
		/// SelectGroup writes the group id here, cast to int, before it changes SelectedGroup, so
		/// bound views learn the id first.
		/// </summary>
		public int GroupToSelect
		{
			set 
			{
				mGroupToSelect = value;
				OnPropertyChanged("GroupToSelect");
			}

			get 
			{  
				return mGroupToSelect;
			}
		}

		/// <summary>
		/// Each command is built once in initCommands from an action, a can-execute predicate, a
		/// label and an icon URI.
		/// </summary>
		public GUIAction NewUserCommand { get; private set; }
		public GUIAction DelUserCommand { get; private set; }
		public GUIAction EditUserCommand { get; private set; }
		/// <summary>
		/// Resends the IsGlobal flag of every loaded user; its predicate is CanCancelChanges, which
		/// returns true.
		/// </summary>
		public GUIAction ApplyGlobalsCommand { get; private set; }

		#endregion
		
		#region IndividualGroupActionCommands
        public GUIAction NewGroupCommand { get; private set; }
        public GUIAction DelGroupCommand { get; private set; }
		public GUIAction EditGroupCommand { get; private set; }
		/// <summary>
		/// Shares CanDelGroup, so LDAP sync is enabled only while a group that is not a system
		/// group is selected.
		/// </summary>
		public GUIAction ADSyncGroupCommand { get; private set; }
		public GUIAction AssignGroupCommand { get; private set; }
        public GUIAction GroupPortsCommand { get; private set; }


		#endregion
		#region GlobalActionCommands
		/// <summary>
		/// Opens the multi-user update dialog, and only while a group is selected.
		/// </summary>
		public GUIAction GroupActionCommand { get; private set; }
		public GUIAction ApplyMultiUserUpdateAction { get; private set; }
		public GUIAction CancelMultiUserUpdateAction { get; private set; }
		/// <summary>
		/// Clears the group filter by calling SelectGroup(0).
		/// </summary>
		public GUIAction ShowAllGroupsCommand { get; private set; }
		/// <summary>
		/// Clears every local list and asks the site for groups and users again without the
		/// hard-reload flag.
		/// </summary>
		public GUIAction ReloadUDBCommand { get; private set; }
		#endregion

		#region UserConfigEditCommands
        public GUIAction ApplyChangesCommand { get; private set; }
        public GUIAction CancelChangesCommand { get; private set; }
		public GUIAction FinishEditUserCommand { get; private set; }
		public GUIAction CancelEditUserCommand { get; private set; }

		public GUIAction FinishEditGroupCommand { get; private set; }
		public GUIAction CancelEditGroupCommand { get; private set; }

		public GUIAction FinishAssignGroupCommand { get; private set;}
		public GUIAction CancelAssignGroupCommand { get; private set;}

		#endregion

		#region UserCertCommands
		public GUIAction ExportUserCertCommand { get; private set; }
	
		public GUIAction ShowCertificateCommand { get; private set; }
		public GUIAction ShowAuthCertificateCommand { get; private set; }

		public GUIAction RevokeUserCertCommand { get; private set; }
		public GUIAction CreateUserCertCommand { get; private set; }
		public GUIAction VerifyAllCertsCommand { get; private set; }
		public GUIAction ExportSiteProfileCommand { get; private set; }

		public GUIAction EmailSiteProfileCommand { get; private set; }
		public GUIAction UploadUserCertCommand { get; private set; }

		public GUIAction SetStoreCertCommand { get; private set; }
        public GUIAction AssignPCLogonAssetCommand { get; private set; }
        public GUIAction ClearPCLogonAssetCommand { get; private set; }
        public GUIAction AssignPDALogonAssetCommand { get; private set; }
        public GUIAction ClearPDALogonAssetCommand { get; private set; }

        public GUIAction OpenUDBFileCommand { get; private set; }

        /// <summary>
        /// Builds the QR image of the user being edited; nothing happens when no user is in the
        /// editor.
        /// </summary>
        public GUIAction UserQRSetupCommand { get; private set; }
        
        // called to indicate the UDB file list has been changed and users should be updated
        // so keep the group filter applied
        public void UserListChanged()
        {
            // Rebuilds only the filtered view from the current Users list; no request goes to the
            // site.
            ReloadGroupUsers();
        }

		/// <summary>
		/// Passed to RIOSProfileImporter.CreateRIOSUserProfile by ExportSiteProfile; the
		/// constructor starts it as false.
		/// </summary>
		public bool EncryptSiteListOnExport { get; set; }

		#endregion
		#endregion

		#region PROPERTIES
		/// <summary>
		/// The setter raises the change so the editor rebinds; Finish and Cancel set it to null
		/// once the editor is hidden.
		/// </summary>
		public RIOSUser TempUser
		{
			set 	
			{
				mEditUser = value;
				OnPropertyChanged("TempUser");
			}

			get {  return mEditUser; }
		}
		/// <summary>
		/// Scratch group for the group editor, built fresh by NewGroup and EditGroup and reset to
		/// null by the group and assign-group Finish and Cancel handlers.
		/// </summary>
		public RIOSUserGroup TempGroup
		{
			set 	
			{
				mEditGroup = value;
				OnPropertyChanged("TempGroup");
			}
			get {  return mEditGroup; }
		}

        /// <summary>
        /// change selected user , notify interested objects
        /// </summary>
        public RIOSUser SelectedUser
        {
            set
            {
                mSelectedUser = value;
                OnPropertyChanged("SelectedUser");
            }

            get { return mSelectedUser; }
        }

		/// <summary>
		/// change selected group , notify interested objects
		/// </summary>
		public RIOSUserGroup SelectedGroup
		{
			// The order matters: the field is stored first, so the getter used on the next line
			// already returns the new value, then the name is derived, both properties are
			// announced, and SelectedGroupUsers is rebuilt last.
			set
			{
				mSelectedGroup = value;
				// A null group means no filter, shown as "All"; ReloadGroupUsers then lists every
				// user.
				if (SelectedGroup == null ) {
					SelectedGroupName = "All";
				} else {
					SelectedGroupName = value.GroupName;
				}

				OnPropertyChanged("SelectedGroup");
				OnPropertyChanged("SelectedGroupName");

				ReloadGroupUsers();
			}
			get { return mSelectedGroup; }
		}
        /// <summary>
        /// group chosen in the assign group dialog
        /// </summary>
        public RIOSUserGroup SelectedAssignGroup
        {
            // Raises no notification; FinishAssignGroup reads it when the assign dialog is
            // confirmed.
            set
            {
                mSelectedAssignGroup = value;
            }
            get { return mSelectedAssignGroup; }
        }
        /// <summary>
        /// Stays null until SelectedGroup is assigned for the first time.
        /// </summary>
        public string SelectedGroupName { get; private set; }

		/// <summary>
		/// Common names of the client certificates from the site's certificate provider, filled by
		/// PopulateCertificateNames when a user edit starts.
		/// </summary>
		public ObservableCollection<string> MyCertificateNames { get; set; }
		public int SelectedCertIndex
		{
			get { return mSelectedCertIndex; }
			set
			{
				mSelectedCertIndex = value;

				OnPropertyChanged("SelectedCertIndex");
			}
		}

		/// <summary>
		/// Public backing field of SelectedGroupUsers. ReloadGroupUsers clears and refills whatever
		/// instance this field holds instead of replacing it.
		/// </summary>
		public ObservableSortedList<RIOSUser> mSelectedGroupUsers = new ObservableSortedList<RIOSUser>();

		/// <summary>
		/// we need to remember which site was used to logon - it is this sites 
		//  physical (and SELECTED) port number range, that the user is allowed access to,
		//  so we might as well use this in selecting ports to allow / disallow access for.
		/// </summary>
        public RIOSSiteClient LogonSiteClient { get; set; }

        public SmtpParams SmtpSettings { get; set; }

        /// <summary>
        /// Sent as bytes with the session request and compared with the SessionId of QUIT replies.
        /// </summary>
        public Guid CurrentSessionId { get; set; }

		public ObservableSortedList<RIOSUser> SelectedGroupUsers
		{
			get { return mSelectedGroupUsers;}
			set
			{
				mSelectedGroupUsers = value;

				OnPropertyChanged("SelectedGroupUsers");
			}
		}
		
		#endregion

		#region MEMBER_VARIABLES
		//membership of this dialog

		private const UInt32 UDB_MODULE_ID = 0x0F000000;
		/// <summary>
		/// Module ids used for routing: every UDB request is addressed to UDB_MODULE_ID, and
		/// incoming module messages are dispatched on DestinationModule to onUDBMessage or
		/// OnCONFIGMessage.
		/// </summary>
		private const UInt32 CONFIG_MODULE_ID = 0x1B000000;

		/// <summary>
		/// Returned by SelectCertFile when the file dialog is not confirmed with OK.
		/// </summary>
		private String SELECTED_NONE = "***NoFileSelected***";

        private String mCmdStatus = "";
		
		/// <summary>
		/// Filled by SetADConfig, assigned to each group that addGroup and NewGroup create, and
		/// handed to LDAPClient by ADSyncGroup.
		/// </summary>
		private ADServiceConfig ActiveDirCfg = new ADServiceConfig();

		/// <summary>
		/// Replaced whenever a config UPDATE message arrives from the site.
		/// </summary>
		private RIOSGlobalConfig GlobalConfig;

		#endregion

		#region PUBLIC_METHODS

		/// <summary>
		/// favourite constructor
		/// </summary>
		public RIOSUsersModel()
		{
			// Creates the bound collections before initCommands so that command predicates and
			// bindings never see null lists; LogonSiteClient is still null when this returns.
			MyCertificateNames = new ObservableCollection<string>();
			Users = new ObservableSortedList<RIOSUser>();
			AccessGroups = new ObservableSortedList<RIOSUserGroup>();
			initCommands();

            
			EncryptSiteListOnExport = false;
			
		}

		/// <summary>
		/// Copies the five LDAP settings into the existing ActiveDirCfg; a null argument leaves the
		/// previous values as they were.
		/// </summary>
		public void SetADConfig(LDAPServiceInfo ldapConfig)
		{
			if (ldapConfig != null)
			{
				ActiveDirCfg.Domain = ldapConfig.domain;
				ActiveDirCfg.IPAddress = ldapConfig.ipaddress;
				ActiveDirCfg.RootDN = ldapConfig.root_dn;
				ActiveDirCfg.Username = ldapConfig.username;
				ActiveDirCfg.Password = ldapConfig.password;
			}
		}

		/// <summary>
		/// Targets TempUser by id and login, so a user editor must be open; with TempUser null this
		/// throws NullReferenceException.
		/// </summary>
		public void SendUDBUserCommand(UDBCommandCode cmdCode)
		{
			UDBOperation uop = new UDBOperation();
			uop.UDBCommand = cmdCode;
			uop.user_id = TempUser.UserID;
			uop.LogonName = TempUser.LoginID;

			SendToUDB(uop);
		}
		/// <summary>
		/// Sends a command scoped to a group id; VerifyAllCerts passes 0.
		/// </summary>
		public void SendUDBGroupCommand(UDBCommandCode cmdCode, UInt32 gid)
		{
			UDBOperation uop = new UDBOperation();
			uop.UDBCommand = cmdCode;
			uop.group_id = gid;
			SendToUDB(uop);
		}

		/// <summary>
		/// Empties the local state before sending the requests, so bound views stay empty until the
		/// site's replies arrive.
		/// </summary>
		public void ReloadUDB(bool hardReload = false)
		{
			ClearAllData();
			LoadUDB(hardReload);
		}

		/// <summary>
		/// One UDBOperation is reused for both requests, which works because SendToUDB turns it
		/// into a byte array before returning. Groups are requested before users; if the user list
		/// is processed first, addUser finds no groups and adds users with a null group.
		/// </summary>
		public void LoadUDB(bool hardReload = false)
		{
			UDBOperation uop = new UDBOperation();

			uop.UDBCommand = UDBCommandCode.LIST_GROUPS;
			// A status_code of 1 on a request marks it as a hard reload.
			if (hardReload) { uop.status_code = 1;  }
			SendToUDB(uop);

			uop.UDBCommand = UDBCommandCode.LIST_USERS;
			if (hardReload) { uop.status_code = 1; }
			SendToUDB(uop);

		}

		/// <summary>
		/// Also resets StatusCode to 0, which turns OpStatusColor back to green.
		/// </summary>
		public void ClearAllData()
		{
			Users.Clear();
			AccessGroups.Clear();

			mSelectedGroupUsers.Clear();

			UDCommandStatus = "";
			StatusCode = 0;
		}

		#region COMMANDS

		/// <summary>
		/// initialize the commands we make available to the GUI.
		/// </summary>
        public void initCommands()
        {
			// Each GUIAction pairs an action with a can-execute predicate, a label and a pack URI
			// for its icon. Several commands share labels and icons, and most use CanTrue, so they
			// are always enabled.
			ApplyChangesCommand = new GUIAction(param => this.ApplyChanges(),
				param => CanApplyChanges(),
				"Apply Changes",
				"/CHWCommon;component/Resources/save16.png");

			CancelChangesCommand = new GUIAction(param => this.CancelChanges(),
				param => CanCancelChanges(),
				"Cancel Changes",
				"/CHWCommon;component/Resources/chatroom_add.png");

			NewUserCommand = new GUIAction(param => this.NewUser(),
				param => CanNewUser(),
				"New",
				"/CHWCommon;component/Resources/user_add.png");

			DelUserCommand = new GUIAction(param => this.DelUser(),
				param => CanDelUser(),
				"Del",
				"/CHWCommon;component/Resources/erase.png");

			EditUserCommand = new GUIAction(param => this.EditUser(),
				param => CanEditUser(),
				"Edit",
				"/CHWCommon;component/Resources/user.png");

			ApplyGlobalsCommand = new GUIAction(param => this.ApplyGlobalUsers(),
				param => CanCancelChanges(),
				"Apply",
				"/CHWCommon;component/Resources/save16.png");


			NewGroupCommand = new GUIAction(param => this.NewGroup(),
				param => CanNewGroup(),
				"New",
				"/CHWCommon;component/Resources/group_add.png");

			DelGroupCommand = new GUIAction(param => this.DelGroup(),
				param => CanDelGroup(),
				"Del",
				"/CHWCommon;component/Resources/erase.png");

			ADSyncGroupCommand = new GUIAction(param => this.ADSyncGroup(),
				param => CanDelGroup(),
				"Del",
				"/CHWCommon;component/Resources/erase.png");

			EditGroupCommand = new GUIAction(param => this.EditGroup(),
				param => CanEditGroup(),
				"Edit Group",
				"/CHWCommon;component/Resources/group.png");

			AssignGroupCommand = new GUIAction(param => this.AssignGroup(),
				param => CanTrue(),
				"Assign Group",
				"/CHWCommon;component/Resources/chatroom_edit.png");

            GroupPortsCommand = new GUIAction(param => this.EditGroupPermission(),
                param => CanEditGroup(),
                "PortPermissions",
                "/CHWCommon;component/Resources/chatroom_edit.png");

			GroupActionCommand = new GUIAction(param => this.UpdateMultiUsers(),
				param => CanUpdateMultiUsers(),
				"SET",
				"/CHWCommon;component/Resources/chatroom_edit.png");

			ApplyMultiUserUpdateAction = new GUIAction(param => this.ApplyMultiUsersUpdate(),
				param => CanTrue(),
				"SET",
				"/CHWCommon;component/Resources/chatroom_edit.png");

			CancelMultiUserUpdateAction = new GUIAction(param => this.CancelMultiUsersUpdate(),
				param => CanTrue(),
				"SET",
				"/CHWCommon;component/Resources/chatroom_edit.png");

			ShowAllGroupsCommand = new GUIAction(param => this.ShowAllGroups(),
				param => CanUpdateMultiUsers(),
				"SET",
				"/CHWCommon;component/Resources/chatroom_edit.png");
			ReloadUDBCommand = new GUIAction(param => this.ReloadUDB(false),
				param => CanTrue(),
				"Reload DB",
				"");



			// Apply in the user editor stays disabled until login, password and display name are
			// all non-empty; see CanFinishUserEdit.
			FinishEditUserCommand = new GUIAction(param => this.FinishEditUser(),
				param => CanFinishUserEdit(),
				"Apply",
				"/CHWCommon;component/Resources/save16.png"
				);

			CancelEditUserCommand = new GUIAction(param => this.CancelEditUser(),
				param => CanTrue(),
				"Cancel",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);


			FinishEditGroupCommand = new GUIAction(param => this.FinishEditGroup(),
				param => CanTrue(),
				"Apply",
				"/CHWCommon;component/Resources/save16.png"
				);

			CancelEditGroupCommand = new GUIAction(param => this.CancelEditGroup(),
				param => CanTrue(),
				"Cancel",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			FinishAssignGroupCommand = new GUIAction(param => this.FinishAssignGroup(),
				param => CanTrue(),
				"Apply",
				"/CHWCommon;component/Resources/save16.png"
				);

			CancelAssignGroupCommand = new GUIAction(param => this.CancelAssignGroup(),
				param => CanTrue(),
				"Cancel",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			ExportUserCertCommand = new GUIAction(param => this.ExportUserCert(),
				param => CanTrue(),
				"Export Cert.",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			ShowCertificateCommand = new GUIAction(param => this.ShowUserCertificate(),
				param => CanTrue(),
				"Create Cert",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);


			ShowAuthCertificateCommand = new GUIAction(param => this.ShowUserAuthCertificate(),
				param => CanTrue(),
				"Create Cert",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);


			RevokeUserCertCommand = new GUIAction(param => this.RevokeUserCert(),
				param => CanTrue(),
				"Revoke Cert.",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			CreateUserCertCommand = new GUIAction(param => this.ReCreateUserCert(),
				param => CanTrue(),
				"Re-Create Cert.",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			ExportSiteProfileCommand = new GUIAction(param => this.ExportSiteProfile(),
				param => CanTrue(),
				"Export Profile",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			EmailSiteProfileCommand = new GUIAction(param => this.EmailSiteProfile(),
				param => CanTrue(),
				"Email Profile",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			UploadUserCertCommand = new GUIAction(param => this.UploadUserCert(),
				param => CanTrue(),
				"Upload Cert.",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);

			SetStoreCertCommand = new GUIAction(param => this.SetUseStoreCert(),
				param => CanTrue(),
				"Upload Cert.",
				"/CHWCommon;component/Resources/close_button_blue.png"
				);
            AssignPCLogonAssetCommand = new GUIAction(param => this.AssignPCLogonAsset(),
                param => CanTrue(),
                "Upload Cert.",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );
            ClearPCLogonAssetCommand = new GUIAction(param => this.ClearPCLogonAsset(),
                param => CanTrue(),
                "Upload Cert.",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );

            AssignPDALogonAssetCommand = new GUIAction(param => this.AssignPDALogonAsset(),
                param => CanTrue(),
                "Upload Cert.",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );
            ClearPDALogonAssetCommand = new GUIAction(param => this.ClearPDALogonAsset(),
                param => CanTrue(),
                "Upload Cert.",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );

            OpenUDBFileCommand = new GUIAction(param => this.OpenUDBFiles(),
                param => CanTrue(),
                "Open Files",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );
            UserQRSetupCommand = new GUIAction(param=>this.SetupUserQRImage(),
                param=>CanTrue(),
                "Open Files",
                "/CHWCommon;component/Resources/close_button_blue.png"
                );
            VerifyAllCertsCommand = new GUIAction(param => this.VerifyAllCerts(),
                param => CanTrue(),
                "Verify All Certs",
                ""
                );

        }

		#endregion

        /// <summary>
        /// Group id 0 addresses no single group; a successful reply makes onUDBMessage reload the
        /// whole UDB.
        /// </summary>
        private void VerifyAllCerts()
        {
            SendUDBGroupCommand(UDBCommandCode.GROUP_VERIFY_USER_CERT, 0);
        }

		/// <summary>
		/// Sends one GROUP_SET_GLOBAL message per loaded user carrying that user's current IsGlobal
		/// flag, so 50 users produce 50 messages.
		/// </summary>
		private void ApplyGlobalUsers()
		{
			foreach (RIOSUser u in Users)
			{
				SetUserGlobal(u, u.IsGlobal);
			}
		}

		/// <summary>
		/// Per-user form of GROUP_SET_GLOBAL: user_id and LogonName are set and group_id keeps its
		/// default; SetUserGroupGlobal fills group_id instead.
		/// </summary>
		private void SetUserGlobal(RIOSUser u, Boolean IsGlobal)
		{
			UDBOperation uop = new UDBOperation();
			uop.UDBCommand = UDBCommandCode.GROUP_SET_GLOBAL;
			uop.user_id = u.UserID;
			uop.LogonName = u.LoginID;
			// The flag travels as an unsigned integer: 1 for true, 0 for false.
			uop.Global_State = (UInt32)(IsGlobal ? 1 : 0);

			SendToUDB(uop);
        }
        /// <summary>
        /// Group-wide form used by the multi-user update for SetAll_Global and ClearAll_Global.
        /// </summary>
        private void SetUserGroupGlobal(UInt32 groupId, Boolean IsGlobal)
        {
            UDBOperation uop = new UDBOperation();
            uop.UDBCommand = UDBCommandCode.GROUP_SET_GLOBAL;
            uop.group_id = groupId;
            uop.Global_State = (UInt32)(IsGlobal ? 1 : 0);

            SendToUDB(uop);
        }

        /// <summary>
        /// The four asset commands act on the user in the editor; ApplyMultiUsersUpdate sends the
        /// same command codes with a group id for group-wide changes.
        /// </summary>
        private void ClearPDALogonAsset()
        {
            SendUDBUserCommand(UDBCommandCode.CLEAR_PDA_LOGON_ASSET);
        }

        private void AssignPDALogonAsset()
        {
            SendUDBUserCommand(UDBCommandCode.ASSIGN_PDA_LOGON_ASSET);
        }

        private void ClearPCLogonAsset()
        {
            SendUDBUserCommand(UDBCommandCode.CLEAR_PC_LOGON_ASSET);
        }

        private void AssignPCLogonAsset()
        {
            SendUDBUserCommand(UDBCommandCode.ASSIGN_PC_LOGON_ASSET);
        }

        private void SetupUserQRImage()
        {
            if (TempUser != null )
            {
                TempUser.SetupQRImage();
            }
        }

        /// <summary>
        /// Reads the whole file with one Read and hands the bytes on only if that Read returned the
        /// full, non-zero length. The parser is chosen by testing whether the name starts with
        /// "users". Any exception is written to the console and swallowed.
        /// </summary>
        private void ImportUDBFiles(String fname)
        {
            try
            {
                FileInfo fi = new FileInfo(fname);
                FileStream inFile = new FileStream(fname, FileMode.Open); // open the certificate as a file
                byte[] gcBuff = new byte[fi.Length];
                int count = inFile.Read(gcBuff, 0, (int)fi.Length); // blocking, no need to check Length property for completion 
                if (count == fi.Length && count > 0)
                {
                    if (fname.StartsWith("users"))
                    {
                        this.ParseUsers(gcBuff);
                    }
                    else if (fname.StartsWith("users"))
                    {
                        this.ParseGroups(gcBuff);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }

        private void ParseGroups(byte[] buf)
        {

        }

        private void ParseUsers(byte[] buf)
        {

        }

        
        /// <summary>
        /// Passes the chosen path to ImportUDBFiles only when the dialog returns OK.
        /// </summary>
        private void OpenUDBFiles()
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".dat";
            ofd.Filter = "RIOS UDB Files|*.udb|All files (*.*)|*.*";
            ofd.FilterIndex = 0;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                ImportUDBFiles(ofd.FileName);
            }
         }
        

		/// <summary>
		/// Serializes the profile with protobuf and deserializes the bytes once before writing, so
		/// a buffer that cannot be read back throws before the file is created. FileMode.Create
		/// overwrites an existing file. Failures are logged and give false.
		/// </summary>
		private Boolean SaveUserSiteProfile(RIOSUserProfile rsp, string outFilename)
		{
			try
			{
				MemoryStream mstream = new MemoryStream();
				ProtoBuf.Serializer.Serialize(mstream, rsp);
				byte[] buffer = mstream.ToArray();
				MemoryStream check = new MemoryStream(buffer);
				RIOSUserProfile backToClass = ProtoBuf.Serializer.Deserialize<RIOSUserProfile>(check);
				FileStream fs = new FileStream(outFilename, FileMode.Create); // open the certificate as a file
				fs.Write(buffer, 0, buffer.Length);
				fs.Close();
				return true;
			}
			catch (Exception e)
			{
				Log.WriteError("UserAdmin", "SaveUserSiteProfile(): " + e.ToString());
			}
			return false;
		}


		/// <summary>
		/// the user uses password protect the cert ,  export it as password
		/// protected cert
		/// </summary>
		private Boolean SaveUserCertificate(RIOSUser TempUser, string outFilename)
		{
			try
			{
				// Writes TempUser.ClientCert exactly as stored; the parameter hides the TempUser
				// property. A null ClientCert throws, which is caught, logged, and gives false.
				FileStream fs = new FileStream(outFilename, FileMode.Create); // open the certificate as a file
				fs.Write(TempUser.ClientCert, 0, TempUser.ClientCert.Length);
				fs.Close();
				return true;
			}
			catch (Exception e)
			{
				Log.WriteError("UserAdmin", "SaveUserCertificate(): " + e.ToString());
			}
			return false;
		}

		/// <summary>
		/// this event do following things:
		/// 1). user password
		/// 2). select folder to save the config file.
		/// </summary>
		private void ExportSiteProfile()
        {
			//
			// Can't export profile without the site list and CA cert
			//
			if (GlobalSiteList.siteList.Count == 0)
			{
				MessageBox.Show("The Global Site List is empty. \n Please configure sites with Global Config Tool before exporting a user configuration file.");
				return;
			}

			
			// CACertData is set only by a config UPDATE message, so until one arrives this export
			// stops here.
			if (CACertData == null || CACertData.Length == 0)
			{
				MessageBox.Show("CA Certificate for the Server is not Set. \n Please check the site SSL Configuration. ");
				return;
			}

			//
			// Export user profile
			//
			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
			dlg.AddExtension = true;
			dlg.CheckFileExists = false;
			dlg.CheckPathExists = true;
			dlg.DefaultExt = ".rsp";
			dlg.Filter = "User Site Profile|*.rsp|All Files(*.*)|*.*";
			dlg.FilterIndex = 0;
			// The default name joins login id and site id, for example login "op1" at site 7 gives
			// "op1_7.rsp".
			RIOSLiteSite logonSite = LogonSiteClient.Site; ;
			dlg.FileName = String.Format("{0}_{1}.rsp", TempUser.LoginID, logonSite.siteID);
			
            if (dlg.ShowDialog() == true)
			{
                string fileName = dlg.FileName;
				// The chosen path goes both to profile creation and to SaveUserSiteProfile; the
				// profile carries the user's login password, the user record, the global site list
				// and the CA certificate.
				RIOSUserProfile profile = RIOSProfileImporter.CreateRIOSUserProfile(fileName, TempUser.LoginPassword, TempUser.ToPB(), GlobalSiteList, CACertData, CACertName,  EncryptSiteListOnExport);
				SaveUserSiteProfile(profile, fileName);
            }
		}

		private void ExportUserCert()
		{
			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
			dlg.AddExtension = true;
			dlg.CheckFileExists = false;
			dlg.CheckPathExists = true;
			dlg.DefaultExt = ".pfx";
			dlg.Filter = "Pfx|*.pfx|Pkcs12 (*.p12)|*.p12|All Files(*.*)|*.*";
			dlg.FilterIndex = 0;
			// Suggests a name built from the login id, for example "op1" gives "op1_cc.p12".
			dlg.FileName = String.Format("{0}_cc.p12", TempUser.LoginID);

			if (dlg.ShowDialog() == true)
			{
			}
		}

		private void ReCreateUserCert()
		{
			Console.WriteLine("Creating User Cert");
			// Asks the site to generate a new certificate for the user in the editor.
			SendUDBUserCommand(UDBCommandCode.REGEN_USER_CERT);
		}

		private void ShowUserCertificate()
		{
			System.Console.WriteLine("Show User Cert");
			// ClientCert is opened as a password-protected container with the login password; a
			// wrong password throws CryptographicException, which is not caught here.
			if (TempUser.ClientCert != null && TempUser.ClientCert.Length > 0 )
			{
                X509Certificate2 cert = new X509Certificate2(TempUser.ClientCert, TempUser.LoginPassword);
                if ( cert != null )
			    {	
				    // Uses the editor window's handle so the certificate dialog opens over the
				    // editor.
				    IntPtr windowHandle = new WindowInteropHelper(winUserEditor).Handle; 
				    X509Certificate2UI.DisplayCertificate(cert, windowHandle);
			    } 
			}
			else
			{
				MessageBox.Show("User record is missing certificate \n You can Re-Create or Upload a Certificate");
			}
		}

		private void ShowUserAuthCertificate()
		{
			
			// The alternate certificate is read from the protobuf record; a null AltUserCert means
			// the user signs in with the default generated certificate.
			RIOSUserRecord urec = TempUser.ToPB();
			if ( urec.AltUserCert == null )
			{
				MessageBox.Show("Alternate Auth Certificate is Not Set.\nThis user authenticates with the default RIOS generated certificate");
				return ;
			}
			byte[] buffer = urec.AltUserCert.Cert_Data;
			if (buffer != null && buffer.Length > 0)
			{
			    try
			    {
				    X509Certificate2 cert = new X509Certificate2(buffer);
				    if ( cert != null )
				    {	
					    IntPtr windowHandle = new WindowInteropHelper(winUserEditor).Handle; 
					    X509Certificate2UI.DisplayCertificate(cert, windowHandle);
				    } 
				    else
				    {
					    // Messages "(0)" and "(1)" tell an empty certificate buffer apart from a
					    // failed certificate construction.
					    MessageBox.Show("Could not find Auth Cert.(1)");
				    }
			    }
			    catch(Exception e )
			    {
				    Log.WriteException("ShowAltCert", e);
				    MessageBox.Show("Unable to parse auth certificate ");
			    }
			}
			else
			{
				MessageBox.Show("Could not find Auth Cert.(0)");
			}
		}


		/// <summary>
		/// Sends REVOKE_USER_CERT for the user in the editor only after a Yes confirmation.
		/// </summary>
		private void RevokeUserCert()
		{
			if (MessageBox.Show("Are you sure you want to revoke this user's certificate ? ", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
			{
				// Place in certificate revocation list!
				SendUDBUserCommand(UDBCommandCode.REVOKE_USER_CERT);
			}
		}

		private string GetProfileEmail(RIOSUser user)
		{
			// This is a verbatim string, so each "\n" stays as a backslash and an n, and the line
			// breaks come from the literal itself; {0} is replaced by the display name.
			return string.Format(@"\n
Hello {0}, 

This is your RIOS Site Provisioning profile, you can use this file to configure your
PC RIOSClient or Smartphone RIOSLite connection to a RIOS system. You will need your
user password to unlock and use this file. 

The password should be provided by your system administrator and is not in this email.

For use on the desktop, please install RIOSClient, then download the attached RSP file
and double click to open in RIOSClient. Proceed to login with your username and password
and the site information will be imported. 

For use on the SmartPhone RIOSLite, save the file attachment and copy it to the SDCard 
under /RIOSLite/Profiles folder. You need to install and run RIOSLite at least once to 
have those folders prepared for you. 

Contact your RIOS System Administrator for further assitance.
\n", user.DisplayName);
		}

		/// <summary>
		/// Builds the profile file name from login id and site name under the client documents
		/// folder, for example "op1_North.rsp"; export names use the site id instead. Exceptions
		/// are written to the console.
		/// </summary>
		private void EmailSiteProfile()
		{
			RIOSUser user = TempUser;
			RIOSLiteSite site = LogonSiteClient.Site;
			if (site == null)
			{
				MessageBox.Show("Could not determine a Primary Logon Site.");
				return;
			}

			try
			{
				string profileFile = BradaVanFolders.MyDocsRiosClientFileName(
					string.Format("{0}_{1}.rsp", user.LoginID, site.siteName)
					);
            }
            catch (Exception emex)
			{
				Console.WriteLine("RIOSUserMode_EmailSiteProfile Exception: " + emex.ToString());
			}

		}

        /// <summary>
        /// Writes the text of each mail event to the debug log.
        /// </summary>
        void mail_MailEvent(MailEventArgs e)
        {
            Log.WriteDebug("UserAdmin", string.Format("Mail event, message:{0}", e.Message));
        }

        /// <summary>
        /// Returns SELECTED_NONE unless the dialog is confirmed with OK; the dialog is disposed by
        /// the using block.
        /// </summary>
        public String SelectCertFile(String title)
        {
            String fileName = SELECTED_NONE;

            using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
            {
                // Set filter for file extension and default file extension 
                dlg.Title = title;
                dlg.Multiselect = false;
                dlg.DefaultExt = "*.cer";
                dlg.Filter = "*.cer|DER Encoded Certificate|All files (*.*)|*.*";

                dlg.FilterIndex = 0;

                // Display OpenFileDialog by calling ShowDialog method 
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = dlg.FileName;
                }
            }
            return fileName;
        }

		private void UploadUserCert()
		{
			Console.WriteLine("Upload User Cert");
            // The selected path, or SELECTED_NONE, goes straight to CertHelper.GetCertFromFile;
            // the rest runs only when that returns a certificate.
            X509Certificate2 Iu_cert = CertHelper.GetCertFromFile(SelectCertFile("User Cert To Upload"));

			if (Iu_cert != null)
			{
                // X509ContentType.Cert exports only the public certificate, never a private key.
                Byte[] data = Iu_cert.Export(X509ContentType.Cert);
                RIOSUserRecord urec = TempUser.ToPB();
                RIOSCertificate altCert = new RIOSCertificate();
                altCert.Cert_Data = data;
                altCert.Cert_Format = CertificateEncoding.BASE64;
                altCert.Subject_Name = BradaVan.Global.Crypto.CertHelper.ExtractCommonName(Iu_cert);
                altCert.Issuer_Name = BradaVan.Global.Crypto.CertHelper.ExtractIssuerName(Iu_cert);
                altCert.Serial_Number = Iu_cert.SerialNumber;
                urec.AltUserCert = altCert;
                // If the answer is No, the prepared record is dropped and TempUser keeps its old
                // certificate.
                if (MessageBox.Show(string.Format("Are you sure you want to update {0} certificate ?\n Certificate CN = {1}",
					TempUser.DisplayName,  altCert.Subject_Name ),
					"Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
				{
					// set changes locally in case we dont' logoff , we would have
					// stale data if we didn't set properties here..
                    TempUser.AuthCertificate = altCert;
                    // TempUser gets the certificate as well as the outgoing record, so the editor
                    // shows it without waiting for the site's reply.
                    OnPropertyChanged("TempUser");
                    
                    // send changes to udb
                    UDBOperation uop = new UDBOperation();
                    uop.UDBCommand = UDBCommandCode.EDIT_USER;
                    uop.Users.Add(urec);
                    SendToUDB(uop);
                }
            }
        }
		/// <summary>
		/// Same flow as UploadUserCert, but the certificate is looked up in the CurrentUser My
		/// store by the common name at SelectedCertIndex, as listed by PopulateCertificateNames.
		/// </summary>
		private void SetUseStoreCert()
		{
            if (SelectedCertIndex >= 0 && SelectedCertIndex < MyCertificateNames.Count)
            {
                X509Certificate2 cert = CertHelper.GetCertFromStore(MyCertificateNames[SelectedCertIndex],
                                            StoreName.My,
                                             StoreLocation.CurrentUser);
                if (cert != null)
                {
                    Byte[] data = cert.Export( X509ContentType.Cert);
                    RIOSUserRecord urec = TempUser.ToPB();
                    RIOSCertificate altCert = new RIOSCertificate();
                    altCert.Cert_Data = data;
                    altCert.Cert_Format = CertificateEncoding.BASE64;
                    altCert.Subject_Name = BradaVan.Global.Crypto.CertHelper.ExtractCommonName(cert);
                    altCert.Issuer_Name = BradaVan.Global.Crypto.CertHelper.ExtractIssuerName(cert);
                    altCert.Serial_Number = cert.SerialNumber;
                    urec.AltUserCert = altCert;
                    if (MessageBox.Show(string.Format("Are you sure you want to update {0} certificate ?\n Certificate CN = {1}",
                                        TempUser.DisplayName, altCert.Subject_Name),
                                        "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        // set changes locally in case we dont' logoff , we would have
                        // stale data if we didn't set properties here..
                        TempUser.AuthCertificate = altCert;
                        OnPropertyChanged("TempUser");

                        // send changes to udb
                        UDBOperation uop = new UDBOperation();
                        uop.UDBCommand = UDBCommandCode.EDIT_USER;
                        uop.Users.Add(urec);
                        SendToUDB(uop);
                    }
                }
            }
        }
		#region UTILS
		//utils to shorten call to loadudb with protobuffer
		public void SendToUDB(UDBOperation msg)
		{
			// Messages go out through MsgService addressed to the logon site id and UDB_MODULE_ID;
			// the handler hooked in SetLogonSite forwards them to LogonSiteClient, so this throws
			// when no logon site is set.
			MemoryStream data = new MemoryStream();
			Serializer.Serialize(data, msg);

			
			MsgService.SendModuleMessage(data.ToArray(), (int)LogonSiteClient.SiteID, UDB_MODULE_ID);
		}
		//filter list of users and place any users that belong to the SelectedGroup into the SelectedGroupUsers
		private void ReloadGroupUsers()
		{
			// With a group selected, only users whose AccessGroup id equals it are kept, and users
			// with no group are logged and left out; with no group, every user is listed. Example:
			// users in groups 3, 5 and none with group 5 selected leaves only the user in group 5.
			mSelectedGroupUsers.Clear();
			foreach (RIOSUser user in Users)
			{
				if (SelectedGroup != null)
				{

					if (user.AccessGroup != null)
					{
						if (user.AccessGroup.GroupId == mSelectedGroup.GroupId)
						{
							mSelectedGroupUsers.Add(user);
						}
					}
					else
					{
						System.Console.Write("Warning: User without group in ReloadUserGroups()");
					}
				}
				else
				{
					mSelectedGroupUsers.Add(user);
				}
			
			}
			OnPropertyChanged("SelectedGroupUsers");
		}

		/// <summary>
		/// Seconds since the start of the Unix epoch, taken after converting to UTC; the cast drops
		/// fractions, so 100.9 seconds gives 100.
		/// </summary>
		public static UInt32 DateTimeToInteger(DateTime dt)
		{
			TimeSpan ts = dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0);
			return (UInt32)ts.TotalSeconds;
		}
		/// <summary>
		/// Inverse of DateTimeToInteger; 100 gives 100 seconds after the epoch start, as a DateTime
		/// of Unspecified kind that holds a UTC time.
		/// </summary>
		public static DateTime IntegerToDateTime(UInt32 i)
		{
			TimeSpan ts = TimeSpan.FromSeconds(i);
			return new DateTime(1970, 1, 1, 0, 0, 0) + ts;
		}


		#endregion
		#endregion

		#region GUI_COMMAND_ACTIONS 
			

			/// <summary>
			/// These predicates always return the same value; commands bound to CanTrue are always
			/// enabled.
			/// </summary>
			private bool CanCancelChanges()
			{
				return true;
			}
			private bool CanApplyChanges()
			{
				return true;
			}

			private bool CanTrue()
			{
				return true;
			}
			private bool CanFalse()
			{
				return false;
			}

			private void CancelChanges()
			{
			}

			private void ApplyChanges()
			{
			}

			#region GROUPS
			/// <summary>
			/// A new user is created inside SelectedGroup, so New needs a selected group.
			/// </summary>
			private bool CanNewUser()
			{
                return SelectedGroup != null;
			}
			/// <summary>
			/// System users can never be deleted from here, and nothing is enabled without a
			/// selected user.
			/// </summary>
			private bool CanDelUser()
			{
				if (SelectedUser == null)
				{
					return false;
				}
				if (SelectedUser.IsSystemUser)
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// Hooks incoming module and BSCI messages of the site client and routes MsgService's
			/// outgoing module messages to this site; SendToUDB reaches the site only through this
			/// hook.
			/// </summary>
			public void SetLogonSite( RIOSSiteClient siteClient )
			{
                LogonSiteClient = siteClient;
                LogonSiteClient.BSCIC.OnModuleMessageReceived += BSCIC_OnModuleMessageReceived;
                LogonSiteClient.BSCIC.OnBSCIMessageReceived += BSCIC_OnBSCIMessageReceived;
                MsgService.OnSendModuleMessage += MsgService_OnSendModuleMessage;
			}

            /// <summary>
            /// Only logs the message code, with an extra line for CI updates.
            /// </summary>
            private void BSCIC_OnBSCIMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer)
            {
                Console.WriteLine(string.Format("Received BSCI Message in RIOS User Admin [ {0} ] ", mcode));
                switch(mcode)
                {
                    case BSCI_MESSAGE_CODES.BSCIMSG_SENDCI:
                        Console.WriteLine("Received a CI Update in RIOS User Admin ");
                        break;
                }
            }



			void MsgService_OnSendModuleMessage(byte[] msg, uint siteID, uint moduleID)
			{
				// The siteID argument is not used; messages always go to the logon site client, to
				// the module given.
				LogonSiteClient.SendModuleMessage(msg, moduleID);
			}

            

			//check the messages returned from site , look for one we care about
            private void BSCIC_OnModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] data)
			{
				// UDB messages are deserialized here and handed to onUDBMessage, config messages
				// go to OnCONFIGMessage, and other modules are ignored. A deserialization failure
				// is not caught here.
				switch (mm.DestinationModule)
				{
				    case UDB_MODULE_ID:
					    UDBOperation uop1 = Serializer.Deserialize<UDBOperation>(new MemoryStream(data));
					    onUDBMessage(uop1);
					    break;
				    case CONFIG_MODULE_ID:
						OnCONFIGMessage(sc, data );
						break;
				}

			}

			/// <summary>
			/// the config module is responsible for telling us where how to get afectively syncronized
			/// active directory login dta
			/// </summary>
			public void OnCONFIGMessage(RIOSSiteClient sc, byte[] data )
			{
				try
				{
					// LIST is ignored. UPDATE stores the whole config, stamps the sending site's
					// id as logonSiteID on the site list, and copies the CA certificate and its
					// name for ExportSiteProfile. Exceptions print only their message.
					ConfigCommand ccmd = Serializer.Deserialize<ConfigCommand>(new MemoryStream(data));
					Console.WriteLine("UserAdmin- Received CONFIG Module Message.");
					switch (ccmd.CmdCode)
					{
						case ConfigOperation.LIST:
							break;
						case ConfigOperation.UPDATE:
							RIOSLiteSite site = sc.Site;

							GlobalConfig = ccmd.Config;
							GlobalConfig.Global_SiteList = ccmd.Config.Global_SiteList;
							GlobalConfig.Global_SiteList.logonSiteID = site.siteID;
							GlobalSiteList = GlobalConfig.Global_SiteList;
                            GlobalSiteList.logonSiteID = site.siteID;
                            CACertData = GlobalConfig.CAcert;
                            CACertName = GlobalConfig.CAcert_Name;
							break;
					}
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }


			}

			#region GROUP_EDITING

			/// <summary>
			/// With no user in the editor this returns true; otherwise password, login id and
			/// display name must all be non-empty, and a null one throws.
			/// </summary>
			private Boolean CanFinishUserEdit()
			{
				if (TempUser == null) { return true; }
				return (TempUser.LoginPassword.Length > 0 && TempUser.LoginID.Length > 0 && TempUser.DisplayName.Length > 0);
			}

			private bool CanNewGroup()
			{
				return true;
			}
			/// <summary>
			/// The same checks as CanDelUser, but for groups: a selected group that is not a system
			/// group.
			/// </summary>
			private bool CanDelGroup()
			{
                if (SelectedGroup == null)
                {
                    return false;
                }
                if (SelectedGroup.IsSystemGroup)
                {
                    return false;
                }
				return true;
			}


			/// <summary>
			/// True exactly when a group is selected.
			/// </summary>
			private bool CanEditGroup()
			{
				if (SelectedGroup == null)
				{
					return false;
				}
                return (SelectedGroup != null);
            }

            /// <summary>
            /// Opens the port permission window modally, bound to this model.
            /// </summary>
            private void EditGroupPermission()
           {
               Window_PortPermissions porPer = new Window_PortPermissions();
             
               porPer.DataContext = this;
               porPer.Topmost = true;
               porPer.ShowDialog();
               
           }

			#endregion

			#region MULTI_USER_UPDATE

			private bool CanUpdateMultiUsers()
			{
				return (mSelectedGroup != null);
			}



			/// <summary>
			/// Gives the confirmation wording for each action; any other value, for example one set
			/// through MultiUpdateActionIndex = 9, gives "Action-Undefined".
			/// </summary>
			private String getUpdateActionName(MultiUpdateActionType a)
			{
				switch(a)
				{
					case MultiUpdateActionType.AssignAll_PCAsset: return "Assign a PC Logon Assets";
					case MultiUpdateActionType.ClearAll_PCAsset: return "Clear Assigned PC Assets";
					case MultiUpdateActionType.AssignAll_SmartPhoneAsset: return "Assign SmartPhone Logon Assets";
					case MultiUpdateActionType.ClearAll_SmartPhonesset: return "Clear Assigned SmartPhone Logon Assets";
					case MultiUpdateActionType.SetAll_Global: return "Make All Users Global ";
					case MultiUpdateActionType.ClearAll_Global: return "Make All Users NOT Global";
				}
				return "Action-Undefined";
			}
			public MultiUpdateActionType MultiUpdateAction { get; set; }

            /// <summary>
            ///  match with enum
            /// </summary>
            public uint MultiUpdateActionIndex
            {
                // Casts the dialog's list index straight to the enum, so the list order must match
                // the enum: index 4 gives SetAll_Global.
                set { MultiUpdateAction = (MultiUpdateActionType)value; }
                get { return (uint)MultiUpdateAction; }
            }

            /// <summary>
            /// Values run 0 to 5 in declaration order, matching MultiUpdateActionIndex.
            /// </summary>
            public enum MultiUpdateActionType : int
            {
                AssignAll_PCAsset,
                ClearAll_PCAsset,
                AssignAll_SmartPhoneAsset,
                ClearAll_SmartPhonesset,
                SetAll_Global,
                ClearAll_Global
            }


			private void closeMultiUpdateWindow()
			{
				// Clearing the field lets the next UpdateMultiUsers open a new dialog.
				if (winUpdateGroupUsers != null) { winUpdateGroupUsers.Close(); winUpdateGroupUsers = null; }
			}
			private void CancelMultiUsersUpdate()
			{
				closeMultiUpdateWindow();
			}
			/// <summary>
			/// Sends the group-wide command only after a Yes confirmation; asset actions go through
			/// SendUDBGroupCommand and global actions through SetUserGroupGlobal. The dialog is
			/// closed whether the answer was Yes or No, and also when no group is selected.
			/// </summary>
			private void ApplyMultiUsersUpdate()
			{
				if (mSelectedGroup != null)
				{
					String tmp = String.Format(" Are you sure you want to\n{0} for all users in the the group [ {1} ]",
						getUpdateActionName(MultiUpdateAction), mSelectedGroup.GroupName);
					if (MessageBox.Show(tmp, "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
					{
						System.Console.WriteLine(MultiUpdateAction);
						switch (MultiUpdateAction) 
						{
							case MultiUpdateActionType.AssignAll_PCAsset:
							SendUDBGroupCommand(UDBCommandCode.ASSIGN_PC_LOGON_ASSET, mSelectedGroup.GroupId);
							break;

							case MultiUpdateActionType.ClearAll_PCAsset:
							SendUDBGroupCommand(UDBCommandCode.CLEAR_PC_LOGON_ASSET, mSelectedGroup.GroupId);
							break;

							case MultiUpdateActionType.AssignAll_SmartPhoneAsset:
							SendUDBGroupCommand(UDBCommandCode.ASSIGN_PDA_LOGON_ASSET, mSelectedGroup.GroupId);
							break;
							case MultiUpdateActionType.ClearAll_SmartPhonesset:
							SendUDBGroupCommand(UDBCommandCode.CLEAR_PDA_LOGON_ASSET, mSelectedGroup.GroupId);
							break;
							case MultiUpdateActionType.SetAll_Global:
								SetUserGroupGlobal(mSelectedGroup.GroupId, true);
								break;
							case MultiUpdateActionType.ClearAll_Global:
								SetUserGroupGlobal(mSelectedGroup.GroupId, false);
								break;
						 }
					}
				}
				closeMultiUpdateWindow();
			}
			private void UpdateMultiUsers()
			{
				if (winUpdateGroupUsers == null)
				{
					winUpdateGroupUsers = new Window_UpdateMultiUsers();
					winUpdateGroupUsers.Content = new UpdateAllUsersControl();
					winUpdateGroupUsers.DataContext = this;
					winUpdateGroupUsers.Topmost = true;
					// ShowDialog blocks until the dialog closes, and Apply and Cancel close it
					// through closeMultiUpdateWindow.
					winUpdateGroupUsers.ShowDialog();
				}
			}
			#endregion

			#region USER_EDITING

			/// <summary>
			/// initialize a new user and the configuration
			/// browse screens
			/// </summary>
            private void NewUser()
            {

                // Starts from placeholder login and name in the selected group; UserID 0 marks the
                // record as new, so FinishEditUser sends ADD_USER.
                TempUser = new RIOSUser("userX", "New User", this.SelectedGroup);
                TempUser.DefaultSite = LogonSiteClient.Site;
                TempUser.UserID = 0;

                winUserEditor = new Window_UserRecord();
                winUserEditor.DataContext = this;

                winUserEditor.Topmost = true;
                winUserEditor.ShowDialog();

            }

			private bool CanEditUser()
			{
				return (mSelectedUser != null);
			}

			private void EditUser()
			{
				// Works on a copy built from the protobuf record, so the listed SelectedUser
				// changes only when the site's reply is merged.
				TempUser = new RIOSUser(this.SelectedUser.ToPB(), this.SelectedUser.AccessGroup);
                TempUser.DefaultSite = LogonSiteClient.Site;

				//********************START EDIT SESSION
				UDBOperation uop = new UDBOperation();
				// Starts the edit session by sending the unchanged record; when the UPDATE_USER
				// reply comes back, MergeUser refreshes both the listed user and TempUser, since
				// their ids match.
				uop.UDBCommand = UDBCommandCode.UPDATE_USER;
				uop.Users.Add(TempUser.ToPB());
				SendToUDB(uop);

                // Selecting the user's group rebuilds the filtered list; if no loaded group has
                // that id, the selection becomes "All".
                this.SelectedGroup = this.findGroup(this.SelectedUser.GroupID);
				winUserEditor = new Window_UserRecord();
                winUserEditor.DataContext = this;
				winUserEditor.Topmost = true;
				winUserEditor.userRecordEditor1.DataContext  = this;
				// The password box is filled by hand, because the WPF PasswordBox.Password
				// property cannot be data-bound.
				winUserEditor.userRecordEditor1.edtPassword.Password = TempUser.LoginPassword;

                PopulateCertificateNames(winUserEditor);

               
                TempUser.SetupQRImage();
  
                // Blocks until the editor is hidden by Finish or Cancel.
                winUserEditor.ShowDialog();
			}

			private void FinishEditUser()
			{
                UDBOperation uop = new UDBOperation();
                // Id 0 means a new record, so ADD_USER is sent; any other id sends UPDATE_USER.
                // Users changes only when the reply is merged.
                uop.UDBCommand = (TempUser.UserID == 0) ? UDBCommandCode.ADD_USER : UDBCommandCode.UPDATE_USER;
				uop.Users.Add(TempUser.ToPB());
				SendToUDB(uop);

				//**************end edit session. close window no need to change temp->main - they are the same values
                winUserEditor.Hide();
				TempUser = null;
			}
            private void CancelEditUser()
            {
                winUserEditor.Hide();
                TempUser = null;
            }

            /// <summary>
            /// Sends DELETE_USER only after a Yes confirmation; the reply removes the user from
            /// Users through MergeUser.
            /// </summary>
            private void DelUser()
            {
				if (MessageBox.Show("Delete User [ " + this.SelectedUser.DisplayName + " ] ? ", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning ) == MessageBoxResult.Yes)
				{
					UDBOperation uop = new UDBOperation();
					uop.UDBCommand = UDBCommandCode.DELETE_USER;
					uop.user_id = this.SelectedUser.UserID;
					SendToUDB(uop);
				}
            }
            #endregion

            #region GROUP_EDITING

            private void NewGroup()
            {
				// Id 0 marks the group as new for FinishEditGroup, and the port count comes from
				// the logon site; the group gets the shared LDAP config and a reference back to
				// this model.
				TempGroup = new RIOSUserGroup(0, "New Group", (uint)LogonSiteClient.NumPorts);
				TempGroup.ADCFG = ActiveDirCfg;
                TempGroup.RUM = this;
				winGroupEditor = new Window_GroupRecord();
                winGroupEditor.DataContext = this;
                winGroupEditor.Topmost = true;
                winGroupEditor.ShowDialog();
            }


			private void ShowAllGroups()
			{
				// findGroup(0) usually finds nothing, which makes SelectedGroup null and shows
				// "All", unless a loaded group really has id 0.
				SelectGroup(0);
			}
            private void EditGroup()
            {
				// Copies the selected group through its protobuf record so edits stay local until
				// FinishEditGroup sends them.
				TempGroup = new RIOSUserGroup(this.SelectedGroup.ToPB()); 
				TempGroup.ADCFG = this.SelectedGroup.ADCFG ;
                TempGroup.RUM = this;
				winGroupEditor = new Window_GroupRecord();
                winGroupEditor.DataContext = this;
                winGroupEditor.ProtectSysGroups();
                winGroupEditor.Topmost = true;
                winGroupEditor.ShowDialog();
            }

            private void AssignGroup()
            {
				// The assign dialog writes SelectedAssignGroup, which FinishAssignGroup then
				// applies to TempUser.
				winAssignGroup = new Window_AssignAccessGroup();
                winAssignGroup.DataContext = this;
				winAssignGroup.ShowDialog();
            }

			private void ADSyncGroup()
			{
				// Queries the directory with the selected group's LDAP filter. A null result means
				// the query failed, and LastError is shown without any change.
				LDAPClient ADCli = new LDAPClient(this.ActiveDirCfg);
				string filter = SelectedGroup.LdapFilter;
				List<RIOSUser> results = ADCli.GetUsersByGroup(this.SelectedGroup, filter);
				// there might be errors with a refused connection, no add existing users
				if (results != null)
				{
					foreach (RIOSUser u in results)
					{

						System.Console.WriteLine(String.Format("Got User: {0}", u.ToString()));

						// does the user already exist?
						RIOSUser Exists = this.findUser(u.LoginID);
							if (Exists == null)
							{
								System.Console.WriteLine(String.Format(" Creating user from LDAP records : {0}", u.ToString()));
								UDBOperation uop = new UDBOperation();
								uop.UDBCommand = UDBCommandCode.ADD_USER;
								uop.Users.Add(u.ToPB());
								SendToUDB(uop);
							}
							else
							{
								//existing user : activate, assume they need to be in group too
								Exists.AccessGroup = this.SelectedGroup;
								Exists.AccountStatus = UserStatusType.ENABLED;
								UDBOperation uop = new UDBOperation();
								uop.UDBCommand = UDBCommandCode.UPDATE_USER;
								uop.Users.Add(Exists.ToPB());
								SendToUDB(uop);
								System.Console.WriteLine(String.Format(" User already exists: {0}", u.ToString()));
							}
					
					}

					// those users who were no longer found as part of the search,mark them as disabled.
					foreach ( RIOSUser u in this.Users)
					{
						if ( u.AccessGroup != null && u.AccessGroup.GroupId == this.SelectedGroup.GroupId )
						{
							// is this user in the results list?
							Boolean foundInSearch = false;
							foreach (RIOSUser y in results )
							{
								if ( y.LoginID == u.LoginID )
								{
									foundInSearch = true;
									break;
								}
							}
							if (!foundInSearch )
							{
								u.AccountStatus = UserStatusType.DISABLED;
								UDBOperation uop = new UDBOperation();
								uop.UDBCommand = UDBCommandCode.UPDATE_USER;
								uop.Users.Add(u.ToPB());
								SendToUDB(uop);
							}
						}
					}
				}
				else
				{
					MessageBox.Show(ADCli.LastError, "LDAP Sync", MessageBoxButton.OK );
				}
			}

            private void DelGroup()
            {
                // check how many users will be deleted
                int num_users = 0;
                // Counts the group's users only for the confirmation text; after deletion, the
                // reply handling removes those users locally.
                foreach (RIOSUser u in this.Users)
                {
                    if (u.GroupID == this.SelectedGroup.GroupId)
                        num_users++;
                }

				if (MessageBox.Show(string.Format("Delete Group [ {0} ] with {1} Users ? \n\n *** ALL ASSOCIATED USER RECORDS WILL ALSO BE DELETED *** ", this.SelectedGroup.GroupName, num_users), "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
				{
					UDBOperation uop = new UDBOperation();
					uop.UDBCommand = UDBCommandCode.DELETE_GROUP;
					uop.group_id = this.SelectedGroup.GroupId;
					SendToUDB(uop);
				}
            }

            private void FinishEditGroup()
            {
                UDBOperation uop = new UDBOperation();
                // Id 0 marks a group from NewGroup, so ADD_GROUP is sent; any other id sends
                // UPDATE_GROUP.
                uop.UDBCommand = (TempGroup.GroupId == 0) ? UDBCommandCode.ADD_GROUP : UDBCommandCode.UPDATE_GROUP;
                uop.Groups.Add(TempGroup.ToPB());
                SendToUDB(uop);



                if (winGroupEditor.IsVisible) { winGroupEditor.Hide(); }
                TempGroup = null;
            }
            private void CancelEditGroup()
            {
                if (winGroupEditor.IsVisible) { winGroupEditor.Hide(); }
                TempGroup = null;
            }

            private void FinishAssignGroup()
            {
				System.Console.WriteLine("Finish Assign Group");
				if (SelectedAssignGroup != null)
				{
					System.Console.WriteLine("Selected " + SelectedAssignGroup.GroupName);
					// Changes only the scratch user; the new group is saved when FinishEditUser
					// sends the record. A null choice leaves the group unchanged.
					TempUser.AccessGroup = SelectedAssignGroup;
				}
				if (winAssignGroup.IsVisible) { winAssignGroup.Hide(); }
				// Resets TempGroup; TempUser stays, because the user editor is still open.
				TempGroup = null;
            }

			private void CancelAssignGroup()
			{
				System.Console.WriteLine("Cancel Assign Group");
				if (winAssignGroup.IsVisible) { winAssignGroup.Hide(); }
				TempGroup = null;
			}

            #endregion
            #endregion

        #endregion

        #region PRIVATE_METHODS
		/// <summary>
		/// Positional lookups in the sorted Users and AccessGroups lists, in their current order.
		/// </summary>
		internal RIOSUser getSelectedUser(int index)
		{
			return Users[index];
		}

		internal RIOSUserGroup getSelectedGroup(int p)
		{
			return AccessGroups[p];
		}

        public ObservableSortedList<RIOSUser> Users { get; set; }
        public ObservableSortedList<RIOSUserGroup> AccessGroups { get; set; }

		/// <summary>
		/// Stores the code and message for the status bar, where a non-zero code turns
		/// OpStatusColor red, and returns true only for code 0.
		/// </summary>
		internal Boolean CheckStatusCode(UDBOperation uCmd)
		{
			StatusCode = (int)uCmd.status_code;
			System.Console.WriteLine(String.Format("UDB Operation Result :  {0}-{1} ", uCmd.status_code, uCmd.status_msg));
			UDCommandStatus = uCmd.status_msg;
			return StatusCode == 0;
		}
        /// <summary>
        /// Dispatches each reply by command code, and every message ends with ReloadGroupUsers,
        /// even a NULL_COMMAND. Any exception is written to the console and dropped. LIST_GROUPS is
        /// merged without a status check, and site_ports is passed on whether or not the user list
        /// succeeded.
        /// </summary>
        public void onUDBMessage(UDBOperation uCmd)
        {
            try
            {
                switch (uCmd.UDBCommand)
                {
                    case UDBCommandCode.USER_SESSION_START:
						String appName = GlobalUtils.GetApplicationTypeName((BSCIAT)uCmd.ApplicationType);
						String msg = String.Format("Session Logon Message Received from Site: {0} For Session Type: {1} - Status = {2}", 
							uCmd.SiteID, appName, uCmd.status_code);
						Log.WriteNormal("UDB", msg);
						// A successful session start for the user admin application is only
						// logged.
						if (uCmd.status_code == 0 && uCmd.ApplicationType == (UInt32)BSCIAT.USERADMIN )
						{
							System.Console.WriteLine("Received UDB Session Message - Showing User Editor ");
						}
						break;
					case UDBCommandCode.LIST_USERS:

						System.Console.WriteLine("Received AllUsers");
						if (CheckStatusCode(uCmd))
						{
							Msg_AllUsers(uCmd.Users);
						}
                        if (uCmd.site_ports != null )
                        {
                            Msg_AllPorts(uCmd.site_ports);
                        }
                        break;
					case UDBCommandCode.LIST_GROUPS:
						System.Console.WriteLine("Received AllGroups");
						Msg_AllGroups(uCmd.Groups);
						break;

					case UDBCommandCode.ADD_USER:
  					if (CheckStatusCode(uCmd))
					{
						MergeUser(uCmd);
					}
						break;
					case UDBCommandCode.UPDATE_USER:
					if (CheckStatusCode(uCmd))
					{
						MergeUser(uCmd);
					}
					break;

					case UDBCommandCode.ADD_GROUP:
					if (CheckStatusCode(uCmd))
					{
						MergeGroup(uCmd);
					}
					break;

					case UDBCommandCode.UPDATE_GROUP:
					if (CheckStatusCode(uCmd))
					{
						MergeGroup(uCmd);
						// Selecting the group again rebuilds the filter and refreshes
						// SelectedGroupName after the group's fields change.
						this.SelectGroup(uCmd.group_id);
					}
						break;
					case UDBCommandCode.DELETE_USER:
					if (CheckStatusCode(uCmd))
					{
						MergeUser(uCmd);
					}
					break;
					case UDBCommandCode.DELETE_GROUP:
					if (CheckStatusCode(uCmd))
					{
						MergeGroup(uCmd);
					}
					break;		
					case UDBCommandCode.GROUP_VERIFY_USER_CERT:
					if (CheckStatusCode(uCmd))
					{
						// A verification pass can change many user records, so the whole UDB is
						// cleared and reloaded.
						ReloadUDB();
					}
						break;

					case UDBCommandCode.QUIT:
						// Only a QUIT whose SessionId equals the 16 bytes of CurrentSessionId
						// closes the window and raises OnCloseSession; other QUIT messages are
						// ignored.
						if (uCmd.SessionId != null && uCmd.SessionId.SequenceEqual(CurrentSessionId.ToByteArray()))
						{
							win_UserAdmin.Close();
							win_UserAdmin = null;
							if (OnCloseSession != null)
							{
								OnCloseSession(this);
							}
						}
						break;
					case UDBCommandCode.NULL_COMMAND:
						break;
				}
                ReloadGroupUsers();
			}
            catch (Exception e)
            {
                Console.WriteLine("Exception in OnUDBMessage" + e.ToString());
            }
		}

        /// <summary>
        /// Sets GroupToSelect first, then SelectedGroup, whose setter rebuilds the filtered users;
        /// an unknown id gives null and "All".
        /// </summary>
        public void SelectGroup(UInt32 p)
        {
            GroupToSelect = (int)p;
            SelectedGroup = findGroup(p);
        }

        private void MergeUser(UDBOperation uCmd)
		{
		   // ADD keeps any existing user with the same id. UPDATE rewrites the listed user in
		   // place, and TempUser too when its id matches, with the group looked up by
		   // AccessGroupId. DELETE removes by user_id.
		   switch (uCmd.UDBCommand) 
		   {
		       case UDBCommandCode.ADD_USER:
			   addUser(uCmd.Users[0]);
			   break;
		       case UDBCommandCode.UPDATE_USER:
			   RIOSUserRecord rec = uCmd.Users[0];
			   RIOSUser user = findUser(uCmd.Users[0].UserID);
			   if (user != null)
			   {

				   RIOSUserGroup group = findGroup(rec.AccessGroupId);
				   user.InitFromPB(rec, group);
				   if (this.TempUser != null && TempUser.UserID == user.UserID)
				   {
					   TempUser.InitFromPB(rec, group);
					   OnPropertyChanged("TempUser");
				   }
			   }
			   break;

		       case UDBCommandCode.DELETE_USER:
               {
				   RIOSUser x = this.findUser(uCmd.user_id);
				   Users.Remove(x);
				   ReloadGroupUsers();
               }
			   break;
			}
		}

		private void MergeGroup(UDBOperation uCmd)
		{
		   // UPDATE rewrites the existing group object in place and announces AccessGroups; an
		   // unknown id is ignored.
		   switch (uCmd.UDBCommand) 
		   {
		       case UDBCommandCode.ADD_GROUP:
			   addGroup(uCmd.Groups[0]);
			   break;
		       case UDBCommandCode.UPDATE_GROUP:
			   
			   RIOSUserGroup fgrp = this.findGroup(uCmd.Groups[0].GroupId);
			   if (fgrp != null)
			   {
				   fgrp.InitFromPB(uCmd.Groups[0]);
                   OnPropertyChanged("AccessGroups");
			   }
			   break;
		       case UDBCommandCode.DELETE_GROUP:
               {
				   RIOSUserGroup fg = this.findGroup(uCmd.group_id);
				   // Matching users are gathered into a separate list first, so Users is not
				   // changed while it is being enumerated; then the group and its users are
				   // removed.
				   List<RIOSUser> lst = new List<RIOSUser>();
				   foreach (RIOSUser x in Users)
				   {
					   if (x.GroupID == fg.GroupId)
					   {
						   lst.Add(x);
					   }
				   }
				   AccessGroups.Remove(fg);
				   foreach (RIOSUser x in lst)
				   {
					   Users.Remove(x);
				   }
               }
               break;
		   }
		}
		/*merge all users*/
		private void Msg_AllUsers(List<RIOSUserRecord> user_list)
		{
			// Replaces the whole list; addUser skips repeated ids, and the status bar then shows
			// the count received, for example "12 Users".
			if (Users == null) { Users = new ObservableSortedList<RIOSUser>();}
			Users.Clear();
			foreach (RIOSUserRecord rec in user_list)
			{
				addUser(rec);
			}
			UDCommandStatus = String.Format("{0} Users", user_list.Count);
		}
		/*merge all ports*/
        private void Msg_AllPorts(RIOSSitePorts allPorts )
        {
        }

		/*merge all groups*/
		private void Msg_AllGroups(List<AccessRightsGroup> group_list)
		{
            //if the user didn't select a group, keep it from select all to none..
            RIOSUserGroup selGroup = SelectedGroup;

			// Clearing drops the selected instance, so the selection kept just before is restored
			// by id below and then points to the new group object.
			if (AccessGroups == null) { AccessGroups = new ObservableSortedList<RIOSUserGroup>(); }
			AccessGroups.Clear();
			foreach (AccessRightsGroup rec in group_list)
			{
				addGroup(rec);
			}
            if (selGroup != null)
            {
                SelectGroup(selGroup.GroupId);
            }

		}

		/// <summary>
		/// Merge from the udb to the in memory list of users
		/// </summary>
		private RIOSUser addUser(RIOSUserRecord rec)
		{
			// An id that is already loaded returns the existing user unchanged. An unknown group
			// is logged with its id split into upper and lower 16 bits, for example 0x00030002
			// prints "3.2", and the user is still added with a null group.
			RIOSUser u = findUser(rec.UserID);
			if (u == null)
			{
				RIOSUserGroup g = this.findGroup(rec.AccessGroupId);
				if (g == null)
				{
					Console.WriteLine(String.Format("WARNING: Adding new user [{0}] to non-existing Access Group. GroupID = {1}.{2}",
						rec.DisplayName, rec.AccessGroupId >> 16, rec.AccessGroupId & 0xFFFF));
				}
				u = new RIOSUser(rec, g);
				this.Users.Add(u);
			}
			return u;
		}

		/// <summary>
		/// Merge from udb results to the in memory list.
		/// </summary>
		private RIOSUserGroup addGroup(AccessRightsGroup rec)
		{
			// An id that is already loaded returns the existing group; new groups get the shared
			// LDAP config.
			RIOSUserGroup g = findGroup(rec.GroupId);
			if (g == null)
			{
				g = new RIOSUserGroup(rec);
				g.ADCFG = this.ActiveDirCfg;
				 this.AccessGroups.Add(g);
			}
			return g;
		}
        /// <summary>
        /// Linear search for the first user with an exactly equal login; null when none matches.
        /// </summary>
        private RIOSUser findUser(String login)
        {
            foreach (RIOSUser u in Users)
            {
                if (u.LoginID == login)
                {
                    return u;
                }
            }
            return null;
        }

		private RIOSUser findUser(UInt32 uid)
		{
			foreach (RIOSUser u in Users)
			{
				if (u.UserID == uid)
				{
					return u;
				}
			}
			return null;
		}
		/// <summary>
		/// Position in the enumeration order of Users, or -1 when the id is absent.
		/// </summary>
		private int findUserIndex(UInt32 uid)
		{
			int i = 0;
			foreach (RIOSUser u in Users)
			{
				if (u.UserID == uid)
				{
					return i;
				}
				i++;
			}
			return -1;
		}

		/// <summary>
		/// First group with the id, or null; SelectGroup and MergeGroup rely on that null to mean
		/// no group.
		/// </summary>
		private RIOSUserGroup findGroup(UInt32 gid)
		{
			foreach (RIOSUserGroup u in AccessGroups)
			{
				if (u.GroupId == gid)
				{
					return u;
				}
			}
			return null;
		}


        /// <summary>
        /// Status text for the status bar, set by CheckStatusCode, Msg_AllUsers and ClearAllData.
        /// </summary>
        public String UDCommandStatus
        {
            get
            { return mCmdStatus; }
            set
            {
                mCmdStatus = value;
                OnPropertyChanged("UDCommandStatus");
            }
        }

		int mStatusCode = 0;
		/// <summary>
		/// Announces only OpStatusColor, because that brush is what the view shows for the code.
		/// </summary>
		public int StatusCode
		{
			get
			{ return mStatusCode; }
			set
			{
				mStatusCode = value;
				OnPropertyChanged("OpStatusColor");
			}
		}

		/// <summary>
		/// Red for any non-zero UDB status code, green for 0.
		/// </summary>
		public System.Windows.Media.Brush OpStatusColor
		{
			get
			{
				if (StatusCode != 0) { return System.Windows.Media.Brushes.Red; }
				return System.Windows.Media.Brushes.Green;

			}
		}


        /// <summary>
        /// ask ( the site ) to let us administer users
        /// </summary>
        public void RequestUserAdminSession(String UserName, String Password)
        {
            // Does nothing without a logon site; the credentials travel with CurrentSessionId and
            // the user admin application type.
            if (LogonSiteClient != null)
            {
                UDBOperation uop = new UDBOperation();
                uop.UDBCommand = UDBCommandCode.USER_SESSION_START;
                uop.LogonName = UserName;
                uop.LogonPassword = Password;
                uop.SessionId = CurrentSessionId.ToByteArray();
                uop.ApplicationType = (uint)BSCIAT.USERADMIN;
                SendToUDB(uop);
            }
        }

        /// <summary>
        /// show the User ADmin GUI , assume we have a good session..
        /// </summary>
        public void ShowUserAdmin()
        {
            win_UserAdmin = new Window_UserAdminTool();
            // Each call creates a new window and a new UserAdminSessionId for it.
            this.UserAdminSessionId = Guid.NewGuid();
            win_UserAdmin.SessionID = UserAdminSessionId;
            win_UserAdmin.DataContext = this;
            win_UserAdmin.Show();
            win_UserAdmin.BringIntoView();

            foreach (Net i in BradaVan.RIOS.CHWCommon.Nets.AllNets.GetNetsByType(NetType.UDBNET) )
            {
                System.Console.WriteLine(i);
            }


            // The list request is sent only while the site client is connected; otherwise the
            // lists stay empty until a reload.
            if (LogonSiteClient.IsConnected)
            {
                LoadUDB();
				
            }
            else
            {
                System.Console.WriteLine("Can't send LoadUDB() UserAdmin Client Is Disconnected");
            }
         }



        #region COLCERT
        /// <summary>
     	/// read in all current user certificates and list their names.
     	/// </summary>
        public void PopulateCertificateNames(Window w)
        {
            // Prompts from the certificate provider are parented to the given window's handle.
            // Each client certificate contributes its common name, which SetUseStoreCert later
            // uses to find it in the store.
            MyCertificateNames.Clear();
            SiteCertProvider csp = LogonSiteClient.CertProvider;
            WindowInteropHelper helper = new WindowInteropHelper(w);
            csp.OSPromptParentWindow = new System.Runtime.InteropServices.HandleRef(win_UserAdmin, helper.Handle);
            foreach(X509Certificate cert in csp.GetClientCertificates())
            {
                string name = SiteCertProvider.ExtractCommonName((X509Certificate2)cert);
                MyCertificateNames.Add(name);
            }


            OnPropertyChanged("MyCertificateNames");
        }
		#endregion

        /// <summary>
        /// Sends QUIT with the given id; the window closes only when the reply's SessionId matches
        /// CurrentSessionId.
        /// </summary>
        internal void StopAdminSession(Guid sessionId)
        {
            UDBOperation uop = new UDBOperation();
            uop.UDBCommand = UDBCommandCode.QUIT;
            uop.SessionId = sessionId.ToByteArray();
            SendToUDB(uop);
        }
        #endregion


        /// <summary>
        /// Generated by ShowUserAdmin and handed to the admin window.
        /// </summary>
        public Guid UserAdminSessionId { get; set;}
		
		/// <summary>
		/// Set by a config UPDATE message; ExportSiteProfile reads siteList from it without a null
		/// check, so that message must arrive first.
		/// </summary>
		public RIOSSiteList GlobalSiteList { get; set; }

        /// <summary>
        /// CA certificate bytes and name from the last config UPDATE, put into exported profiles.
        /// </summary>
        public Byte[] CACertData { get; set; }
        public string CACertName { get; set; }
    }

}
