using System;
using BradaVan.Common.Audio.Codecs.XLaw;
using BradaVan.Common.Audio.Utils;
using BradaVan.Global.Tools;

namespace PELDATRA.Audio
{
    /// <summary>
    ///     Represents an object for handling single and dual audio channel processing and playback.
    /// </summary>
    public class AudioPlaybackController
    {
        #region Constants and Fields

        /// <summary>
        ///     For use in the logging facility.
        /// </summary>
        private static readonly LogSource LS = LogSource.CreateDefault();

        /// <summary>
        ///     Full dual-channel audio combiner.
        ///     <para>Used to combine two mono channels into one stereo channel.</para>
        /// </summary>
        private readonly AudioCombiner m_audioCombiner = new AudioCombiner();

        /// <summary>
        ///     The sample sink controller.
        /// </summary>
        private readonly Action<byte[]> m_sampleSink;
        #endregion

        #region C'tors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AudioPlaybackController" /> class.
        /// </summary>
        /// <param name="sampleSink">The sample sink.</param>
        public AudioPlaybackController(Action<byte[]> sampleSink)
        {
            m_sampleSink = sampleSink;
            m_audioCombiner.StereoAudioReady += M_audioCombiner_StereoAudioReady;
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///     Occurs when [stereo audio buffer ready].
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The <see cref="AudioCombinerEventArgs" /> instance containing the event data.</param>
        private void M_audioCombiner_StereoAudioReady(object sender, AudioCombinerEventArgs e)
        {
            byte[] decompressedbuffer;
            // Only the first Count bytes of the combined buffer are valid; the rest is trimmed
            // before decoding.
            MuLawDecoder.Decode(e.StereoAudioBuffer.GetSubset(0, e.Count), out decompressedbuffer);
            m_sampleSink(decompressedbuffer);
        }

        /// <summary>
        /// Both duplicates each mu-law byte into left and right; Left or Right goes through the
        /// combiner, which raises the stereo result later.
        /// </summary>
        public void ProcessAudioBuffer(byte[] audiobuffer, AudioChannel channel)
        {
            LS.WriteDebug(string.Format("Processing {0} bytes for channel '{1}'", audiobuffer.Length, channel));
            if (channel == AudioChannel.Both)
            {
                // Adding Stereo Support
                // Left & Right contain the same audio - just duplicate themn
                var outputbuffer = new byte[audiobuffer.Length * 2];
                // Stereo Data Layout = LEFT, RIGHT, LEFT, RIGHT, ...
                for (var i = 0; i < audiobuffer.Length; ++i)
                {
                    outputbuffer[i * 2] = audiobuffer[i]; //left
                    outputbuffer[i * 2 + 1] = audiobuffer[i]; //right
                }

                // Decompress our Audio
                byte[] decompressedbuffer;
                MuLawDecoder.Decode(outputbuffer, out decompressedbuffer);
                m_sampleSink(decompressedbuffer);
            }
            else
            {
                // Any value other than Right, Left included, maps to index 0.
                var channelidx = (channel == AudioChannel.Right ? 1 : 0);
                m_audioCombiner.ProcessAudio(channelidx, audiobuffer, 0, audiobuffer.Length);
            }
        }
        #endregion
    }
}
