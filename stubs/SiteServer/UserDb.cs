// The user database (UDB module) of the stand-in site server (see SiteServer.cs): users and groups as
// clients add, change and delete them; logons are checked against it.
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

		/// <summary>Users given as "name:password" go in one group that may use the client.</summary>
		public UserDb(IEnumerable<string> userPasswordPairs)
		{
			groups.Add(new AccessRightsGroup { GroupId = 1, GroupName = "Users", CanUseRIOSClient = true });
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

		/// <summary>Carries out one UDB operation and gives the answer to send back, or null.</summary>
		public UDBOperation Handle(UDBOperation op, uint siteId)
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
					default:
						return null;
				}
			}
			return ans;
		}

		private static UDBOperation Failed(UDBOperation ans, string msg)
		{
			ans.status_code = 1;
			ans.status_msg = msg;
			return ans;
		}
	}
}
