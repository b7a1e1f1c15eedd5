using System.Security.Cryptography;
using System.Text;

namespace BradaVan.Global.Crypto
{
	/// <summary>AES-256-CBC with PKCS7 padding.</summary>
	public static class AesUtils
	{
		/// <summary>The 32-byte key: SHA-256 of the UTF-8 password.</summary>
		public static byte[] GetKeyFromPassword(string password)
		{
			using (SHA256 sha = SHA256.Create())
				return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
		}

		public static byte[] EncryptStringToBytes_Aes(byte[] plain, byte[] key, byte[] iv)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform t = aes.CreateEncryptor(key, iv))
				return t.TransformFinalBlock(plain, 0, plain.Length);
		}

		public static byte[] DecryptStringFromBytes_Aes(byte[] cipher, byte[] key, byte[] iv)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform t = aes.CreateDecryptor(key, iv))
				return t.TransformFinalBlock(cipher, 0, cipher.Length);
		}
	}
}
