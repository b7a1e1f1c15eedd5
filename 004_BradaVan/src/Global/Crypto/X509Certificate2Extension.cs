using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace BradaVan.Global.Crypto
{
	public static class X509Certificate2Extension
	{
		private const uint PP_CLIENT_HWND = 1;

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool CryptSetProvParam(IntPtr hProv, uint dwParam, ref IntPtr pbData, uint dwFlags);

		/// <summary>
		/// Makes owner the parent window of the PIN/password prompts of the crypto provider
		/// hProv (IntPtr.Zero: all providers). Windows only; elsewhere nothing is prompted.
		/// </summary>
		public static bool SetWindowForStore(IntPtr hProv, HandleRef owner)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return false;
			IntPtr hwnd = owner.Handle;
			return CryptSetProvParam(hProv, PP_CLIENT_HWND, ref hwnd, 0);
		}

		/// <summary>True when the enhanced key usage lists Smart Card Logon.</summary>
		public static bool UseForSmartCardLogin(this X509Certificate2 cert)
		{
			foreach (X509Extension ext in cert.Extensions)
			{
				X509EnhancedKeyUsageExtension eku = ext as X509EnhancedKeyUsageExtension;
				if (eku != null && eku.EnhancedKeyUsages["1.3.6.1.4.1.311.20.2.2"] != null)
					return true;
			}
			return false;
		}

		/// <summary>The key usage extension's flags, None when it has none.</summary>
		public static X509KeyUsageFlags GetKeyUsageFlags(this X509Certificate2 cert)
		{
			foreach (X509Extension ext in cert.Extensions)
			{
				X509KeyUsageExtension ku = ext as X509KeyUsageExtension;
				if (ku != null)
					return ku.KeyUsages;
			}
			return X509KeyUsageFlags.None;
		}
	}
}
