using System;

namespace BradaVan.RIOS.CHWCommon.STP
{
    public class STPGlobal
    {
        /// <summary>
        /// set the version value to identify the ICD as the use of protocol
        /// </summary>
        public static Int32 Version = 0;
    }
}
