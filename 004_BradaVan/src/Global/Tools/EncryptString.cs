using System;

namespace BradaVan.Global.Tools
{
	/// <summary>
	/// Decrypts the maker's own hidden strings (BingMaps' built-in key). Their scheme and key are the
	/// maker's and are not part of this build, so nothing is decoded here: the call fails and the
	/// caller's error path runs; a private key works in its place.
	/// </summary>
	public class EncryptString
	{
		public string Decrypting(string cipherText, string password)
		{
			throw new NotSupportedException("The built-in key cannot be decrypted in this build; use a private key.");
		}
	}
}
