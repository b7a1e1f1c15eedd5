/*
 * Packs a user's client certificate and site list into a protobuf profile and unpacks it again.
 * CreateRIOSUserProfile stamps each site with the user's logon name. It then stores the site list
 * either as plain protobuf (EncodingType 0) or, for EncodingType 1, encrypted with AES using a key
 * derived from the password and a random 16-byte IV; that IV is itself RSA-encrypted with the
 * client certificate's key. The import overloads reverse this: the file overload deserializes the
 * profile and hands it to the object overload, which opens the certificate with the same password
 * and recovers the site list. RspToBuffer and SaveRspFile write a profile out as protobuf bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ProtoBuf;
using BradaVan.Global.Crypto;
using BradaVan.Global.Tools;
using bradavan.rios.config;
using bradavan.rios.udb;

namespace BradaVan.RIOS.CHW.ClientConfig
{
	public class RIOSProfileImporter
	{
		/// <summary>
		/// Source tag for the Log calls here; the save and create paths pass their own tags
		/// instead.
		/// </summary>
		private static string ls = "RIOSProfileImporter";

		/// <summary>
		/// If the file can't be opened or parsed, the exception is swallowed and the method returns
		/// null with sitelist null and error empty; otherwise the result comes entirely from the
		/// object overload.
		/// </summary>
		public static RIOSUserProfile ImportRSPFile(string FileName, string KeyPassword, out RIOSSiteList sitelist, out string error)
		{
			sitelist = null;
			error = "";
			try
			{
				error = "";
				Log.WriteNormal(ls, $"Importing RSP File: {FileName}");
				FileStream fileStream = new FileStream(FileName, FileMode.Open);
				RIOSUserProfile _tmpProfile = Serializer.Deserialize<RIOSUserProfile>(fileStream);
				fileStream.Close();
				return ImportRSPFile(_tmpProfile, KeyPassword, out sitelist, out error);
			}
			catch (Exception)
			{
			}
			return null;
		}

		public static RIOSUserProfile ImportRSPFile(RIOSUserProfile pbRSP, string KeyPassword, out RIOSSiteList sitelist, out string error)
		{
			try
			{
				error = "";
				sitelist = null;
				byte[] rawData = pbRSP.ClientCert_Data;
				X509Certificate2Collection x509Certificate2Collection = new X509Certificate2Collection();
				// The password both unlocks the PKCS#12 data here and, for EncodingType 1, derives
				// the AES key. A wrong password therefore throws before any site list work, and
				// the outer catch returns null with the exception text in error.
				x509Certificate2Collection.Import(rawData, KeyPassword, X509KeyStorageFlags.Exportable);
				Log.WriteNormal(ls, $" Imported {x509Certificate2Collection.Count} certificates ");
				sitelist = null;
				// With no certificates the profile is still returned, with sitelist null and error
				// empty.
				if (x509Certificate2Collection.Count > 0)
				{
					// Only the first certificate is used; if it has no RSA private key,
					// GetRSAPrivateKey returns null, this call throws and the outer catch returns
					// null.
					RSAParameters rSAParameters = x509Certificate2Collection[0].GetRSAPrivateKey().ExportParameters(true);
					// Any EncodingType other than 1 is read as an unencrypted protobuf site list.
					if (pbRSP.EncodingType == 1)
					{
						byte[] iv = DecodeIV(pbRSP.encoded_iv, rSAParameters);
						byte[] key = AesUtils.GetKeyFromPassword(KeyPassword);
						// If AES decryption itself throws, the exception escapes DecodeSiteList
						// and the whole import returns null. Only a protobuf parse failure
						// produces the "Error Decoding SiteList" message while still returning the
						// profile.
						sitelist = DecodeSiteList(iv, key, pbRSP.sitelist_buffer);
						if (sitelist != null)
						{
							error = " Decoded Site List ";
						}
						else
						{
							error = $" Error Decoding SiteList RSP Encoding Type = {pbRSP.EncodingType}";
						}
						Log.WriteDebug(ls, error);
					}
					else
					{
						try
						{
							MemoryStream input = new MemoryStream(pbRSP.sitelist_buffer);
							// A parse failure here is logged, but the profile is still returned
							// with sitelist null and error empty.
							sitelist = Serializer.Deserialize<RIOSSiteList>(input);
						}
						catch (Exception ex)
						{
							Log.WriteError(ls, "Exception While Serializing RSP File.");
							Log.WriteError(ls, ex.ToString());
						}
					}
				}
				return pbRSP;
			}
			catch (Exception ex2)
			{
				error = ex2.ToString();
				Log.WriteError(ls, "Exception While Serializing RSP File.");
				Log.WriteError(ls, ex2.ToString());
			}
			sitelist = null;
			return null;
		}

		/// <summary>
		/// Reverses the RSA encryption of the IV done in CreateRIOSUserProfile, using the private
		/// key parameters taken from the client certificate.
		/// </summary>
		private static byte[] DecodeIV(byte[] encodedIV, RSAParameters parms)
		{
			return RSAUtils.RSADecrypt(encodedIV, parms, false);
		}

		/// <summary>
		/// Decryption runs outside the try, so its exceptions reach the caller; only
		/// deserialization errors are caught and turned into a null result.
		/// </summary>
		private static RIOSSiteList DecodeSiteList(byte[] iv, byte[] enckey, byte[] slbuf)
		{
			MemoryStream memoryStream = new MemoryStream(AesUtils.DecryptStringFromBytes_Aes(slbuf, enckey, iv));
			try
			{
				RIOSSiteList result = Serializer.Deserialize<RIOSSiteList>(memoryStream);
				return result;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// Serializes the site list to protobuf and AES-encrypts the bytes. Any failure is printed
		/// to the console and yields null, which CreateRIOSUserProfile stores as the buffer.
		/// </summary>
		private static byte[] EncodeSiteList(byte[] iv, byte[] enckey, RIOSSiteList sl)
		{
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				Serializer.Serialize(memoryStream, sl);
				byte[] result = AesUtils.EncryptStringToBytes_Aes(memoryStream.ToArray(), enckey, iv);
				return result;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// FileMode.Create replaces an existing file; write errors are logged under "RSP" rather
		/// than thrown.
		/// </summary>
		public bool SaveRspFile(string FileName, RIOSUserProfile rsp)
		{
			try
			{
				FileStream fileStream = new FileStream(FileName, FileMode.Create);
				byte[] array = RspToBuffer(rsp);
				fileStream.Write(array, 0, array.Length);
				fileStream.Close();
			}
			catch (Exception ex)
			{
				Log.WriteException("RSP", ex);
			}
			return false;
		}

		/// <summary>
		/// FileName appears only in the log message; the profile is built in memory and not written
		/// to disk. The sites in gSiteList are modified in place.
		/// </summary>
		public static RIOSUserProfile CreateRIOSUserProfile(string FileName, string KeyPassword, RIOSUserRecord urec, RIOSSiteList gSiteList, byte[] CACertData, string CACertName, bool encryptSites)
		{
			try
			{
				foreach (RIOSLiteSite site in gSiteList.siteList)
				{
					site.VPNType = site.VPNType;
					site.clientName = urec.LogonName;
					site.sitePort = site.sitePort;
					// The PIN is cleared on every site before export.
					site.riosPin = "";
					// Only sites whose siteID equals logonSiteID become active and the logon site.
					// For example, with logonSiteID 3 and sites 1, 3 and 5, site 3 gets both flags
					// true and sites 1 and 5 get false.
					site.isActive = site.siteID == gSiteList.logonSiteID;
					site.isLogonSite = site.siteID == gSiteList.logonSiteID;
				}
				Log.WriteNormal(ls, $"Exporting RSP File: {FileName}");
				RIOSUserProfile rIOSUserProfile = new RIOSUserProfile();
				rIOSUserProfile.EncodingType = (uint)(encryptSites ? 1 : 0);
				rIOSUserProfile.ProfileName = urec.LogonName;
				rIOSUserProfile.ProfileVersion = 2u;
				rIOSUserProfile.CACert_Data = CACertData;
				rIOSUserProfile.CACert_Name = "RIOS_CA.crt";
				rIOSUserProfile.ClientCert_Data = urec.Client_Cert;
				rIOSUserProfile.ClientCert_Name = urec.Client_Cert_Name;
				if (encryptSites)
				{
					// Opening the certificate throws on a wrong password, and the catch turns that
					// into a null result.
					X509Certificate2 x509Certificate = new X509Certificate2(urec.Client_Cert, KeyPassword);
					RSAParameters rSAParameters = x509Certificate.GetRSAPrivateKey().ExportParameters(true);
					// A fresh random IV is made for each export and stored only in RSA-encrypted
					// form, so reading the site list back needs the certificate's private key as
					// well as the password.
					byte[] iv = new byte[16];
					using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
					{
						rng.GetBytes(iv);
					}
					rIOSUserProfile.encoded_iv = RSAUtils.RSAEncrypt(iv, rSAParameters, false);
					byte[] key = AesUtils.GetKeyFromPassword(KeyPassword);
					rIOSUserProfile.sitelist_buffer = EncodeSiteList(iv, key, gSiteList);
				}
				else
				{
					MemoryStream memoryStream = new MemoryStream();
					Serializer.Serialize(memoryStream, gSiteList);
					rIOSUserProfile.sitelist_buffer = memoryStream.ToArray();
					// Import reads encoded_iv only for EncodingType 1, so here it is just filled
					// with a 16-byte array.
					rIOSUserProfile.encoded_iv = new byte[16];
				}
				return rIOSUserProfile;
			}
			catch (Exception ex)
			{
				Log.WriteException("ExportUserProfile", ex);
			}
			return null;
		}

		/// <summary>
		/// Serializes the whole profile, including certificates and the site list buffer, to
		/// protobuf bytes.
		/// </summary>
		public byte[] RspToBuffer(RIOSUserProfile rsp)
		{
			MemoryStream memoryStream = new MemoryStream();
			Serializer.Serialize(memoryStream, rsp);
			byte[] result = memoryStream.ToArray();
			return result;
		}
	}
}
