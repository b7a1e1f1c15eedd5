/*
 * Builds display state for two secure-voice indicator slots, each with text, text colour and
 * background colour, from a stored SecureState object. setTransmitState picks the colours: white
 * on light green while transmitting with certain encryptor types, otherwise light green on black.
 * GetSecureStateImage and its private off-state helper fill both text slots from the encryptor
 * type, the secure-voice flag and, for some types, the transmit rate. Both return the first slot's
 * text. The constructor starts with a fresh SecureState and the non-transmitting colours.
 */
using System.Windows.Media;
using C = bradavan.rios.codan.SecureEncryptor_Type;

namespace PELDATRA.ControlHeads.CodanIP
{
    public class SecureStateIndicators
    {
        /// <summary>
        /// Brushes for the idle look. GreenBrush is LightGreen, the same colour used as the
        /// transmit background.
        /// </summary>
        private Brush BlackBrush = Brushes.Black;
        private Brush YellowBrush = Brushes.Yellow;
        private Brush GreenBrush = Brushes.LightGreen;
        private Brush BlueBrush = Brushes.Blue;

        public Brush SecState1TextColor { get; set; }
        public Brush SecState1BGColor { get; set; }

        public string SecState1Text { get; set; }
        public Brush SecState2TextColor { get; set; }
        public Brush SecState2BGColor { get; set; }
        public string SecState2Text { get; set; }


        public void setTransmitState(bool transmitting)
        {
            // The colours depend on the stored SecureState's encryptor, read through the C alias,
            // not on any state passed to GetSecureStateImage.
            switch (this.SecureState.VoiceEncryptor)
            {
                case C.CESCOMBO:    //       2!
                case C.CBC500:      //       8!
                case C.TEK3DES:     //      16!
                case C.TEK3DES_V2:  //      32!
                case C.AES256PVT:   //    4096!
                    // These five encryptor types switch to white text on light green while
                    // transmitting. Every other type keeps the idle colours whatever the flag.
                    if (transmitting)
                    {
                        this.SecState1TextColor = Brushes.White;
                        this.SecState1BGColor = Brushes.LightGreen;
                        this.SecState2TextColor = Brushes.White;
                        this.SecState2BGColor = Brushes.LightGreen;
                    }
                    else
                    {
                        this.SecState1TextColor = GreenBrush;
                        this.SecState1BGColor = BlackBrush;
                        this.SecState2TextColor = GreenBrush;
                        this.SecState2BGColor = BlackBrush;
                    }
                    break;
                default:
                    this.SecState1TextColor = GreenBrush;
                    this.SecState1BGColor = BlackBrush;
                    this.SecState2TextColor = GreenBrush;
                    this.SecState2BGColor = BlackBrush;
                    break;
            }
        }
        /// <summary>
        /// Read-only mirror of the stored state's standby flag.
        /// </summary>
        public bool IsStandby { get { return this.SecureState.CESStandbyMode; } }
       
        private class StateModeDesc
        {
            public string SwitchedOff;
            public string OnStandby;
            public string OnNotStandby;

            public StateModeDesc(string s1, string s2, string s3)
            {
                this.SwitchedOff = s1;
                this.OnStandby = s2;
                this.OnNotStandby = s3;
            }
        }

        public bradavan.rios.codan.CodanSecureState SecureState { get; set; }

        private enum SecureStateStatus
        {
            SwitchedOff,
            OnStandby,
            OnNotStandby
        };

        /// <summary>
        /// SecureState must exist before setTransmitState runs, since that method reads its
        /// VoiceEncryptor.
        /// </summary>
        public SecureStateIndicators()
        {
            this.SecureState = new bradavan.rios.codan.CodanSecureState();
            this.setTransmitState(false);
        }

        public string SecureStateTestImage
        {
            get
            {
                // Returns the same fixed resource path whatever the state.
                return "/RIOSClient;component/Resources/CodanIcons/Sec-CIVS-Clear.png";

            }
        }

        public string SecureRateText
        {
            get
            {
                // Maps the transmit rate to a short label; for example, RATE1K2 gives "1k2". Any
                // rate not listed gives an empty string.
                switch (this.SecureState.TxRate)
                {
                    case bradavan.rios.codan.SecureRate_Type.RATE600:
                        return "600";
                    case bradavan.rios.codan.SecureRate_Type.RATE480:
                        return "480";
                    case bradavan.rios.codan.SecureRate_Type.RATE300:
                        return "300";
                    case bradavan.rios.codan.SecureRate_Type.RATE1K2:
                        return "1k2";
                    case bradavan.rios.codan.SecureRate_Type.RATE2K4:
                        return "2k4";
                    default:
                        return "";
                }
            }
        }

        public string GetSecureStateImage(bradavan.rios.codan.CodanSecureState State)
        {
            // When secure voice is off, the off-state helper sets both slots instead, and its
            // result is returned.
            if (!State.IsSecureVoice) return GetSecureOffStateName(State);
            // Cleared first, so encryptor types with no case below, such as CBC500, leave both
            // slots empty.
            SecState1Text = "";
            SecState2Text = "";
            switch (State.VoiceEncryptor)
            {
                case C.CIVS:
                    // Global mode shows "Secure GP" whether or not the global PIN is in use.
                    // Otherwise the PIN flag chooses between "Secure 01P" and "Secure 01".
                    if (State.CESGlobalMode)
                    {
                        if (State.CESGlobalPinInUse)
                            SecState1Text = "Secure GP";
                        else
                            SecState1Text = "Secure GP";
                    }
                    else if (State.CESGlobalPinInUse)
                        SecState1Text = "Secure 01P";
                    else
                        SecState1Text = "Secure 01";
                    // Standby is read from the stored SecureState property, not from the State
                    // argument. Only the second slot's text differs between the branches; the
                    // colours are the same in both.
                    if (SecureState.CESStandbyMode)
                    {
                        SecState2Text = "standby";
                        SecState1TextColor = GreenBrush;
                        SecState1BGColor = BlackBrush;
                    }
                    else
                    {
                        SecState2Text = "";
                        SecState1TextColor = GreenBrush;
                        SecState1BGColor = BlackBrush;
                    }

                    break;
                case C.CESCOMBO:    //        2
                    SecState1Text = "TEK003";
                    // SecureRateText reads the stored SecureState, so the rate comes from it. For
                    // example, RATE2K4 shows "2k4" beside "TEK003".
                    SecState2Text = SecureRateText;
                    break;
                case C.AES256PVT:   //     4096
                    SecState1Text = "PVT1";
                    SecState2Text = SecureRateText;
                    break;
                case C.DV1:         //        8
                    SecState1Text = "(DV)";
                    SecState2Text = SecureRateText;
                    break;
                case C.DV2:         //       32
                    SecState1Text = "(DV)";
                    SecState2Text = SecureRateText;
                    break;
                case C.CLEAR:               //        4
                    SecState1Text = "CIVS";
                    SecState1Text = "";
                    break;
                case C.NONE:                //        0
                case C.ERROR:               //       16
                case C.CLEAR_SPEECH:        //          64
                case C.CLEAR_71A:           //         128
                case C.CBC40:               //         256
                case C.CBC56:               //         512
                case C.CBC93:               //        1024
                case C.CBC100:              //        2048
                    SecState1Text = "";
                    SecState2Text = "";
                    break;

            }
            // Only the first slot's text is returned; callers read the second slot through
            // SecState2Text.
            return SecState1Text;
        }



        private string GetSecureOffStateName(bradavan.rios.codan.CodanSecureState state)
        {
            // Both slots are reset, and only the first is set below, so slot two is always empty
            // for an off state.
            SecState1Text = "";
            SecState2Text = "";
            switch (state.VoiceEncryptor)
            {

                // With secure voice off, CESCOMBO, DV1 and AES256PVT show "Clear Voice", DV2 shows
                // "(DV) Off", and CLEAR shows "Clear".
                case C.CESCOMBO:    //        2
                case C.DV1://            8
                case C.AES256PVT:   //     4096
                    SecState1Text = "Clear Voice";
                    break;
                case C.DV2://           32
                    SecState1Text = "(DV) Off";
                    break;
                case C.CLEAR:
                    SecState1Text = "Clear";
                    break;
                case C.CIVS://           1
                case C.NONE:        //        0
                case C.ERROR:       //       16
                case C.CLEAR_SPEECH://       64
                case C.CLEAR_71A:   //      128
                case C.CBC40:       //      256
                case C.CBC56:       //      512
                case C.CBC93:       //     1024
                case C.CBC100:      //     2048
                    SecState1Text = "";
                    break;
                // Any other encryptor value also yields an empty label.
                default:
                    SecState1Text = "";
                    break;

            }
            return SecState1Text;
        }

    }
}
