/*
 * Converts between byte buffers and marshaled structures, 16- and 32-bit integers, and ASCII
 * strings. Structure conversions copy through a temporary block of unmanaged memory so the
 * struct's marshaling layout decides the byte image, and each such method frees its block before
 * returning. The integer writers always store bytes little-endian, while the integer readers use
 * Marshal's machine byte order. The offset overloads let several values be packed into or read out
 * of one buffer at chosen positions.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class MarshalUtils
    {

        /// <summary>
        /// Shared encoder for ToByteArray and StrFromBuffer; characters outside ASCII are replaced
        /// with '?' when encoding.
        /// </summary>
        public static ASCIIEncoding AsciiEnc = new ASCIIEncoding();

        public static byte[] StructureToByteArray(Object obj)
        {
            // Marshal.SizeOf gives the unmanaged layout size, which can differ from the managed
            // size.
            int len = Marshal.SizeOf(obj);


            byte[] arr = new byte[len];


            IntPtr ptr = Marshal.AllocHGlobal(len);


            // false because the freshly allocated block holds no earlier structure whose fields
            // would need freeing.
            Marshal.StructureToPtr(obj, ptr, false);


            Marshal.Copy(ptr, arr, 0, len);


            Marshal.FreeHGlobal(ptr);
            return arr;


        }

        /// <summary>
        /// Writes the struct's bytes into the caller's array starting at offset and returns that
        /// same array; Marshal.Copy throws if offset plus the struct size runs past its end.
        /// </summary>
        public static byte[] StructureToByteArray(Object obj, byte[] bytearray, int offset)
        {
            int len = Marshal.SizeOf(obj);


            IntPtr ptr = Marshal.AllocHGlobal(len);

            Marshal.StructureToPtr(obj, ptr, false);

            Marshal.Copy(ptr, bytearray, offset, len);

            Marshal.FreeHGlobal(ptr);
            return bytearray;
        }



        public static void ByteArrayToStructure(byte[] bytearray, ref Object obj)
        {
            ByteArrayToStructureExt(bytearray, 0, ref obj);
        }

        public static void ByteArrayToStructureExt(byte[] bytearray, int offset, ref Object obj)
        {
            // obj is used only for its size and type; its current field values are ignored.
            int len = Marshal.SizeOf(obj);
            IntPtr i = Marshal.AllocHGlobal(len);
            Marshal.Copy(bytearray, offset, i, len);
            // Replaces the caller's reference with a new boxed instance built from the copied
            // bytes.
            obj = Marshal.PtrToStructure(i, obj.GetType());
            Marshal.FreeHGlobal(i);

        }

        public static int Int32FromBytes(byte[] bytearray, int offset)
        {

            IntPtr i = Marshal.AllocHGlobal(4);
            Marshal.Copy(bytearray, offset, i, 4);
            // Reads in machine byte order, so on a little-endian host bytes 01 00 00 00 give 1,
            // matching what Int32ToBytes writes.
            int retval = Marshal.ReadInt32(i);
            Marshal.FreeHGlobal(i);

            return retval;
        }

        public static int Int32FromBytes(byte[] bytearray)
        {
            return Int32FromBytes(bytearray, 0);
        }

    

        public static short Int16FromBytes(byte[] bytearray, int offset)
        {
            IntPtr i = Marshal.AllocHGlobal(2);
            Marshal.Copy(bytearray, offset, i, 2);
            short retval = Marshal.ReadInt16(i);
            Marshal.FreeHGlobal(i);

            return retval;
        }

        public static short Int16FromBytes(byte[] bytearray)
        {
            return Int16FromBytes(bytearray, 0);
        }

        public static void Int32ToBytes(uint i32, byte[] bytearray, int offset)
        {
            // Least significant byte first: 0x12345678 becomes 78 56 34 12 at offset..offset+3.
            bytearray[offset] = (byte)((i32 & 0xff));
            bytearray[offset + 1] = (byte)((i32 >> 8) & 0xff);
            bytearray[offset + 2] = (byte)((i32 >> 16) & 0xff);
            bytearray[offset + 3] = (byte)((i32 >> 24) & 0xff);
        }


        public static void Int32ToBytes(uint i32, byte[] bytearray)
        {

            Int32ToBytes(i32, bytearray, 0);

        }

        public static void Int16ToBytes(ushort i16, byte[] bytearray, int offset)
        {
            // 0x1234 becomes 34 12 at offset and offset+1.
            bytearray[offset] = (byte)((i16 & 0xff));
            bytearray[offset + 1] = (byte)((i16 >> 8) & 0xff);
        }

        public static void Int16ToBytes(ushort i16, byte[] bytearray)
        {

            Int16ToBytes(i16, bytearray, 0);

        }


        public static byte[] ToByteArray(String str)
        {
            return AsciiEnc.GetBytes(str);
        }

        public static String StrFromBuffer(byte[] buf, int offset, int len)
        {

            // len counts bytes, one character each; zero bytes are kept as '\0' characters, not
            // treated as a terminator.
            return AsciiEnc.GetString(buf, offset, len);
        }

    }
}
