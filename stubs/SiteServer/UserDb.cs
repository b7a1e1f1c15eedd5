// The user database (UDB module) of the stand-in site server (see SiteServer.cs): users and groups as
// clients add, change and delete them; logons are checked against it. Users are made global, and given or cleared
// a logon asset (one of the site's ports), one at a time or a whole group at once.
using System;
using System.Collections.Generic;
using System.Linq;
using bradavan.rios.udb;

namespace RIOS.SiteServer
{
	public class UserDb
	{
		// Logon results as RIOSSiteClient.LogonAnsResult reads them.
		public const int Success = 0, InvalidUser = 1, AccessDenied = 3, Disabled = 7, Deleted = 8, Locked = 11;

		private readonly List<RIOSUserRecord> users = new List<RIOSUserRecord>();
		private readonly List<AccessRightsGroup> groups = new List<AccessRightsGroup>();
		private readonly SitePorts ports;

		/// <summary>Users given as "name:password" go in one group that may use the client and do all on each of the site's ports.</summary>
		public UserDb(IEnumerable<string> userPasswordPairs, SitePorts ports)
		{
			this.ports = ports;
			var all = new AccessRightsGroup { GroupId = 1, GroupName = "Users", CanUseRIOSClient = true, NumPorts = (uint)ports.Count };
			for (uint i = 1; i <= ports.Count; i++)
				all.PortsAccessRights.Add(new PortPermissions
				{
					PortIndex = i, CanChangeUCHChannel = true, CanChatWithThisPort = true, CanConfigurePort = true, CanControlPort = true,
					CanMakeAndBreakGroups = true, CanMonitorAudioOnPort = true, CanRecordThisPort = true, CanSendAlertSignals = true,
					CanTransmistOnPort = true, CanUseVoicePrompts = true, CanViewGPSFromPort = true, CanViewVideoFromPort = true
				});
			groups.Add(all);
			foreach (string pair in userPasswordPairs)
			{
				int colon = pair.IndexOf(':');
				Add(new RIOSUserRecord
				{
					LogonName = pair.Substring(0, colon),
					DisplayName = pair.Substring(0, colon),
					LogonPass = pair.Substring(colon + 1),
					UserStatus = UserStatusType.ENABLED,
					AccessGroupId = 1
				});
			}
		}

		public RIOSUserRecord[] Users
		{
			get { lock (users) return users.ToArray(); }
		}

		private void Add(RIOSUserRecord user)
		{
			user.UserID = users.Count == 0 ? 1 : users.Max(u => u.UserID) + 1;
			users.Add(user);
		}

		private RIOSUserRecord Find(string logonName)
		{
			return users.FirstOrDefault(u => string.Equals(u.LogonName, logonName, StringComparison.OrdinalIgnoreCase));
		}

		public int Check(string logonName, string password)
		{
			lock (users)
			{
				RIOSUserRecord user = Find(logonName);
				if (user == null)
					return InvalidUser;
				switch (user.UserStatus)
				{
					case UserStatusType.DISABLED: return Disabled;
					case UserStatusType.USER_DELETED: return Deleted;
					case UserStatusType.USER_ACCOUNT_LOCKED: return Locked;
				}
				return user.LogonPass == password ? Success : AccessDenied;
			}
		}

		/// <summary>Carries out one UDB operation and gives the answer to send back (a UDBOperation, or one UPDATE_USER for each user changed), or null.</summary>
		public object Handle(UDBOperation op, uint siteId)
		{
			var ans = new UDBOperation { UDBCommand = op.UDBCommand, SiteID = siteId, user_id = op.user_id, group_id = op.group_id };
			lock (users)
			{
				switch (op.UDBCommand)
				{
					case UDBCommandCode.UDB_CMD_LOGON:
						ans.status_code = (uint)Check(op.LogonName, op.LogonPassword);
						ans.ApplicationType = op.ApplicationType;
						ans.SessionId = op.SessionId != null && op.SessionId.Length == 16 && op.SessionId.Any(b => b != 0) ? op.SessionId : Guid.NewGuid().ToByteArray();
						if (ans.status_code == Success)
						{
							RIOSUserRecord user = Find(op.LogonName);
							ans.Users.Add(user);
							ans.Groups.Add(groups.FirstOrDefault(g => g.GroupId == user.AccessGroupId) ?? groups[0]);
						}
						break;
					case UDBCommandCode.LIST_USERS:
						ans.Users.AddRange(users);
						break;
					case UDBCommandCode.LIST_GROUPS:
						ans.Groups.AddRange(groups);
						break;
					case UDBCommandCode.ADD_USER:
						foreach (RIOSUserRecord user in op.Users)
						{
							if (Find(user.LogonName) != null)
								return Failed(ans, "User exists: " + user.LogonName);
							Add(user);
							ans.Users.Add(user);
						}
						break;
					case UDBCommandCode.UPDATE_USER:
						foreach (RIOSUserRecord user in op.Users)
						{
							int i = users.FindIndex(u => u.UserID == user.UserID);
							if (i < 0)
								return Failed(ans, "No user " + user.UserID);
							users[i] = user;
							ans.Users.Add(user);
						}
						break;
					case UDBCommandCode.DELETE_USER:
						if (users.RemoveAll(u => u.UserID == op.user_id) == 0)
							return Failed(ans, "No user " + op.user_id);
						break;
					case UDBCommandCode.ADD_GROUP:
						foreach (AccessRightsGroup group in op.Groups)
						{
							group.GroupId = groups.Max(g => g.GroupId) + 1;
							groups.Add(group);
							ans.Groups.Add(group);
						}
						break;
					case UDBCommandCode.UPDATE_GROUP:
						foreach (AccessRightsGroup group in op.Groups)
						{
							int i = groups.FindIndex(g => g.GroupId == group.GroupId);
							if (i < 0)
								return Failed(ans, "No group " + group.GroupId);
							groups[i] = group;
							ans.Groups.Add(group);
						}
						break;
					case UDBCommandCode.DELETE_GROUP:
						if (groups.RemoveAll(g => g.GroupId == op.group_id) == 0)
							return Failed(ans, "No group " + op.group_id);
						break;
					case UDBCommandCode.GROUP_SET_GLOBAL:
					case UDBCommandCode.ASSIGN_PC_LOGON_ASSET:
					case UDBCommandCode.ASSIGN_PDA_LOGON_ASSET:
					case UDBCommandCode.CLEAR_PC_LOGON_ASSET:
					case UDBCommandCode.CLEAR_PDA_LOGON_ASSET:
						return Apply(op, siteId, ans);
					default:
						return null;
				}
			}
			return ans;
		}

		/// <summary>
		/// GROUP_SET_GLOBAL, ASSIGN_* and CLEAR_* on the user named (user_id) or else on every user of the group (group_id).
		/// A logon asset assigned is a port of the site that no user has as PC or PDA asset (see SitePorts.ForUser); a user who has one keeps it.
		/// </summary>
		private object Apply(UDBOperation op, uint siteId, UDBOperation ans)
		{
			List<RIOSUserRecord> those = op.user_id != 0 ? users.Where(u => u.UserID == op.user_id).ToList() : users.Where(u => u.AccessGroupId == op.group_id).ToList();
			if (those.Count == 0)
				return Failed(ans, op.user_id != 0 ? "No user " + op.user_id : "No users in group " + op.group_id);
			bool pda = op.UDBCommand == UDBCommandCode.ASSIGN_PDA_LOGON_ASSET || op.UDBCommand == UDBCommandCode.CLEAR_PDA_LOGON_ASSET;
			foreach (RIOSUserRecord user in those)
			{
				uint asset = 0;
				switch (op.UDBCommand)
				{
					case UDBCommandCode.GROUP_SET_GLOBAL:
						user.IsGlobal = op.Global_State != 0;
						continue;
					case UDBCommandCode.ASSIGN_PC_LOGON_ASSET:
					case UDBCommandCode.ASSIGN_PDA_LOGON_ASSET:
						if ((pda ? user.PDA_AssetID : user.PC_AssetID) != 0)
							continue;
						asset = ports.ForUser(user.LogonName, new HashSet<uint>(users.SelectMany(u => new[] { u.PC_AssetID, u.PDA_AssetID })));
						if (asset == 0)
							return Failed(ans, "No free port for " + user.LogonName);
						break;
				}
				if (pda)
					user.PDA_AssetID = asset;
				else
					user.PC_AssetID = asset;
			}
			return those.Select(u => new UDBOperation { UDBCommand = UDBCommandCode.UPDATE_USER, SiteID = siteId, user_id = u.UserID, group_id = u.AccessGroupId, Users = { u } }).ToArray();
		}

		private static UDBOperation Failed(UDBOperation ans, string msg)
		{
			ans.status_code = 1;
			ans.status_msg = msg;
			return ans;
		}
	}
}
