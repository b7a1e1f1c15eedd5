using System;
using System.Security.Cryptography;
using System.Text;

namespace BradaVan.Global.Tools
{
	/// <summary>
	/// Password-based string decryption: base64 of (16-byte salt, AES-CBC cipher text), with key
	/// and IV derived from the password and salt by PBKDF2 (1000 rounds).
	/// </summary>
	public class EncryptString
	{
		public string Decrypting(string cipherText, string password)
		{
			byte[] data = Convert.FromBase64String(cipherText);
			byte[] salt = new byte[16];
			Array.Copy(data, salt, 16);
			using (var kdf = new Rfc2898DeriveBytes(password, salt, 1000))
			using (var aes = Aes.Create())
			{
				aes.Key = kdf.GetBytes(32);
				aes.IV = kdf.GetBytes(16);
				using (var dec = aes.CreateDecryptor())
					return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 16, data.Length - 16));
			}
		}
	}
}
