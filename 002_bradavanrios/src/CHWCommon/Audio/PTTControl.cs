using bradavan.rios.config;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace BradaVan.RIOS.CHWCommon.Audio {
    /// <summary>
    /// Push-to-talk: while down, captured audio goes to the logon site as audio blocks for the net
    /// (0 = whatever the console screen has selected, else the channel's net).
    /// </summary>
    public class PTTControl {
        readonly bool m_useNAudio;
        uint m_netId;

        public PTTControl(bool useNAudio) {
            m_useNAudio = useNAudio;
            CAC.AudioCaptured += CAC_AudioCaptured;
        }

        public AudioCaptureV2 CAC { get; } = new AudioCaptureV2();
        public AudioCaptureV2 CACInstantRecall { get { return CAC; } }
        public RIOSSiteClient LogonSiteClient { get; set; }

        /// <summary>
        /// Opens the devices: the configured primary input, and as output the endpoint deviceId if
        /// given, else the configured primary output.
        /// </summary>
        public void InitAudioClient(ClientAudioSettings settings, string deviceId, string deviceName) {
            if(!m_useNAudio) {
                return;
            }
            CAC.Init(settings.Sound_PrimaryInput, string.IsNullOrEmpty(deviceId) ? settings.Sound_PrimaryOutput_ID : deviceId);
        }

        /// <summary>Levels in percent: received audio, microphone, instant recall.</summary>
        public void changeVolumeLevelForPlayerAndRecorder(uint levelOne, uint levelTwo, uint levelThree) {
            CAC.Player.Volume = levelOne / 100f;
            CAC.RecorderVolume = levelTwo / 100f;
            CAC.PlayerInstantRecall.Volume = levelThree / 100f;
        }

        public void StartRecording() {
            m_netId = 0;
            CAC.StartCapture();
        }

        public void StopRecording() {
            CAC.StopCapture();
        }

        public void OnChannelPttDown(uint netId) {
            m_netId = netId;
            CAC.StartCapture();
        }

        public void OnChannelPttUp(uint netId) {
            CAC.StopCapture();
        }

        void CAC_AudioCaptured(byte[] ulaw) {
            LogonSiteClient?.SendAudioBlock(m_netId, ulaw);
        }
    } // PTTControl
} // BradaVan.RIOS.CHWCommon.Audio
