using System;

namespace MyLibVLC
{
    class VlcMedia : IDisposable
    {
        internal IntPtr Handle;

        /// <summary>
        /// Creates a new media from a location
        /// </summary>
        /// <param name="instance">Instance of libvlc this has been loaded on</param>
        /// <param name="url">The media url</param>
        public VlcMedia(VlcInstance instance, string url)
        {
            // url is a location with a scheme, not a bare file path.
            Handle = LibVlc.libvlc_media_new_location(instance.Handle, url);

            //   if the instance couldn't be created..
            if (Handle == System.IntPtr.Zero)
                throw new VlcException();
        }

        /// <summary>
        /// Used internally to store media
        /// </summary>
        /// <param name="handle">handle to a libvlc media object</param>
        internal VlcMedia(IntPtr handle)
        {
            // Wraps an existing handle without a zero check; Dispose releases it, so this wrapper
            // holds one reference.
            Handle = handle;
        }

        /// <summary>
        /// Releases the resources of the media
        /// </summary>
        public void Dispose()
        {
            LibVlc.libvlc_media_release(Handle);
        }

        internal void WriteToFile(string fileName)
        {
            // Transcodes to WMV2 at 1024 kb/s, shows the stream and also writes it to a file in a
            // PS mux.
            string sout = "::sout=#transcode{vcodec=WMV2,vb=1024,scale=1}:duplicate{dst=display,dst=std{access=file,mux=ps,dst=\"" + fileName + "\"}}";

            LibVlc.libvlc_media_add_option(Handle, sout);
        }
    }
}
