using System;
using BradaVan.Common.Audio.Codecs.XLaw;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace BradaVan.RIOS.CHWCommon.Audio {
    /// <summary>
    /// Microphone capture (8 kHz, 16 bit, mono, 20 ms blocks) encoded to mu-law, and the stereo
    /// 16-bit players that incoming audio is written to.
    /// </summary>
    public class AudioCaptureV2 : IDisposable {
        /// <summary>Low nibble of an audio block's codec byte: which ear the audio belongs to.</summary>
        public enum TargetAudioType {
            Both = 0,
            Left = 1,
            Right = 2,
        }

        WaveInEvent m_waveIn;
        bool m_capturing;

        /// <summary>Raised with each captured block, mu-law encoded, while capturing.</summary>
        public event Action<byte[]> AudioCaptured;

        public AudioPlayer Player { get; } = new AudioPlayer();
        public AudioPlayer PlayerInstantRecall { get; } = new AudioPlayer();
        /// <summary>Capture gain, 1 = unchanged.</summary>
        public float RecorderVolume { get; set; } = 1f;

        /// <summary>
        /// Opens the input device whose name starts like inputName (empty: the default) and the output
        /// endpoint outputID (empty: the default).
        /// </summary>
        public void Init(string inputName, string outputID) {
            Dispose();
            int input = -1;
            for(int n = 0; !string.IsNullOrEmpty(inputName) && n < WaveInEvent.DeviceCount; n++) {
                string product = WaveInEvent.GetCapabilities(n).ProductName;
                if(inputName.StartsWith(product, StringComparison.OrdinalIgnoreCase) || product.StartsWith(inputName, StringComparison.OrdinalIgnoreCase)) {
                    input = n;
                    break;
                }
            }
            m_waveIn = new WaveInEvent { DeviceNumber = input, WaveFormat = new WaveFormat(8000, 16, 1), BufferMilliseconds = 20 };
            m_waveIn.DataAvailable += (s, e) => OnAudio(e.Buffer, e.BytesRecorded);
            m_waveIn.StartRecording();
            MMDeviceEnumerator devices = new MMDeviceEnumerator();
            MMDevice output = string.IsNullOrEmpty(outputID) ? devices.GetDefaultAudioEndpoint(DataFlow.Render, Role.Communications) : devices.GetDevice(outputID);
            Player.Open(output);
            PlayerInstantRecall.Open(output);
        }

        public void StartCapture() {
            m_capturing = true;
        }

        public void StopCapture() {
            m_capturing = false;
        }

        /// <summary>Applies the gain to a block of 16-bit samples and raises AudioCaptured with it mu-law encoded.</summary>
        public void OnAudio(byte[] pcm, int count) {
            if(!m_capturing) {
                return;
            }
            byte[] block = new byte[count];
            for(int i = 0; i + 1 < count; i += 2) {
                int s = (int)((short)(pcm[i] | (pcm[i + 1] << 8)) * RecorderVolume);
                s = Math.Max(short.MinValue, Math.Min(short.MaxValue, s));
                block[i] = (byte)s;
                block[i + 1] = (byte)(s >> 8);
            }
            AudioCaptured?.Invoke(MuLawEncoder.MuLawEncode(block));
        }

        public void Dispose() {
            m_waveIn?.Dispose();
            m_waveIn = null;
            Player.Close();
            PlayerInstantRecall.Close();
        }
    } // AudioCaptureV2

    /// <summary>Plays 8 kHz 16-bit stereo samples on an output device, at the player's own level.</summary>
    public class AudioPlayer {
        readonly BufferedWaveProvider m_buffer = new BufferedWaveProvider(new WaveFormat(8000, 16, 2)) { DiscardOnBufferOverflow = true };
        readonly VolumeSampleProvider m_gain;
        WasapiOut m_waveOut;

        public AudioPlayer() {
            m_gain = new VolumeSampleProvider(m_buffer.ToSampleProvider());
        }

        /// <summary>Gain on this player's samples (1 = unchanged); the device's master volume is left alone.</summary>
        public float Volume {
            get { return m_gain.Volume; }
            set { m_gain.Volume = value; }
        }

        internal void Open(MMDevice device) {
            m_waveOut = new WasapiOut(device, AudioClientShareMode.Shared, true, 60);
            m_waveOut.Init(m_gain, true);
            m_waveOut.Play();
        }

        internal void Close() {
            m_waveOut?.Dispose();
            m_waveOut = null;
            m_buffer.ClearBuffer();
        }

        public void PlayAudioSamples(byte[] samples) {
            if(m_waveOut != null) {
                m_buffer.AddSamples(samples, 0, samples.Length);
            }
        }
    } // AudioPlayer
} // BradaVan.RIOS.CHWCommon.Audio
