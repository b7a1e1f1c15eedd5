using System;
using System.Security.Cryptography;
using System.Text;

namespace BradaVan.ZenleMex
{
    public class GoogleMapsKeyInfo
    {
        public string Key;
        public string ClientId;
        public string Channel;
    }

    public partial class GoogleMapsKeysConfig
    {
        /// <summary>The key set that UseGoogleMapsKeyType selects; for client ids Key is the signing secret.</summary>
        public GoogleMapsKeyInfo GetKey()
        {
            switch (UseGoogleMapsKeyType)
            {
                case GoogleMapsKeyType.BradaVanApiKey:
                    return new GoogleMapsKeyInfo { Key = SyTechsApiKey, Channel = SyTechsApiChannel };
                case GoogleMapsKeyType.PrivateApiKey:
                    return new GoogleMapsKeyInfo { Key = PrivateApiKey, Channel = PrivateApiChannel };
                case GoogleMapsKeyType.BradaVanClientId:
                    return new GoogleMapsKeyInfo { Key = BradaVanGoogleMapsKey, ClientId = BradaVanGoogleMapsClientId, Channel = BradaVanGoogleMapsChannel };
                case GoogleMapsKeyType.PrivateClientId:
                    return new GoogleMapsKeyInfo { Key = PrivateGoogleMapsKey, ClientId = PrivateGoogleMapsClientId, Channel = PrivateGoogleMapsChannel };
                default:
                    return new GoogleMapsKeyInfo();
            }
        }

        /// <summary>Google URL signing: HMAC-SHA1 of path and query with the URL-safe base64 secret, appended as &amp;signature=.</summary>
        public string Sign(string url, string key)
        {
            Uri uri = new Uri(url);
            byte[] secret = Convert.FromBase64String(key.Replace('-', '+').Replace('_', '/'));
            using (HMACSHA1 hmac = new HMACSHA1(secret))
            {
                byte[] hash = hmac.ComputeHash(Encoding.ASCII.GetBytes(uri.LocalPath + uri.Query));
                string signature = Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_');
                return url + "&signature=" + signature;
            }
        }
    }
}
