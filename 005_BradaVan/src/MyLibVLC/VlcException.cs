/*
 * Exception whose message is the LibVLC error text read at construction, or a fixed fallback text
 * when no error is set.
 */
using System;
using System.Runtime.InteropServices;

namespace MyLibVLC
{
    class VlcException : Exception
    {
        protected string _err;

        public VlcException()
        {
            IntPtr pstr = LibVlc.libvlc_errmsg();

            _err = pstr == System.IntPtr.Zero ? "VLC Exception" : Marshal.PtrToStringAuto(pstr);
        }
        public override string Message
        {
            get { return _err; }
        }
    }
}
