using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Reads user accounts from an LDAP / Active Directory server.
    /// </summary>
    public class LDAPClient
    {
        readonly ADServiceConfig mCfg;
        public string LastError { get; private set; }

        public LDAPClient(ADServiceConfig cfg)
        {
            mCfg = cfg;
        }

        DirectoryEntry Root()
        {
            string user = string.IsNullOrEmpty(mCfg.Domain) ? mCfg.Username : mCfg.Domain + "\\" + mCfg.Username;
            return new DirectoryEntry("LDAP://" + mCfg.IPAddress + "/" + mCfg.RootDN, user, mCfg.Password);
        }

        /// <summary>
        /// The users that are members of the group or container named by dn, each as a new user of
        /// the given group. Null on error (LastError says why).
        /// </summary>
        public List<RIOSUser> GetUsersByGroup(RIOSUserGroup group, string dn)
        {
            try
            {
                using (DirectoryEntry root = Root())
                using (DirectorySearcher ds = new DirectorySearcher(root))
                {
                    ds.Filter = "(&(objectCategory=person)(objectClass=user)(memberOf=" + dn + "))";
                    ds.PropertiesToLoad.Add("sAMAccountName");
                    ds.PropertiesToLoad.Add("displayName");
                    List<RIOSUser> list = new List<RIOSUser>();
                    foreach (SearchResult r in ds.FindAll())
                    {
                        string login = Prop(r, "sAMAccountName");
                        if (string.IsNullOrEmpty(login))
                            continue;
                        list.Add(new RIOSUser(login, Prop(r, "displayName") ?? login, group));
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Number of objects under the root DN, or -1 when the server cannot be queried.
        /// </summary>
        public int TestConnection()
        {
            try
            {
                using (DirectoryEntry root = Root())
                using (DirectorySearcher ds = new DirectorySearcher(root, "(objectClass=*)"))
                {
                    return ds.FindAll().Count;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return -1;
            }
        }

        static string Prop(SearchResult r, string name)
        {
            return r.Properties[name].Count > 0 ? r.Properties[name][0].ToString() : null;
        }
    }
}
