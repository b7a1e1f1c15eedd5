using System;

namespace MyLibVLC
{
    /// <summary>
    /// Represents a LibVLC session
    /// </summary>
    class VlcInstance : IDisposable
    {
        /// <summary>
        /// Never zero after construction; the constructor throws instead.
        /// </summary>
        internal IntPtr Handle;

        /// <summary>
        /// Creates a new instance of libvlc.
        /// </summary>
        /// <param name="args">Command-line style arguments</param>
        public VlcInstance(string[] args)
        {
            // args goes in as argc and argv, so a null array throws before libVLC is called.
            Handle = LibVlc.libvlc_new(args.Length, args);

            //   if the instance couldn't be created..
            if (Handle == System.IntPtr.Zero)
                throw new VlcException();
        }

        /// <summary>
        /// Releases the resources associated with the instance
        /// </summary>
        public void Dispose()
        {
            LibVlc.libvlc_release(Handle);
        }
    }
}
