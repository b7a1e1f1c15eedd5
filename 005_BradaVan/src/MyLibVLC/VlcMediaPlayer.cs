using System;

namespace MyLibVLC
{
    class VlcMediaPlayer : IDisposable
    {
        internal IntPtr Handle;
        private IntPtr drawable;
        /// <summary>
        /// These flags follow only calls made through this class and never query libVLC, so a
        /// stream that ends on its own leaves them set.
        /// </summary>
        private bool playing;
        private bool paused;

        /// <summary>
        /// Creates a new media player to play media
        /// </summary>
        /// <param name="media">Media to be played</param>
        public VlcMediaPlayer(VlcMedia media)
        {
            Handle = LibVlc.libvlc_media_player_new_from_media(media.Handle);

            //   if the instance couldn't be created..
            if (Handle == System.IntPtr.Zero)
                throw new VlcException();
        }

        /// <summary>
        /// Releases the resources of the media player
        /// </summary>
        public void Dispose()
        {
            LibVlc.libvlc_media_player_release(Handle);
        }

        /// <summary>
        /// Gets or sets the drawable.
        /// </summary>
        /// <value>The drawable.</value>
        public IntPtr Drawable
        {
            get
            {
                return drawable;
            }

            set
            {
                // Set the window before Play so video draws into it.
                LibVlc.libvlc_media_player_set_hwnd(Handle, value);
                drawable = value;
            }
        }

        public VlcMedia Media
        {
            set
            {
                // A null value throws here, before libVLC is called.
                LibVlc.libvlc_media_player_set_media(Handle, value.Handle);
            }
            get
            {
                // Each get returns a new wrapper whose Dispose releases the media handle.
                IntPtr mediaHandle = LibVlc.libvlc_media_player_get_media(Handle);
                if (mediaHandle == IntPtr.Zero)
                    return null;//   if the media handle isn't valid..

                return new VlcMedia(mediaHandle);
            }
        }

        /// <summary>
        /// IsPlaying, IsPaused and IsStopped are exclusive: exactly one is true.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return (playing && !paused);
            }
        }

        public bool IsPaused
        {
            get
            {
                return (playing && paused);
            }
        }

        public bool IsStopped
        {
            get
            {
                return (!playing);
            }
        }

        /// <summary>
        /// Plays the media player if there's any media assigned to it
        /// </summary>
        public void Play()
        {
            // On failure the flags keep their previous values.
            if (LibVlc.libvlc_media_player_play(Handle) == -1)
                throw new VlcException();
            playing = true;
            paused = false;
        }

        /// <summary>
        /// Pauses the media player if its currently playing
        /// </summary>
        public void Pause()
        {
            LibVlc.libvlc_media_player_pause(Handle);
            // libVLC toggles pause; the flag flips only while playing, so a stopped player never
            // reads as paused.
            if (playing)
                paused = !paused;

        }

        /// <summary>
        /// Stops media player if there's any media opened to it
        /// </summary>
        public void Stop()
        {
            LibVlc.libvlc_media_player_stop(Handle);
            playing = false;
            paused = false;
        }
    }
}
