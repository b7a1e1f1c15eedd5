using System;
using System.Net;

namespace BradaVan.RIOS.CHWCommon.Utilities
{
    public class IPUtils
    {
        ///<summary>Check to see if an input string is a valid IP Address. Blank string is also considered valid</summary>
        public static Boolean IsValidIP(String addr)
        {
            IPAddress ipa;

            // An empty string counts as valid. A null string is not matched here, and TryParse
            // returns false for it.
            if (addr == "")
                return true;

            if (IPAddress.TryParse(addr,out ipa))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        ///<summary>Check to see if a string is a valid ip address or hostname</summary>
        public static Boolean IsValidAddress(String name)
        {

            // Accepts IPv4, IPv6 and DNS-style names; only names CheckHostName reports as Unknown,
            // such as an empty string or one with spaces, fail.
            if (Uri.CheckHostName(name) != UriHostNameType.Unknown )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
