using System.Security.Cryptography;

namespace BradaVan.Global.Crypto
{
	public static class RSAUtils
	{
		public static byte[] RSAEncrypt(byte[] data, RSAParameters key, bool doOaepPadding)
		{
			using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
			{
				rsa.ImportParameters(key);
				return rsa.Encrypt(data, doOaepPadding);
			}
		}

		public static byte[] RSADecrypt(byte[] data, RSAParameters key, bool doOaepPadding)
		{
			using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
			{
				rsa.ImportParameters(key);
				return rsa.Decrypt(data, doOaepPadding);
			}
		}
	}
}
