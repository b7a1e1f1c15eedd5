using System.Security.Cryptography;
using System.Text;

namespace BradaVan.Global.Crypto
{
	public static class Md5Hasher
	{
		/// <summary>The MD5 of the data as lower-case hex.</summary>
		public static string CalculateMD5Hash(byte[] data)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder sb = new StringBuilder();
				foreach (byte b in md5.ComputeHash(data))
					sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}
	}
}
