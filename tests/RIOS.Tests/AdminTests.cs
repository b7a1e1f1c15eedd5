using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using bradavan.rios.config;
using bradavan.rios.udb;
using BradaVan.Global.Databases;
using BradaVan.RIOS.CHW.ClientConfig;
using PELDATRA.Admin;
using Xunit;

namespace RIOS.Tests
{
	// SiteListModel and RIOSUsersModel hold WPF windows as fields, so they cannot load under Mono;
	// the profile export/import they call is tested here.
	public class AdminTests
	{
		// A self-signed client certificate (CN=user1) with its key, PKCS#12 under the password "pw".
		static readonly byte[] ClientPfx = Convert.FromBase64String("MIIESwIBAzCCBBUGCSqGSIb3DQEHAaCCBAYEggQCMIID/jCCAh4GCSqGSIb3DQEHBqCCAg8wggILAgEAMIICBAYJKoZIhvcNAQcBMBsGCiqGSIb3DQEMAQMwDQQIV5GB6zMb0tMCAQGAggHYE57TCm/kh/u691oWdZs7fTzGXxSs08ZUwa5a4dgFwyM9wvKfqci/U7UkrPwGyXXzgvVHUlaH+a8v8Bkd1o5ZZSdaOlBsyDmap0mo50dbjKifhA5Sjt2tQcSKWMNEDFU1/8LGuXvHDpyY8CenSO1Pt9xEClHZ+ip1IWjScTbUSb3vu9pB0EI87LUJNnn3iILBIT66YxAGKQhtMZilh91VOEHXFxjtGXzGo9tUIQ9fnHwj2jp3Qs8wigCPzLj4GCYnLbwxVl5qT23yWaJDr+7sTssczSQRRFLHJgfGWWXZk5LvhRTXFi+s10PjA3PaWB5txYgpI8mZWPzvRtLGSqRYtJ+POpTN+zyt5gNmLthn8h6j6/1ckI0+cDeIAE3XHt77NZ1IRQ/W5lqi0D+vkZzoBcArtfZOrgsC4Ee/L8F0hlsDu60ZAZWYCJqilMTIMQCk07DMtZaVxzzQOxlt5oZwt2x1xHSY17mHdMu70T/uBQg0IxcnlcwhP8UfyYJ8oVhM0Nhj3c5RkxelWiApaRl5rJWLSGrPb2S3ky8gAjH8WLYdhm4b7zzEfk88fif+JLRPlD8W6OZY1TcbSlFRPYjJhe+K1Kcs4VKlqpuH2JcLj3pLBsG3wm68xDCCAdgGCSqGSIb3DQEHAaCCAckEggHFMIIBwTCCAb0GCyqGSIb3DQEMCgECoIIBhTCCAYEwGwYKKoZIhvcNAQwBAzANBAgG4w9QLqJRFwIBAQSCAWDcTYwUvPrs0eo8ppZiLwRvi7rnnfTGdksrPlEK9tKZQurVedZ4DVDaYlJn0AQ1IRlnejVa0j7ea+URJe8xcwI3jex3rUqWNgIORURcbCk26WD9A3fttvx/cMdj38cLHtT1V+6O+VyXJdSAYHoeiiBKAG8fWnsemI87xNnjdLdgearpMAk0OYJxOeYfJsL3+L9x3RVocmv12QKcsCkoYDoaKj4Q0NzHdeDQlO0jWkb20ms+x2XDfxFJCHvbKKAPFq74WIIwiLzqRR0f4s9dLI51hksEk6MMzNPcSK5+An2UIkM/F3FcX8tjlOWzRj65T5R3rXuDPnDAqrRjjs/PbSym1ICh3EroCFU7z4w2wXPV8ut8j8KdVUhPcMRYWu9X9gN5xpC/KbZD5PLZNgBI+ZE0AprBOJLvCUA14dfOQ61dxfUVMZaNOlOW6+ZYAzbjMP8tIfavHxwl55S/5k1YE3aTMSUwIwYJKoZIhvcNAQkVMRYEFPnto6ZA7wCWwLNmUHaqNvLPw5yiMC0wITAJBgUrDgMCGgUABBTJPb04brIgOQDt5Ck/+B3JymW3/QQI7HZ1gITN6Xw=");

		static RIOSSiteList Sites()
		{
			var list = new RIOSSiteList { logonSiteID = 2, NumSites = 2, profileName = "t" };
			list.siteList.Add(new RIOSLiteSite { siteID = 2, siteName = "North", siteIP = "127.0.0.1", sitePort = 5915 });
			list.siteList.Add(new RIOSLiteSite { siteID = 3, siteName = "South", siteIP = "127.0.0.1", sitePort = 5916 });
			return list;
		}

		static string Export(bool encrypt)
		{
			var user = new RIOSUserRecord { LogonName = "user1", Client_Cert = ClientPfx, Client_Cert_Name = "user1.pfx" };
			string file = Path.GetTempFileName();
			var rsp = RIOSProfileImporter.CreateRIOSUserProfile(file, "pw", user, Sites(), new byte[] { 1 }, "ca", encrypt);
			new RIOSProfileImporter().SaveRspFile(file, rsp);
			return file;
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ExportedProfileImportsTheSameSites(bool encrypt)
		{
			string file = Export(encrypt);
			try
			{
				RIOSSiteList sites;
				string error;
				var profile = RIOSProfileImporter.ImportRSPFile(file, "pw", out sites, out error);
				Assert.Equal("user1", profile.ProfileName);
				Assert.Equal(new[] { "North", "South" }, sites.siteList.ConvertAll(s => s.siteName));
				Assert.Equal(new[] { 5915u, 5916u }, sites.siteList.ConvertAll(s => s.sitePort));
				Assert.Equal(new[] { true, false }, sites.siteList.ConvertAll(s => s.isLogonSite));
				Assert.All(sites.siteList, s => Assert.Equal("user1", s.clientName));
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void WrongSecurityCodeGivesNoProfileAndNoSites()
		{
			string file = Export(true);
			try
			{
				RIOSSiteList sites;
				string error;
				Assert.Null(RIOSProfileImporter.ImportRSPFile(file, "nope", out sites, out error));
				Assert.Null(sites);
				Assert.NotEqual("", error);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void LdapTestReportsAnUnreachableServer()
		{
			var ldap = new LDAPClient(new ADServiceConfig { IPAddress = "127.0.0.1:1", RootDN = "DC=rios,DC=test", Username = "u", Password = "p" });
			Assert.Equal(-1, ldap.TestConnection());
			Assert.False(string.IsNullOrEmpty(ldap.LastError));
		}

		[Fact]
		public void SipModeComesFromSipModeOrElseLoadSip()
		{
			var sip = new ServerSIPConfigModel();
			sip.LoadParams(new Dictionary<string, string> { { "LoadSIP", "0" } });
			Assert.Equal(0, sip.SIP_Mode);
			sip.LoadParams(new Dictionary<string, string> { { "LoadSIP", "yes" } });
			Assert.Equal(2, sip.SIP_Mode);
			sip.LoadParams(new Dictionary<string, string> { { "LoadSIP", "yes" }, { "SIP_Mode", "1" } });
			Assert.Equal(1, sip.SIP_Mode);
		}

		[Fact]
		public void GlobalMutexOnAnUnreachableDatabaseThrows()
		{
			Assert.ThrowsAny<Exception>(() => new GlobalDatabaseMutex(new SqlConnection("Data Source=127.0.0.1,1;Connect Timeout=1"), "job", TimeSpan.FromSeconds(1)));
		}
	}
}
