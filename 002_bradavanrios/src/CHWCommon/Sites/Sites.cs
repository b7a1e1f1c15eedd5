using System;
using System.Collections.Generic;
using System.Linq;

using BradaVan.Global.Tools;
using System.Windows.Forms;

namespace BradaVan.RIOS.CHWCommon.Sites
{
	/// <summary>
	/// Database of sites configured in the package. This list is updated from the configuration server.
	/// </summary>
	public class AllSites
	{
		/// <summary>
		/// This Server's siteid (ids are not unique if site id is not set).
		/// </summary>
		public static int LogonSiteID { get; private set; }
		/// <summary>
		/// Keyed by site ID and shared process-wide. A site with an ID already present updates that
		/// entry instead of adding one.
		/// </summary>
		private static Dictionary<int, Site> m_allSites = new Dictionary<int, Site>();


		/// <summary>
		/// Adds or Updates a site in the database. If the site has the LogonSite schecked, LogonSiteID is set.
		/// </summary>
		/// <param name="siteName">Site name</param>
		/// <param name="ip">Site IP</param>
		/// <param name="siteID">Site ID</param>
		/// <param name="isLogonSite">Is it server's LogonSite</param>
		public static void UpdateOrAdd(string siteName, string ip, string oip, int siteID, bool isLogonSite, uint clr)
		{
			Site site;

			if (! m_allSites.TryGetValue(siteID, out site))
			{
				site = new Site();
				m_allSites.Add(siteID, site);
			}

			site.Update(siteName, ip, oip, siteID, isLogonSite, clr);

			// LogonSiteID only changes when a logon site is given. RemoveSite and Clear leave it
			// as it is.
			if (isLogonSite)
			{
				LogonSiteID = siteID;
			}
		}

		public static void UpdateOrAdd(bradavan.rios.config.RIOSLiteSite rs)
		{
			Site site;

			// siteID is a uint cast to int. Values above int.MaxValue become negative keys.
			if (!m_allSites.TryGetValue((int)rs.siteID, out site))
			{
				site = new Site();
				m_allSites.Add((int)rs.siteID, site);
			}

			site.Update(rs);

			if (rs.isLogonSite)
			{
				LogonSiteID = (int)rs.siteID;
			}
		}


		public static void RemoveSite(int siteID)
		{
			m_allSites.Remove(siteID);
		}

		/// <summary>
		/// Clears the site database.
		/// </summary>
		public static void Clear()
		{
			m_allSites.Clear();
		}

		/// <summary>
		/// Get the site name in the datbabase with the site id.
		/// </summary>
		/// <param name="siteID">Site ID</param>
		/// <returns>Site name if found, "<?>" if not</returns>
		public static string GetSiteName(int siteID)
		{
			Site site;
			if (m_allSites.TryGetValue(siteID, out site))
			{
				return site.Name;
			}
			// Placeholder name for an unknown ID.
			return "<?>";
		}

		/// <summary>
		/// Get the site ip in the datbabase with the site id.
		/// </summary>
		/// <param name="siteID">Site ID</param>
		/// <returns>Site IP if found, 0.0.0.0 if not</returns>
		public static string GetSiteIP(int siteID)
		{
			Site site;
			if (m_allSites.TryGetValue(siteID, out site))
			{
				return site.IP;
			}
			return "0.0.0.0";
		}

		public static string GetSiteOverrideIP(int siteID)
		{
			Site site;
			if (m_allSites.TryGetValue(siteID, out site))
			{
				return site.OverrideIP;
			}
			return "0.0.0.0";
		}

		public static Site GetSite(int siteID)
		{
			Site site;
			if (m_allSites.TryGetValue(siteID, out site))
			{
				return site;
			}
			return null;
		}

		public static Site LogonSite
		{
			get 
			{
				Site site;
				// Null when no site with LogonSiteID is present.
				m_allSites.TryGetValue(LogonSiteID, out site);
				return site;
			}
		}

		/// <summary>
		/// All sites on this server (which includes its own LogonSite site).
		/// </summary>
		public static Site[] Sites
		{
			get
			{
				// Returns a snapshot. Later adds and removes do not change an array already
				// returned.
				return m_allSites.Values.ToArray();
			}
		}
	}

	/// <summary>
	/// This class identifies a Site with am id, IP, LogonSite flag and access rights. 
	/// A differnt Sites Instance holds the list of all sites associated with the server.
	/// </summary>
	public class Site
	{
		public bool Connected { get; set; }

		/// <summary>
		/// This overload leaves SitePort and IsSelected at their earlier values.
		/// </summary>
		public void Update(string siteName, string ip, string oip, int siteID, bool isLogonSite, uint clr)
		{
			IP = ip;
			OverrideIP = oip;
			Name = siteName;
			SiteID = siteID;
			IsLogonSite = isLogonSite;
			Color = clr;
		}

		private uint Color;
		private bool IsSelected;

		public void Update(bradavan.rios.config.RIOSLiteSite pbsite)
		{
			IP = pbsite.siteIP;
			SitePort = pbsite.sitePort;
			Name = pbsite.siteName;
			SiteID = (int)pbsite.siteID;
			IsLogonSite = pbsite.isLogonSite;
			Color = pbsite.Color;
			IsSelected = pbsite.isActive;
			OverrideIP = pbsite.IPOverride;
		}

		public bradavan.rios.config.RIOSLiteSite ToPB()
		{
			return new bradavan.rios.config.RIOSLiteSite()
			{
				siteIP = IP,
				IPOverride = OverrideIP,
				siteName = Name,
				siteID = (uint)SiteID,
				isLogonSite = IsLogonSite,
				Color = Color,
				isActive = IsSelected,
				sitePort = SitePort,
			};
		}

		public void UpdatePortCount(int numPhysicalPorts, int numPorts)
		{
			NumPhysicalPorts = numPhysicalPorts;
			NumPorts = numPorts;
		}

		public void UpdateGroupRights(uint groupRightMask1, uint groupRightMask2)
		{
			// Only the first mask maps to GroupRight flags. The second is kept as a raw value.
			GroupRights = (GroupRight)groupRightMask1;
			GroupRights2 = groupRightMask2;
		}

		public void UpdatePortRights(PortRight[] portRights)
		{
			PortRights = portRights;
		}

		public bool HasPortRight(UInt16 portIndex, PortRight portRight)
		{
			// portIndex is 1-based. 0, or a value beyond PortRights, throws. PortRights must have
			// been set by UpdatePortRights first.
			return (PortRights[portIndex-1].HasFlag(portRight));
		}

		public bool HasGroupRight(GroupRight groupRight)
		{
			// HasFlag is true only when every bit in groupRight is set.
			return (GroupRights.HasFlag(groupRight));
		}

		public bool CanInitiateChat()
		{
			return (HasGroupRight(GroupRight.UR_INITIATE_CHAT));
		}


		///<summary>
		/// Site id, does not need to be unique, but it is required for business logic.
		/// </summary>	
		public int SiteID { get; private set; }

		///<summary>
		/// The IP Address for the site. Used to connect.
		/// </summary>	
		public string IP { get; private set; }
		public UInt32 SitePort { get; private set; }

		///<summary>
		/// The name of the site.
		/// </summary>	
		public string Name { get; private set; }

		///<summary>
		/// Whether ot not this is the Logon Site.
		/// </summary>	
		public bool IsLogonSite { get; private set; }

		///<summary>
		/// The owners of this site.
		/// </summary>	
		public bradavan.rios.udb.AccessRightsGroup AccessGroup { get; set; }

		/// <summary>
		/// Group rights for the user. (what they can do from the gui)
		/// </summary>
		public GroupRight GroupRights { get; private set; }
		public UInt32 GroupRights2 { get; private set; }

		/// <summary>
		/// Number of Physical ports in this site.
		/// </summary>
		public int NumPhysicalPorts { get; private set; }
		/// <summary>
		/// Total number of ports (including virtual ports) for this site.
		/// </summary>
		public int NumPorts { get; private set; }
		/// <summary>
		/// Port rights for all the ports in this site. port rights are arranged by the port index.
		/// </summary>
		public PortRight[] PortRights { get; private set; }

		/// <summary>
		/// Site specific base port for video.
		/// </summary>
		public int VideoBasePort { get; set; }

		/// <summary>
		/// Override ip address, used instead of IP when it is not empty.
		/// </summary>
		public string OverrideIP { get; private set; }

		/// <summary>
		/// Resolve the final IP address to use for things like RSCP and Video connection.
		/// </summary>
		public string ResolveIP()
		{
			// Only an exact empty string falls back to IP. A null OverrideIP is returned as it is.
			if (this.OverrideIP != "")
			{
				return OverrideIP;
			}
			else
			{
				return IP;
			}
		}
	}
}
