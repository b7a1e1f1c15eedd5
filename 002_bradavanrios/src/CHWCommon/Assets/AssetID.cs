using System;

namespace BradaVan.RIOS.CHWCommon.Assets {
    /// <summary>
    /// A port on a site, packed as (siteID &lt;&lt; 16) | portNumber, the form the site server and the
    /// screen use ("CPPID"). Port 0 means no port.
    /// </summary>
    public class AssetID : IEquatable<AssetID> {
        public AssetID(uint cppid) {
            CPPID = cppid;
        }

        public AssetID(ushort siteID, ushort portNumber) : this(((uint)siteID << 16) | portNumber) {
        }

        public uint CPPID { get; }
        public ushort SiteID { get { return (ushort)(CPPID >> 16); } }
        public ushort PortNumber { get { return (ushort)(CPPID & 0xFFFF); } }
        /// <summary>The ID as shown where no asset name is known ("site.port").</summary>
        public string Name { get { return ToString(); } }

        public bool Equals(AssetID other) {
            return !ReferenceEquals(other, null) && other.CPPID == CPPID;
        }

        public override bool Equals(object obj) {
            return Equals(obj as AssetID);
        }

        public override int GetHashCode() {
            return (int)CPPID;
        }

        public static bool operator ==(AssetID a, AssetID b) {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(AssetID a, AssetID b) {
            return !(a == b);
        }

        public override string ToString() {
            return SiteID + "." + PortNumber;
        }
    } // AssetID
} // BradaVan.RIOS.CHWCommon.Assets
