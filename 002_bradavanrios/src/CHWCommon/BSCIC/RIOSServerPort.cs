using System;
using System.Collections.Generic;

namespace BradaVan.RIOS.CHWCommon.BSCIC
{
    /// <summary>
    /// One port of a site as the legacy client tables hold it: its packed ID (site in the high 16
    /// bits, port number in the low 16), what the CI updates say of it, and its net membership.
    /// </summary>
    public class RIOSServerPort
    {
        public uint ID;
        public ushort Type;
        public ushort Priority;
        public bool IsLocal = true;
        public bool InPTTState;
        public bool InTalkGroup;
        public string PortName = "";
        public string ProfileName = "";
        public string StreamName = "";
        public int ActiveState;
        public List<string> SubIDs = new List<string>();

        /// <summary>Raised by UpdateUI so a view showing the port can refresh it.</summary>
        public event EventHandler UIUpdateRequested;

        public void UpdateUI()
        {
            UIUpdateRequested?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", ID >> 16, ID & 0xFFFF);
        }
    }
}
