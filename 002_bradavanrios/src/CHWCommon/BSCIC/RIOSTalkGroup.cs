/*
 * Wraps one net's TBSCI_NetUpdate message together with its member ports, and derives the site ID
 * and a readable name from the raw message fields. The net ID holds the site in its upper 16 bits.
 * The name is a fixed byte array whose text ends at the first zero byte. The decoded length is
 * cached and reset whenever a new name is assigned. ToString gives display labels for
 * receive-group and LFD nets, and the stored name for every other net type.
 */
using BradaVan.RIOS.CHWCommon.BSCI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BradaVan.RIOS.CHWCommon.BSCIC
{
    public class RIOSTalkGroup
    {
        /// <summary>
        /// message to send to create a net on the RIOSSite
        /// </summary>
        public TBSCI_NetUpdate NetUpdate;
        /// <summary>
        /// members of the net
        /// </summary>
        public List<RIOSServerPort> Members;
        /// <summary>
        /// site ID extracted from NetUpdate.NetID
        /// </summary>
        public ushort SiteID
        {
            get
            {
                // The upper 16 bits of the net ID hold the site, so NetID 0x00030007 yields 3.
                return (ushort)(NetUpdate.NetID >> 16);
            }
        }
        public uint NetID
        {
            get { return NetUpdate.NetID; }
            set { NetUpdate.NetID = value; }
        }
        /// <summary>
        /// Cached length of the decoded name. -1 means it must be recomputed from NetUpdate.Name on
        /// the next read.
        /// </summary>
        int namelen = -1;
        public RIOSTalkGroup() {
            Members = new List<RIOSServerPort>();
            NetUpdate = new TBSCI_NetUpdate();
        }
        public RIOSTalkGroup(string newName, NET_TYPE ntype)
        {
            Members = new List<RIOSServerPort>();
            NetUpdate = new TBSCI_NetUpdate();
            NetUpdate.Type = (byte)ntype;
            NetName = newName;
        }
        /// <summary>
        /// Returns true if any member's full 32-bit port ID equals ID; the whole list is scanned.
        /// </summary>
        public bool PortInNet(uint ID)
        {
            bool pinNet = false;
            foreach (RIOSServerPort port in Members)
            {
                if (port.ID == ID)
                {
                    pinNet = true;
                }
            }

            return pinNet;
        }
        /// <summary>
        /// returns true if any of the members are ports from the given site
        /// </summary>
        /// <param name="aSiteID"></param>
        /// <returns></returns>
        public bool NetHasSitePorts(ushort aSiteID)
        {
            bool inNet = false;
            foreach (RIOSServerPort port in Members)
            {
                // Compares only the site half of each port ID, so port 0x00020009 matches site 2.
                if (((port.ID) >> 16) == aSiteID)
                {
                    inNet = true;
                    break;
                }
            }
            return inNet;
        }
        /// <summary>
        /// Gets/Sets the name in the encapsulated message
        /// </summary>
        public string NetName
        {
            get
            {
                if (namelen == -1)
                {
                    // Decodes the whole buffer once to find the first zero byte. For bytes
                    // "AB\0\0", namelen becomes 2 and the getter returns "AB". With no zero byte,
                    // the full array length is used.
                    string s = MarshalUtils.AsciiEnc.GetString(NetUpdate.Name, 0, NetUpdate.Name.Length);
                    namelen = s.IndexOf((char)0);
                    if (namelen > NetUpdate.Name.Length || namelen == -1)
                        namelen = NetUpdate.Name.Length;
                }
                return MarshalUtils.AsciiEnc.GetString(NetUpdate.Name, 0, namelen);
            }
            set
            {
                // Resetting namelen forces the next read to rescan the new byte array.
                NetUpdate.Name = MarshalUtils.ToByteArray(value);
                namelen = -1;
            }
        }

        public override string ToString()
        {
            string rs = "";
            NET_TYPE netType = (NET_TYPE)NetUpdate.Type;
            switch (netType)
            {
                case NET_TYPE.NT_RXGROUP:
                    // Receive-group labels come from the third name byte read as an ASCII digit,
                    // so a '2' there gives "Monitor 2".
                    byte ch = NetUpdate.Name[2];
                    rs = string.Format("Monitor {0}", ch - (byte)'0');
                    break;
                case NET_TYPE.NT_LFD:
                    rs = "PTT Group";
                    break;
                default:
                    rs = NetName;
                    break;
            }
            return rs;
        }


    }

}
