using System;
using System.Text;

namespace BradaVan.RIOS.CHWCommon.RSCP
{
    /// <summary>
    /// Reads the legacy record format: a long is 4 bytes little-endian, a string is ASCII ending in
    /// a NUL. Each read advances location and returns false, leaving it, if the data ends first.
    /// </summary>
    public static class SerializableData
    {
        public static bool GetLong(ref UInt32 value, byte[] data, ref Int32 location)
        {
            if (location < 0 || location + 4 > data.Length)
            {
                return false;
            }
            value = BitConverter.ToUInt32(data, location);
            location += 4;
            return true;
        }

        public static bool GetString(ref string value, byte[] data, ref Int32 location)
        {
            int end = location < 0 ? -1 : Array.IndexOf(data, (byte)0, location);
            if (end < 0)
            {
                return false;
            }
            value = Encoding.ASCII.GetString(data, location, end - location);
            location = end + 1;
            return true;
        }
    }
}
