using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BradaVan.Global.Tools;

namespace BradaVan.Global.Crypto
{
	/// <summary>Certificate names, files and the Windows certificate stores.</summary>
	public static class CertHelper
	{
		public static string ExtractCommonName(X509Certificate2 cert)
		{
			return cert.GetNameInfo(X509NameType.SimpleName, false);
		}

		public static string ExtractIssuerName(X509Certificate2 cert)
		{
			return cert.GetNameInfo(X509NameType.SimpleName, true);
		}

		/// <summary>Null when no file is given or it holds no certificate.</summary>
		public static X509Certificate2 GetCertFromFile(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return null;
			try
			{
				return new X509Certificate2(fileName);
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		/// <summary>The first certificate in the store whose common name is commonName, or null.</summary>
		public static X509Certificate2 GetCertFromStore(string commonName, StoreName storeName, StoreLocation location)
		{
			X509Store store = new X509Store(storeName, location);
			store.Open(OpenFlags.ReadOnly);
			try
			{
				foreach (X509Certificate2 cert in store.Certificates)
				{
					if (ExtractCommonName(cert) == commonName)
						return cert;
				}
				return null;
			}
			finally
			{
				store.Close();
			}
		}

		/// <summary>
		/// True when the store holds the certificate (same thumbprint). With attemptAutoInstall a
		/// missing one is added, and the result tells whether that worked.
		/// </summary>
		public static bool CertificateExists(X509Certificate2 cert, StoreName storeName, StoreLocation location, bool attemptAutoInstall = false)
		{
			X509Store store = new X509Store(storeName, location);
			store.Open(OpenFlags.ReadOnly);
			bool found = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false).Count > 0;
			store.Close();
			if (!found && attemptAutoInstall)
				return addCertToStore(cert, storeName, location);
			return found;
		}

		public static bool addCertToStore(X509Certificate2 cert, StoreName storeName, StoreLocation location)
		{
			try
			{
				X509Store store = new X509Store(storeName, location);
				store.Open(OpenFlags.ReadWrite);
				store.Add(cert);
				store.Close();
				return true;
			}
			catch (CryptographicException ex)
			{
				Log.WriteException("CertHelper", ex);
				return false;
			}
		}

		/// <summary>
		/// Adds the certificate with its private key, kept for the current user, to CurrentUser\My.
		/// Prompts of the key provider use owner as parent window.
		/// </summary>
		public static bool StoreClientCert(X509Certificate2 cert, string keyPassword, HandleRef owner)
		{
			X509Certificate2Extension.SetWindowForStore(System.IntPtr.Zero, owner);
			X509Certificate2 persisted = new X509Certificate2(cert.Export(X509ContentType.Pfx, keyPassword), keyPassword,
				X509KeyStorageFlags.UserKeySet | X509KeyStorageFlags.PersistKeySet);
			return addCertToStore(persisted, StoreName.My, StoreLocation.CurrentUser);
		}

		/// <summary>Keeps the certificate file as %AppData%\BradaVan\RIOSClient\&lt;common name&gt;.pfx.</summary>
		public static void SaveClientCert(X509Certificate2 cert, byte[] certData)
		{
			File.WriteAllBytes(BradaVanFolders.AppDataRiosClientFileName(ExtractCommonName(cert) + ".pfx"), certData);
		}
	}
}
