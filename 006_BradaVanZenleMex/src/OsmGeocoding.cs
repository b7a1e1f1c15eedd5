/*
 * Turns a free-text address into candidate coordinates by querying a Nominatim search endpoint and
 * reading its XML reply. Geocode builds the query URL from Host, downloads the body and
 * deserializes it with the shared serializer. ReadResult then maps each returned place to an
 * SyGeoAddress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace BradaVan.ZenleMex
{
    public class OsmGeocoding
    {
        /// <summary>
        /// Built once and reused by every call, because constructing an XmlSerializer for a type is
        /// costly.
        /// </summary>
        private static readonly XmlSerializer OsmSerializer = new XmlSerializer(typeof(searchresults));

        /// <summary>Nominatim service root (its key is part of the path), settable for a local service.</summary>
        public static string Host = "https://nominatim.geo-service.example/YOUR_API_KEY";

        public static void Init()
        {
        }

        public static List<SyGeoAddress> Geocode(string address)
        {
            // Leading commas and spaces are dropped, so ", , Main St" is sent as "Main St".
            address = address.TrimStart(',', ' ');
            // EscapeDataString percent-encodes spaces and reserved characters so the whole address
            // stays one q value: "Main St" becomes "Main%20St".
            string requestUri = Host + "/nominatim/search.php?q=" + Uri.EscapeDataString(address) + "&format=xml";
            searchresults response = null;

            var request = WebRequest.Create(requestUri) as HttpWebRequest;
            if (request == null)
                return null;

            // Milliseconds, so the request gets three seconds.
            request.Timeout = 3000;

            using (var httpResponse = request.GetResponse() as HttpWebResponse)
            {
                // With no response or no stream, response stays null and ReadResult yields an
                // empty list.
                var stream = httpResponse?.GetResponseStream();
                if (stream != null)
                    using (var reader = XmlReader.Create(stream))
                        response = (searchresults)OsmSerializer.Deserialize(reader);
            }
            return ReadResult(response);
        }

        private static List<SyGeoAddress> ReadResult(searchresults result)
        {
            var rc = new List<SyGeoAddress>();
            // A null result or a reply with no place elements both give an empty list, not null.
            if (result?.place != null && result.place.Length > 0)
            {
                foreach (var place in result.place)
                {
                    var geo = new SyGeoAddress
                    {
                        Latitude = place.lat,
                        Longitude = place.lon,
                        Altitude = 1,
                        FormattedAddress = place.display_name
                    };
                    rc.Add(geo);
                }
            }
            return rc;
        }
    }
}
