/*
 * Sends an address to the Google Geocoding JSON endpoint and turns the reply into a list of
 * SyGeoAddress values. Init must run first: Geocode reads the stored key configuration on every
 * call. That configuration decides whether the request carries no credentials, a plain API key, or
 * a client ID and channel followed by URL signing. The reply is deserialized into the
 * GoogleGeoCodeResponse type tree, and ReadResult copies each result's coordinates and formatted
 * address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Runtime.Serialization.Json;

namespace BradaVan.ZenleMex
{
    public static class GoogleGeocoding
    {
        /// <summary>
        /// Stays null until Init is called. Geocode dereferences it without a check, so calling
        /// Geocode earlier throws a NullReferenceException.
        /// </summary>
        private static GoogleMapsKeysConfig __gcConfig = null;

        /// <summary>Geocoding service host (scheme and authority), settable for a local service.</summary>
        public static string Host = "https://maps.googleapis.com";

        public static void Init(GoogleMapsKeysConfig gcConfig)
        {
            __gcConfig = gcConfig;
        }

        public static List<SyGeoAddress> Geocode(string address)
        {
            return Geocode(address, false);
        }

        public static List<SyGeoAddress> Geocode(string address, bool sensor)
        {
            // Leading commas and spaces are stripped, so ", Main St" becomes "Main St". The sensor
            // flag is written as "true" or "false". The address itself is not escaped on this
            // path.
            string requestUrl = string.Format(Host + "/maps/api/geocode/json?address={0}&sensor={1}",
                address.TrimStart(',', ' '), sensor.ToString().ToLower());
            if (__gcConfig.UseGoogleMapsKeyType != GoogleMapsKeyType.NoApiKey)
            {
                GoogleMapsKeyInfo key = __gcConfig.GetKey();
                if (__gcConfig.UseGoogleMapsKeyType == GoogleMapsKeyType.PrivateApiKey ||
                    __gcConfig.UseGoogleMapsKeyType == GoogleMapsKeyType.BradaVanApiKey)
                {
                    // Private and BradaVan key types append the key unsigned.
                    requestUrl = requestUrl + "&key=" + key.Key;
                }
                else
                {
                    requestUrl = requestUrl + "&client=" + key.ClientId + "&channel=" + key.Channel;
                    // Escaping happens before signing, so the signature is computed over the
                    // escaped URL text.
                    requestUrl = Uri.EscapeUriString(requestUrl);
                    requestUrl = __gcConfig.Sign(requestUrl, key.Key);
                }
            }

            DataContractJsonSerializer geoCodeData = new DataContractJsonSerializer(typeof(GoogleGeoCodeResponse));
            GoogleGeoCodeResponse responseData = new GoogleGeoCodeResponse();
            using (HttpWebResponse httpWebResponse = (System.Net.WebRequest.Create(requestUrl) as HttpWebRequest).GetResponse() as HttpWebResponse)
            {
                // The status field is deserialized but not checked here.
                responseData = (GoogleGeoCodeResponse)geoCodeData.ReadObject(httpWebResponse.GetResponseStream());
            }

            return ReadResult(responseData);
        }

        private static List<SyGeoAddress> ReadResult(GoogleGeoCodeResponse result)
        {
            List<SyGeoAddress> syGeoAddresses = new List<SyGeoAddress>();
            // A null or empty results array yields an empty list rather than null.
            if (result.results == null || result.results.Length == 0) return syGeoAddresses;
            foreach (results geoResult in result.results)
            {
                SyGeoAddress syGeoAddress = new SyGeoAddress();
                // Coordinates arrive as strings and are parsed with the invariant culture, so
                // "52.5" parses the same under any locale. Altitude is always set to 1.
                syGeoAddress.Latitude = double.Parse(geoResult.geometry.location.lat, CultureInfo.InvariantCulture);
                syGeoAddress.Longitude = double.Parse(geoResult.geometry.location.lng, CultureInfo.InvariantCulture);
                syGeoAddress.Altitude = 1;
                syGeoAddress.FormattedAddress = geoResult.formatted_address;
                syGeoAddresses.Add(syGeoAddress);
            }
            return syGeoAddresses;
        }
    }

    /// <summary>
    /// Property names match the JSON keys exactly, which is how DataContractJsonSerializer maps the
    /// reply onto these types.
    /// </summary>
    public class GoogleGeoCodeResponse
    {
        public string status { get; set; }
        public results[] results { get; set; }
    }

    public class results
    {
        public string formatted_address { get; set; }

        public geometry geometry { get; set; }

        public string[] types { get; set; }

        public address_component[] address_components { get; set; }
    }

    public class geometry
    {
        public string location_type { get; set; }

        public location location { get; set; }
    }
}
