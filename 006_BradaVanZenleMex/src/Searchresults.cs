/*
 * Classes mirroring the XML that Nominatim returns for a search, in the shape XmlSerializer reads.
 * The root searchresults element carries attributes describing the query. It holds repeated place
 * elements, and each one's attributes describe one match.
 */
using System.Xml.Serialization;

namespace BradaVan.ZenleMex
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class searchresults
    {
        /// <summary>
        /// Each place element sits directly under the root with no wrapper; if there are none the
        /// array stays null.
        /// </summary>
        [XmlElement("place")]
        public searchresultsPlace[] place { get; set; }

        [XmlAttribute()]
        public string timestamp { get; set; }

        [XmlAttribute]
        public string attribution { get; set; }

        [XmlAttribute]
        public string querystring { get; set; }

        [XmlAttribute]
        public string exclude_place_ids { get; set; }

        [XmlAttribute]
        public string more_url { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class searchresultsPlace
    {
        [XmlAttribute]
        public uint place_id { get; set; }

        [XmlAttribute]
        public string osm_type { get; set; }

        [XmlAttribute]
        public ulong osm_id { get; set; }

        /// <summary>
        /// Ranks are read as bytes, so a value outside 0 to 255 makes deserialization throw.
        /// </summary>
        [XmlAttribute]
        public byte place_rank { get; set; }

        [XmlAttribute]
        public byte address_rank { get; set; }

        [XmlAttribute]
        public string boundingbox { get; set; }

        /// <summary>
        /// XmlSerializer parses numbers in a culture-independent format, so "48.85" reads the same
        /// on any machine.
        /// </summary>
        [XmlAttribute]
        public double lat { get; set; }

        [XmlAttribute]
        public double lon { get; set; }

        [XmlAttribute]
        public string display_name { get; set; }

        /// <summary>
        /// "class" is a C# keyword, so the XML attribute is mapped to a property with another name.
        /// </summary>
        [XmlAttribute("class")]
        public string class_name { get; set; }

        [XmlAttribute]
        public string type { get; set; }

        [XmlAttribute]
        public decimal importance { get; set; }
    }
}
