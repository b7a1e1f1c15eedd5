namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// List of Chief Dispatcher item ID numbers
    /// </summary>
    public enum CFGItemDef: uint
    {        
        /// <summary>
        /// Each setting's number is fixed because stored configuration and other components depend
        /// on it. Implicit members count up by one from the last explicit value, so inserting or
        /// reordering a line in a run shifts every later number in that run. Add new members at the
        /// end of a run, or give them an explicit value.
        /// </summary>
        CI_SCREEN_3DIGIT_ID = 0x010001, 				//5 digit screen
        /// <summary>
        /// Implicit values continue from the explicit one above: 0x010002 here, up to 0x010007 at
        /// the end of this run.
        /// </summary>
        CI_SCREEN_PORT_NAME,
        CI_PROFILE_NAME,
		CI_ORIGIN_FILENAME,
        CI_SCREEN_PROFILE_NAME,
        CI_SCREEN_CURRENT_CALLER_ID,                    //3-digit screen current caller id
        CI_SCREEN_CURRENT_CONTROL_DISPLAY,             //3-digit screen current control display

        /// <summary>
        /// This run goes from 0x010201 up to 0x01020A for CI_RIOSLITE_DEVICE_ID. The next line
        /// starts its own run, so the two do not meet.
        /// </summary>
        CI_VOIP_CLIENT_IP = 0x010201,
        CI_VOIP_CLIENT_NAME,
        CI_SMS_CHAT_PORT,
        CI_LAUNCH_APP,
        CI_LAUNCH_APP_ARG,
        CI_CLIENT_LOGON_GUID,
        CI_VIDEO_SOURCE_IP,
        CI_VIDEO_SOURCE_NAME,
        CI_GCM_REGISTRATION_ID,
        CI_RIOSLITE_DEVICE_ID,  
        /// <summary>
        /// This run has 52 members, from 0x020101 up to 0x020134 for CI_PORT_CAPS_MULTI_CHANNEL.
        /// Removing any member renumbers everything after it.
        /// </summary>
        CI_AUDIO_INPUT_GAIN_AILOGIX = 0x020101,                 //AM amp input amplification
        CI_AUDIO_OUTPUT_GAIN_AILOGIX,               //AM amp output amplification
        CI_AUDIO_VOX_ON_THRESHOLD,                  //AM amp open threshold
        CI_AUDIO_VOX_ON_TIME,                       //AM amp open time (5ms units)
        CI_AUDIO_VOX_OFF_THRESHOLD,                 //AM amp close threshold
        CI_AUDIO_VOX_OFF_TIME,                      //AM amp close time (5ms units)
        CI_AUDIO_INPUT_PREBUFFERS,                  //AM amp frame counter to buffer
        CI_AUDIO_ECHO_SUPPRESS_TIME,                //AM amp echo hangtime (5ms units)
        CI_AUDIO_USE_AUDIO_MODULE,                  //set "-1" to use AudioModule for AM amp, "0" to use old School&Rogers Module
        CI_AUDIO_OUTPUT_JITTER_BUFFERS,             //AM amp output jitterr buffer, RTP uses 7
        CI_AUDIO_OUTPUT_DELAY_TIME,                 //AM amp output delay/ack time (5ms units)
        CI_AUDIO_OUTPUT_MAX_ACK_TIME,               //AM amp output maximum ack time for ack (5ms units)      
        CI_AUDIO_INPUT_USE_VOX,                     //set "-1" to apply AM amp vox features
        CI_AUDIO_OUTPUT_TONE1_LEVEL,                //open chime amplitude
        CI_AUDIO_OUTPUT_TONE1_DURATION,             //open chime duration
        CI_AUDIO_OUTPUT_TONE1_FREQ,                 //open chime frequency
        CI_AUDIO_OUTPUT_TONE2_LEVEL,                //rx okay chime amplitude
        CI_AUDIO_OUTPUT_TONE2_DURATION,             //rx okay chime duration
        CI_AUDIO_OUTPUT_TONE2_FREQ,                 //rx okay chime frequency
        CI_AUDIO_OUTPUT_TONE3_LEVEL,                //dead air chime amplitude
        CI_AUDIO_OUTPUT_TONE3_FREQ,                 //dead air chime frequency     
        CI_AUDIO_OUTPUT_TONES_ENABLED,              //set "-1" to enable chime play after RX
        CI_AUDIO_DONT_RX,                           //do not receive audio, but you can do transmission
        CI_AUDIO_OUTPUT_TONES_PREAMP,               //set "-1" to preamp chimes for upcoming RX
        CI_AUDIO_INPUT_DCTSVOX,                     //set "-1" to use DCTSVOX for AM amp instead of VOX
        CI_AUDIO_OUTPUT_TEMP_TONE2_FREQ,            //temporary Tone2 frequency, for SelCall onlt
        CI_AUDIO_INPUT_VAD_ONSET_TIME,              //signal energy threshold for start speech, set to "0" to disable the feature
        CI_AUDIO_INPUT_VAD_ENERGY_THRESHOLD,        //initial threshold without CALIBRATE TX selection
        CI_AUDIO_INPUT_VAD_ENERGY_HANGTIME,      
        CI_AUDIO_INPUT_VAD_SPEECH_HANGTIME,
        CI_VOIP_RTP_VOX_LEVEL,                      //set "0" to use "Received power" type AGC
        CI_AUDIO_USE_SOUNDCARD,
        CI_AUDIO_INPUT_VAD_IGNORE_SPEECH,           //set "-1" to use energy only check, must turn off when calibrate in voip mode/F12
        CI_RELAY_ENABLE,                            //transmit relay engergized during TX
        CI_AUDIO_RX_ALERT_TIME,                     //See U_TONE_ALERTDURATION
        CI_AUDIO_INPUT_GAIN_SR,
        CI_AUDIO_OUTPUT_GAIN_SR,
        CI_VIDEO_SENDRECV_MODE,                     //see VIDEO_MODE
        CI_AUDIO_MAX_TRUNKING_DELAY,                //Max delay time to play audio (multiple of 5ms) - to avoid latency in trunking mode
        CI_AUDIO_INPUT_VAD_SPEECH_THRESHOLD,        //speech mixer threshold, set "0" to disable it
        CI_PORT_CAPS_AUDIO_SOURCE,                  //see PCB_ flags
        CI_PORT_CAPS_VIDEO_SOURCE,
        CI_PORT_CAPS_GPS_SOURCE,
        CI_PORT_USE_ERCU,
        CI_PORT_CAPS_CHAT,
        CI_AUDIO_OUTPUT_TONE4A_LEVEL,               //Multitone #4 amplitude
        CI_AUDIO_OUTPUT_TONE4A_DURATION,            //Multitone #4 duration
        CI_AUDIO_OUTPUT_TONE4A_FREQ,                //Multitone #4 frequency
        CI_AUDIO_OUTPUT_TONE4B_LEVEL,               //Multitone #4 amplitude
        CI_AUDIO_OUTPUT_TONE4B_DURATION,            //Multitone #4 duration
        CI_AUDIO_OUTPUT_TONE4B_FREQ,                //Multitone #4 frequency
        CI_PORT_CAPS_MULTI_CHANNEL,                 //Support multiple channel audio device for AM
        /// <summary>
        /// This run goes from 0x020001 up to 0x02000C for CI_VIDEO_RECORDING_ENABLED.
        /// </summary>
        CI_RECORDING_ENABLED = 0x020001, 	//Store different variables in config space
        CI_SCREEN_ACTIVITY_INDICATOR,   				//Screen control state = 0 => start screen logon, = 1 => busy screen
        CI_SCREEN_ASSET_IN_USE,         				//which is it's subscriber above
        CI_SCREEN_SIGNAL_STRENGTH,      				//For PCWare display in client
        CI_SCREEN_ALERT_STATE,
        CI_PART_OF_GROUP,
        CI_LIC_USID,
        CI_LIC_GROUP_ID,
        CI_LIC_MAX_GROUP_MEMBERS,
        CI_PROFILE_ID,
        CI_ORIGINAL_PROFILE,                            //Store original profile
		CI_VIDEO_RECORDING_ENABLED,
        /// <summary>
        /// This run goes from 0x020201 up to 0x020208 for CI_MARKER_TONE_INTERVAL.
        /// </summary>
        CI_VOIP_ACCEPT_CONNECTION = 0x020201,
        CI_SHRINK_RATIO,
        CI_VIDEO_FRAMES_PER_SEC,
        CI_VIDEO_SOURCE_PORT,
        CI_MARKER_TONE_FREQ,             //tone frequency
        CI_MARKER_TONE_DURATION,		 //duration of each marker tone
        CI_MARKER_TONE_AMPLITUDE,        //amplitude of each marker tone
        CI_MARKER_TONE_INTERVAL,         //interval between tone end and next tone start
        /// <summary>
        /// Latitude is 0x070209 and longitude follows at 0x07020A. This puts both outside the
        /// 0x0202xx run around them.
        /// </summary>
        CI_GPS_LATITUDE = 0x070209,
        CI_GPS_LONGITUDE,
        /// <summary>
        /// Counting restarts at 0x02020B, so 0x020209 and 0x02020A are not used in this run. The
        /// members below take 0x02020C to 0x02020E.
        /// </summary>
        CI_GPS_TIMESTAMP = 0x02020B,
        CI_PDA_DEVICE_TYPE,
        CI_BATTERY_POWER,
        CI_NETWORK_TYPE,
        /// <summary>
        /// This run goes from 0x030001 up to 0x030009 for CI_REMOTE_DIAL.
        /// </summary>
        CI_SCREEN_ICON_TYPE = 0x030001,
        CI_SPECIAL_BUTTON_FUNCTION,
        CI_LIC_VALID,
        CI_SHOW_DISPLAY_AS_NAME,
        CI_ALLOW_FULL_DUPLEX, 
		CI_SCREEN_ASSET_RING,
        CI_SCREEN_SHOW_UNDER_ICON,
		CI_REMOTE_CONNECT,
		CI_REMOTE_DIAL,        
        CI_AUDIO_OUTPUT_WAITFOR_ACK = 0x030101,     //Set to "-1" to wait for ack before audio output; you should also turn this property if voip. Not to use this property, RTP to RTP will get echo. Polycom has this problem since it has internal echo suppressor
        CI_AUDIO_RXTX_MODE,                         //sets how RX and TX is managed
        CI_SERIAL_SIGNALLING = 0x030201,
        CI_VOIP_AUDIO_MODE,                         //G711 or G729
        /// <summary>
        /// This run goes from 0x030301 up to 0x030313 for CI_AUDIO_OUTPUT_SECURE_TONE.
        /// </summary>
        CI_PHONE_AUTO_ANSWER = 0x030301,
        CI_PHONE_LOOP_POLARITY,
        CI_AUDIO_INPUT_VAD_ENABLED,
        CI_CONTROL_HEAD_TYPE,
        CI_ASSET_LOCK_STATE,
        CI_REMOTE_MONITORING,                   //indicate remote is in monitoring mode or not        
        CI_AUDIO_OUTPUT_TONE_TESTMODE,              //Set to "-1" to enable tone output test mode, OutputTone should be called with U_TONE_CONST. to disable test mode
        CI_AUDIO_SR_ADV_STATE,                      //SR Device adv audio control state
        CI_AUDIO_SR_ADV_CHANNEL_MODE,               //SR Device adv audio channel mode
        CI_AUDIO_SR_ADV_HI_PASS_FILTER,             //SR Device adv audio high pass filter
        CI_AUDIO_SR_ADV_ANALOG_INPUT_GAIN,          //SR Device adv audio analog input gain
        CI_AUDIO_SR_ADV_ANALOG_OUTPUT_ATT,          //SR Device adv audio analog output attenuation
        CI_AUDIO_SR_ADV_FWUPDATE_STATE,             //SR Device adv audio firmware update state
        CI_MARKER_TONE_ENABLED,             //0 - no marker tone, 1 - enable marker tone, -1 requires update from CHWClient
        CI_VIDEO_PANASONIC_RESOLUTION,
        CI_VIDEO_AXIS240Q_CHANNEL,          //used for Axis 240Q Video server channel        
        CI_MAP_OVERLAY_CLASS,               //Used for OverlayFactory to instantiate the IOverlay class.    
        CI_DISPATCH_TRANS_TONE,             //Send Tx OK Tone on Dispatcher or not when radio PTT
        CI_AUDIO_OUTPUT_SECURE_TONE,        //Use secure tone or not        
        CI_PROFILE_IMAGE = 0x060001,
        /// <summary>
        /// In the device blocks below, the second hex digit selects the device, for example 0x81
        /// for this block and 0x80 for the next one. The leading digit separates the names (0x1),
        /// the enable flag and related numbers (0x2) and further settings (0x3). Button N takes the
        /// low byte N, so the buttons here run from 0x18101 to 0x1810B.
        /// </summary>
        CI_KEN0890_BTN1_NAME = 0x18101,
        CI_KEN0890_BTN2_NAME,
        CI_KEN0890_BTN3_NAME,
        CI_KEN0890_BTN4_NAME,
        CI_KEN0890_BTN5_NAME,
        CI_KEN0890_BTN6_NAME,
        CI_KEN0890_BTN7_NAME,
        CI_KEN0890_BTN8_NAME,
        CI_KEN0890_BTN9_NAME,
        CI_KEN0890_BTN10_NAME,
        CI_KEN0890_BTN11_NAME,
        /// <summary>
        /// The enable flag of each device block sits at low byte 0x00 under the 0x2 prefix, and the
        /// button names start at 0x01 under the 0x1 prefix.
        /// </summary>
        CI_KEN0890_ENABLED = 0x28100,
        /// <summary>
        /// This member is 0x28000. The two members after it continue as 0x28001 and 0x28002.
        /// </summary>
        CI_MOTRAD_ENABLED = 0x28000,
        CI_MOTRAD_ZONE_LEN,
        CI_MOTRAD_KEYUP_DELAY,
        /// <summary>
        /// The button names run from 0x18001 to 0x1801B. The low byte stays far below the 0xFF used
        /// by the two channel settings below.
        /// </summary>
        CI_MOTRAD_BTN1_NAME = 0x18001,
        CI_MOTRAD_BTN2_NAME,
        CI_MOTRAD_BTN3_NAME,
        CI_MOTRAD_BTN4_NAME,
        CI_MOTRAD_BTN5_NAME,
        CI_MOTRAD_BTN6_NAME,
        CI_MOTRAD_BTN7_NAME,
        CI_MOTRAD_BTN8_NAME,
        CI_MOTRAD_BTN9_NAME,
        CI_MOTRAD_BTN10_NAME,
        CI_MOTRAD_BTN11_NAME,
        CI_MOTRAD_BTN12_NAME,
        CI_MOTRAD_BTN13_NAME,
        CI_MOTRAD_BTN14_NAME,
        CI_MOTRAD_BTN15_NAME,
        CI_MOTRAD_BTN16_NAME,
        CI_MOTRAD_BTN17_NAME,
        CI_MOTRAD_BTN18_NAME,
        CI_MOTRAD_BTN19_NAME,
        CI_MOTRAD_BTN20_NAME,
        CI_MOTRAD_BTN21_NAME,
        CI_MOTRAD_BTN22_NAME,
        CI_MOTRAD_BTN23_NAME,
        CI_MOTRAD_BTN24_NAME,
        CI_MOTRAD_BTN25_NAME,
        CI_MOTRAD_BTN26_NAME,
        CI_MOTRAD_BTN27_NAME,
        /// <summary>
        /// 0x28001 + 254 = 0x280FF, the last low byte in this device's 0x2 range.
        /// </summary>
        CI_MOTRAD_CHAN_ENABLED = 0x28001 + 254,			// 0x280ff
        /// <summary>
        /// 0x18001 + 254 = 0x180FF, the last low byte in this device's 0x1 range.
        /// </summary>
        CI_MOTRAD_CHANNELS = 0x18001 + 254,				// 0x180ff
        CI_MPHONE_ENABLED = 0x28200,
        /// <summary>
        /// This run goes from 0x18201 up to 0x1820C for CI_MPHONE_SIP_RBUFFER.
        /// </summary>
        CI_MPHONE_DEFAULT_PRIVATE_ID = 0x18201,
        CI_MPHONE_DEFAULT_PHONE_NUMBER,
        CI_MPHONE_OWN_PRIVATE_ID,
        CI_MPHONE_OWN_PHONE_NUMBER,
        CI_MPHONE_PROFILE_INIT_CMD,		    //init cmd, including "at+chup", "atz" ...
        CI_MPHONE_SIP_USERNAME,				//SIP account name
        CI_MPHONE_SIP_PASSWORD,				//SIP account password
        CI_MPHONE_SIP_HOSTNAME,				//host for SIP phone
        CI_MPHONE_SMS_GW_HOST,				//SIP based SMS gateway IP address
        CI_MPHONE_SMS_GW_PORT,				//SIP based SMS gateway port
        CI_MPHONE_SMS_GW_COMPORT,			//Kenwood SMS gateway COMPORT number
        CI_MPHONE_SIP_RBUFFER,              //SIP receive buffer
        /// <summary>
        /// 0x28204 is set explicitly, so it does not continue the 0x1820C run above.
        /// </summary>
        CI_MPHONE_BAUDRATE_OVERRIDE = 0x28204,
        /// <summary>
        /// The explicit values in this group are out of order. Keep each one pinned, because
        /// implicit counting would not reproduce them.
        /// </summary>
        CI_MPHONE_FLOWCONTROL_OVERRIDE = 0x38204,
        CI_MPHONE_RESET_DEVICE_ON_DSR_OFF = 0x38207,			// 0x38207		 If DSR is inverted, setting this to true ensures the phone resets when in a call and DSR goes high (inverted logic)
        CI_MPHONE_AUTO_DEFAULT_PRIVATE_ID = 0x38206,		// 0x38206
        CI_MPHONE_DTMF_TRIGGER = 0x38205,				// 0x38205
        /// <summary>
        /// Only the next two members count up from here, to 0x38202 and 0x38203.
        /// </summary>
        CI_MPHONE_MODE = 0x38201,			// 0x38201
        CI_MPHONE_SUB_MODE,					// 0x38202
        CI_MPHONE_EMER_VISIBLE,				// 0x38203
        /// <summary>
        /// This block's buttons run from 0x18301 to 0x1831A.
        /// </summary>
        CI_PCR1000_ENABLED = 0x28300,
        CI_PCR1000_BTN1_NAME = 0x18301,
        CI_PCR1000_BTN2_NAME,
        CI_PCR1000_BTN3_NAME,
        CI_PCR1000_BTN4_NAME,
        CI_PCR1000_BTN5_NAME,
        CI_PCR1000_BTN6_NAME,
        CI_PCR1000_BTN7_NAME,
        CI_PCR1000_BTN8_NAME,
        CI_PCR1000_BTN9_NAME,
        CI_PCR1000_BTN10_NAME,
        CI_PCR1000_BTN11_NAME,
        CI_PCR1000_BTN12_NAME,
        CI_PCR1000_BTN13_NAME,
        CI_PCR1000_BTN14_NAME,
        CI_PCR1000_BTN15_NAME,
        CI_PCR1000_BTN16_NAME,
        CI_PCR1000_BTN17_NAME,
        CI_PCR1000_BTN18_NAME,
        CI_PCR1000_BTN19_NAME,
        CI_PCR1000_BTN20_NAME,
        CI_PCR1000_BTN21_NAME,
        CI_PCR1000_BTN22_NAME,
        CI_PCR1000_BTN23_NAME,
        CI_PCR1000_BTN24_NAME,
        CI_PCR1000_BTN25_NAME,
        CI_PCR1000_BTN26_NAME,
        CI_CDM_ENABLED = 0x28400,
        CI_CDM_BTN1_NAME = 0x18401,
        CI_CDM_BTN2_NAME,
        CI_CDM_BTN3_NAME,
        CI_CDM_BTN4_NAME,
        CI_SIM9030_ENABLED = 0x28500,
        CI_SIM9030_BTN1_NAME = 0x18501,
        CI_SIM9030_BTN2_NAME,
        CI_SIM9030_BTN3_NAME,
        CI_SIM9030_BTN4_NAME,
        CI_SIM9030_BTN5_NAME,
        CI_SIM9030_BTN6_NAME,
        CI_SIM9030_BTN7_NAME,
        CI_SIM9030_BTN8_NAME,
        CI_SIM9030_BTN9_NAME,
        CI_SIM9030_BTN10_NAME,
        CI_SIM9030_BTN11_NAME,
        CI_SIM9030_BTN12_NAME,
        CI_SIM9030_BTN13_NAME,
        CI_SIM9030_BTN14_NAME,
        CI_SIM9030_BTN15_NAME,
        CI_SIM9030_BTN16_NAME,
        CI_SIM9030_BTN17_NAME,
        CI_SIM9030_BTN18_NAME,
        CI_SIM9030_BTN19_NAME,
        CI_SIM9030_BTN20_NAME,
        CI_SIM9030_BTN21_NAME,
        CI_SIM9030_BTN22_NAME,
        CI_SIM9030_BTN23_NAME,
        CI_SIM9030_BTN24_NAME,
        CI_SIM9030_BTN25_NAME,
        CI_SIM9030_BTN26_NAME,
        CI_SIM9030_BTN27_NAME,
        CI_SIM9030_BTN28_NAME,
        CI_SIM9030_BTN29_NAME,
        CI_SIM9030_BTN30_NAME,
        CI_SIM9030_BTN31_NAME,
        CI_SIM9030_BTN32_NAME,
        CI_SIM9030_BTN33_NAME,
        CI_SIM9030_BTN34_NAME,
        CI_SIM9030_BTN35_NAME,
        CI_SIM9030_BTN36_NAME,
        CI_SIM9030_BTN37_NAME,
        CI_SIM9030_BTN38_NAME,
        CI_OPENSKYM803_ENABLED = 0x28600,
        CI_OPENSKYM803_BTN1_NAME = 0x18601,
        CI_OPENSKYM803_BTN2_NAME,
        CI_OPENSKYM803_BTN3_NAME,
        CI_OPENSKYM803_BTN4_NAME,
        CI_OPENSKYM803_BTN5_NAME,
        CI_OPENSKYM803_BTN6_NAME,
        CI_KEND700_ENABLED = 0x28700,
        CI_KEND700_BTN1_NAME = 0x18701,
        CI_KEND700_BTN2_NAME,
        CI_KEND700_BTN3_NAME,
        CI_KEND700_BTN4_NAME,
        CI_KEND700_BTN5_NAME,
        CI_KEND700_BTN6_NAME,
        CI_KEND700_BTN7_NAME,
        CI_KEND700_BTN8_NAME,
        CI_KEND700_BTN9_NAME,
        CI_KEND700_BTN10_NAME,
        CI_KEND700_BTN11_NAME,
        CI_KEND700_BTN12_NAME,
        CI_KEND700_BTN13_NAME,
        CI_KEND700_BTN14_NAME,
        CI_KEND700_BTN15_NAME,
        CI_KEND700_BTN16_NAME,
        CI_KEND700_BTN17_NAME,
        CI_KEND700_BTN18_NAME,
        CI_KEND700_BTN19_NAME,
        CI_KEND700_BTN20_NAME,
        CI_KEND700_BTN21_NAME,
        CI_KEND700_BTN22_NAME,
        CI_KEND700_BTN23_NAME,
        CI_KEND700_BTN24_NAME,
        CI_KEND700_BTN25_NAME,
        CI_KEND700_BTN26_NAME,
        CI_KEND700_BTN27_NAME,
        CI_KEND700_BTN28_NAME,
        CI_KEND700_BTN29_NAME,
        CI_KEND700_BTN30_NAME,
        CI_KEND700_BTN31_NAME,
        CI_KEND700_BTN32_NAME,
        CI_KEND700_BTN33_NAME,
        CI_KEND700_BTN34_NAME,
        CI_KEND700_BTN35_NAME,
        CI_KEND700_BTN36_NAME,
        CI_KEND700_BTN37_NAME,
        CI_KEND700_BTN38_NAME,
        CI_KEND700_BTN39_NAME,
        CI_KEND700_BTN40_NAME,	      
        CI_ERIC82XX_ENABLED = 0x28800,
        CI_ERIC82XX_BTN1_NAME = 0x18801,
        CI_ERIC82XX_BTN2_NAME,
        CI_ERIC82XX_BTN3_NAME,
        CI_ERIC82XX_BTN4_NAME,
        CI_ERIC82XX_BTN5_NAME,
        CI_ERIC82XX_BTN6_NAME,
        CI_ERIC82XX_BTN7_NAME,
        CI_ERIC82XX_BTN8_NAME,
        /// <summary>
        /// This shares 0x28900 with CI_KEN7150_CODE1_BASE below. Both names map to the same stored
        /// number.
        /// </summary>
        CI_KEN7150_ENABLED = 0x28900,
        /// <summary>
        /// 0x28980 and 0x28981 sit above the code ranges at 0x28901–0x28909 and 0x28941–0x28949, so
        /// they do not collide with them.
        /// </summary>
        CI_KEN7150_SUBDISP_OFFSET = 0x28980,
        CI_KEN7150_SUBDISP_LEN,
        /// <summary>
        /// This run goes from 0x38901 up to 0x38907, below the COND range that starts at 0x38940.
        /// </summary>
        CI_KEN7150_GENERAL_MAPPING = 0x38901,			//EF 6000 general mapping
        CI_KEN7150_IGNORE_CHAR,				//EF 6000 ignore char
        CI_KEN7150_DISPLAY_POLL_MODE,
        CI_KEN7150_STOP_BITS,
        CI_KEN7150_PARITY,
        CI_KEN7150_SEND_ADDITIONAL_0X30,
        CI_KEN7150_SWAP_DISPLAYS,
        CI_KEN7150_BTN1_NAME = 0x18901,
        CI_KEN7150_BTN2_NAME,
        CI_KEN7150_BTN3_NAME,
        CI_KEN7150_BTN4_NAME,
        CI_KEN7150_BTN5_NAME,
        CI_KEN7150_BTN6_NAME,
        CI_KEN7150_BTN7_NAME,
        CI_KEN7150_BTN8_NAME,
        CI_KEN7150_BTN9_NAME,
        /// <summary>
        /// This base marks the start of a range. Button N's first code is 0x28900 + N, so BTN1 is
        /// 0x28901 and BTN9 is 0x28909.
        /// </summary>
        CI_KEN7150_CODE1_BASE = 0x28900,
        CI_KEN7150_BTN1_CODE1,
        CI_KEN7150_BTN2_CODE1,
        CI_KEN7150_BTN3_CODE1,
        CI_KEN7150_BTN4_CODE1,
        CI_KEN7150_BTN5_CODE1,
        CI_KEN7150_BTN6_CODE1,
        CI_KEN7150_BTN7_CODE1,
        CI_KEN7150_BTN8_CODE1,
        CI_KEN7150_BTN9_CODE1,
        /// <summary>
        /// Button N's second code is 0x28940 + N, from 0x28941 to 0x28949.
        /// </summary>
        CI_KEN7150_CODE2_BASE = 0x28940,
        CI_KEN7150_BTN1_CODE2,
        CI_KEN7150_BTN2_CODE2,
        CI_KEN7150_BTN3_CODE2,
        CI_KEN7150_BTN4_CODE2,
        CI_KEN7150_BTN5_CODE2,
        CI_KEN7150_BTN6_CODE2,
        CI_KEN7150_BTN7_CODE2,
        CI_KEN7150_BTN8_CODE2,
        CI_KEN7150_BTN9_CODE2,
        /// <summary>
        /// Button N's condition is 0x38940 + N, from 0x38941 to 0x38949.
        /// </summary>
        CI_KEN7150_COND_BASE = 0x38940,
        CI_KEN7150_BTN1_COND,
        CI_KEN7150_BTN2_COND,
        CI_KEN7150_BTN3_COND,
        CI_KEN7150_BTN4_COND,
        CI_KEN7150_BTN5_COND,
        CI_KEN7150_BTN6_COND,
        CI_KEN7150_BTN7_COND,
        CI_KEN7150_BTN8_COND,
        CI_KEN7150_BTN9_COND,
        CI_EFJ5300_ENABLED = 0x28A00,
        CI_EFJ5300_BTN1_NAME = 0x18A01,
        CI_EFJ5300_BTN2_NAME,
        CI_EFJ5300_BTN3_NAME,
        CI_EFJ5300_BTN4_NAME,
        CI_EFJ5300_BTN5_NAME,
        CI_EFJ5300_BTN6_NAME,
        CI_EFJ5300_BTN7_NAME,
        /// <summary>
        /// Button N pairs a name at 0x18B00 + N with a frequency at 0x28B00 + N. For example, BTN10
        /// is 0x18B0A and 0x28B0A. Keep the two low bytes equal when adding buttons.
        /// </summary>
        CI_TONEGENERATOR_ENABLED = 0x28B00,
        CI_TONEGENERATOR_BTN1_NAME = 0x18B01,
        CI_TONEGENERATOR_BTN1_FREQ = 0x28B01,
        CI_TONEGENERATOR_BTN2_NAME = 0x18B02,
        CI_TONEGENERATOR_BTN2_FREQ = 0x28B02,
        CI_TONEGENERATOR_BTN3_NAME = 0x18B03,
        CI_TONEGENERATOR_BTN3_FREQ = 0x28B03,
        CI_TONEGENERATOR_BTN4_NAME = 0x18B04,
        CI_TONEGENERATOR_BTN4_FREQ = 0x28B04,
        CI_TONEGENERATOR_BTN5_NAME = 0x18B05,
        CI_TONEGENERATOR_BTN5_FREQ = 0x28B05,
        CI_TONEGENERATOR_BTN6_NAME = 0x18B06,
        CI_TONEGENERATOR_BTN6_FREQ = 0x28B06,
        CI_TONEGENERATOR_BTN7_NAME = 0x18B07,
        CI_TONEGENERATOR_BTN7_FREQ = 0x28B07,
        CI_TONEGENERATOR_BTN8_NAME = 0x18B08,
        CI_TONEGENERATOR_BTN8_FREQ = 0x28B08,
        CI_TONEGENERATOR_BTN9_NAME = 0x18B09,
        CI_TONEGENERATOR_BTN9_FREQ = 0x28B09,
        CI_TONEGENERATOR_BTN10_NAME = 0x18B0A,
        CI_TONEGENERATOR_BTN10_FREQ = 0x28B0A,
        CI_TONEGENERATOR_BTN11_NAME = 0x18B0B,
        CI_TONEGENERATOR_BTN11_FREQ = 0x28B0B,
        CI_TONEGENERATOR_BTN12_NAME = 0x18B0C,
        CI_TONEGENERATOR_BTN12_FREQ = 0x28B0C,
        CI_TONEGENERATOR_BTN13_NAME = 0x18B0D,
        CI_TONEGENERATOR_BTN13_FREQ = 0x28B0D,
        CI_TONEGENERATOR_BTN14_NAME = 0x18B0E,
        CI_TONEGENERATOR_BTN14_FREQ = 0x28B0E,
        CI_TONEGENERATOR_BTN15_NAME = 0x18B0F,
        CI_TONEGENERATOR_BTN15_FREQ = 0x28B0F,
        CI_TONEGENERATOR_BTN16_NAME = 0x18B10,
        CI_TONEGENERATOR_BTN16_FREQ = 0x28B10,
        /// <summary>
        /// The repeater settings start at 0x28B81, after the frequency slots, and run up to
        /// 0x28B84.
        /// </summary>
        CI_TONEGENERATOR_REP_ENABLE_INDEX = 0x28B81,
        CI_TONEGENERATOR_REP_DISABLE_INDEX,
        CI_TONEGENERATOR_REPEATER_STATE,
        CI_TONEGENERATOR_LAST_SENT_TONE,
        CI_ORION_ENABLED = 0x28C00,
        /// <summary>
        /// 0x28C01 shares its low byte with CI_ORION_BTN1_NAME at 0x18C01. The two do not collide
        /// because the prefixes differ.
        /// </summary>
        CI_ORION_DIAG_MODE = 0x28C01,
        CI_ORION_BTN1_NAME = 0x18C01,
        CI_ORION_BTN2_NAME,
        CI_ORION_BTN3_NAME,
        CI_ORION_BTN4_NAME,
        CI_ORION_BTN5_NAME,
        CI_ORION_BTN6_NAME,
        CI_ORION_BTN7_NAME,
        CI_ORION_BTN8_NAME,
        CI_ORION_BTN9_NAME,
        CI_ORION_BTN10_NAME,
        CI_REPCON_ENABLED = 0x28D00,
        CI_REPCON_DETECTION_TIME,  
        CI_ACU_ENABLED = 0x28E00,
        /// <summary>
        /// The four addresses and ports of this device are set explicitly in mixed order. The
        /// remote and local ports are 0x28E01 and 0x28E02.
        /// </summary>
        CI_ACU_AUDIO_COMPRESSION = 0x38E00,						// 0x38E00
        CI_ACU_REMOTE_PORT = 0x28E01,
        CI_ACU_LOCAL_PORT,
        CI_ACU_PORT_STATUS = 0x38E01,
        CI_ACU_REMOTE_IP = 0x18E00,
        CI_MICOM2E_ENABLED = 0x28F00,
        CI_MICOM2E_BTN1_NAME = 0x18F01,
        CI_MICOM2E_BTN2_NAME,
        CI_MICOM2E_BTN3_NAME,
        CI_MICOM2E_BTN4_NAME,
        CI_MICOM2E_BTN5_NAME,
        CI_MICOM2E_BTN6_NAME,
        CI_MICOM2E_BTN7_NAME,
        CI_MICOM2E_BTN8_NAME,
        CI_MICOM2E_BTN9_NAME,
        CI_MICOM2E_BTN10_NAME,
        CI_MICOM2E_BTN11_NAME,
        CI_MICOM2E_BTN12_NAME,
        CI_MICOM2E_BTN13_NAME,
        CI_MICOM2E_BTN14_NAME,
        CI_MICOM2E_BTN15_NAME,
        CI_MICOM2E_BTN16_NAME,
        CI_MICOM2E_BTN17_NAME,
        CI_MICOM2E_BTN18_NAME,
        CI_MICOM2E_BTN19_NAME,
        CI_MICOM2E_BTN20_NAME,
        CI_RELAYCTRL_ENABLED = 0x29100,
        /// <summary>
        /// This run goes from 0x19115 up to 0x1911A for CI_RELAYCTRL_STOPBITS.
        /// </summary>
        CI_RELAYCTRL_STATE = 0x19115,
        CI_RELAYCTRL_COMPORT,
        CI_RELAYCTRL_BAUDRATE,
        CI_RELAYCTRL_NUMBITS,
        CI_RELAYCTRL_PARITY,
        CI_RELAYCTRL_STOPBITS,
        CI_GEN_ENABLED = 0x29200,
        CI_GEN_BTN1_NAME = 0x19201,
        CI_GEN_BTN2_NAME,
        CI_PAGEGEN_ENABLED = 0x29300,
        CI_VIDEO_CLIENT_ENABLED = 0x29400,
        CI_VIDEO_FEED_PORT = 0x29401,
        /// <summary>
        /// 0x29420 lies outside the order of the lines here. The server relay port below is
        /// 0x29402.
        /// </summary>
        CI_VIDEO_RTSP_MJPEG = 0x29420,			//use RTSP with MJPEG instead of raw/raw
        CI_VIDEO_SERVER_RELAY_PORT = 0x29402,
        /// <summary>
        /// This run goes from 0x19401 up to 0x1940F for CI_VIDEO_FEED_URL12.
        /// </summary>
        CI_VIDEO_FEED_IP = 0x19401,
        CI_VIDEO_FEED_USER,
        CI_VIDEO_FEED_PASSWORD,
        CI_VIDEO_FEED_URL,
        CI_VIDEO_FEED_URL2,
        CI_VIDEO_FEED_URL3,
        CI_VIDEO_FEED_URL4,
        CI_VIDEO_FEED_URL5,
        CI_VIDEO_FEED_URL6,
        CI_VIDEO_FEED_URL7,
        CI_VIDEO_FEED_URL8,
        CI_VIDEO_FEED_URL9,
        CI_VIDEO_FEED_URL10,
        CI_VIDEO_FEED_URL11,
        CI_VIDEO_FEED_URL12,
        CI_VIDEO_CLIENT_ACTIVE = 0x39401,	// 0x39401		party connected/siui following
        CI_VIDEO_SERVER_ACTIVE,				// 0x39402		RIOS Publish
        CI_VIDEO_FEED_TYPE,					// 0x39403		RAW/JPEG
        CI_VIDEO_TRANSPORT_TYPE,			// 0x39404		TCP/UDP
        CI_RF5800M_ENABLED = 0x29500,
        CI_RF5800M_LAST_NET_ID = 0x29501,
        CI_RF5800M_SMETER = 0x29502,
        CI_RF5800M_DATA_SIGNAL_THRESHOLD = 0x29503,
        CI_RF5800M_SYNC_DATA = 0x29504,
        CI_RF5800M_BTN1_NAME = 0x19501,
        /// <summary>
        /// 0x19501 + 0x40 = 0x19541. Only the 01 and 10 endpoints are named, and 10 is 0x19501 +
        /// 0x49 = 0x1954A.
        /// </summary>
        CI_RF5800M_RADIOCHAT_SUBID_01 = 0x19501+0x40,
        CI_RF5800M_RADIOCHAT_SUBID_10 = 0x19501+0x49,
        CI_RF7800M_ENABLED = 0x29600,
        CI_RF7800M_BTN1_NAME = 0x19601,
        CI_RF7800_CONTROL_BAUD_RATE = 0x39641,
        CI_LADYBUG_ENABLED = 0x29700,
        CI_LADYBUG_CHANNEL_1_FREQ = 0x29701,
        CI_LADYBUG_CHANNEL_2_FREQ,
        CI_LADYBUG_CHANNEL_3_FREQ,
        CI_LADYBUG_CHANNEL_4_FREQ,
        CI_LADYBUG_CHANNEL_5_FREQ,
        CI_LADYBUG_CHANNEL_6_FREQ,
        CI_LADYBUG_CHANNEL_7_FREQ,
        CI_LADYBUG_CHANNEL_8_FREQ,
        CI_BARIX_ENABLED = 0x29800,
        /// <summary>
        /// The audio compression setting takes low byte 0x00 under the 0x3 prefix, the same place
        /// the similar setting uses at 0x38E00.
        /// </summary>
        CI_BARIX_AUDIO_COMPRESSION = 0x39800,
        CI_BARIX_REMOTE_PORT = 0x29801,
        CI_BARIX_LOCAL_PORT = 0x29802,
        CI_BARIX_PORT_STATUS = 0x39801,
        CI_BARIX_REMOTE_IP = 0x19800,
        CI_URC200_ENABLED = 0x29900,
        CI_HARRISRF5800HMP_ENABLED = 0x29a00,
        CI_HARRISRF5800HMP_LASTCHANNEL = 0x29A01,
        /// <summary>
        /// This block's values are all explicit and not in numeric order: 0x29c00, 0x29c01,
        /// 0x19c02, 0x39c03 and so on.
        /// </summary>
        CI_GPSRECEIVER_ENABLED = 0X29c00,
        CI_GPSRECEIVER_LOCAL_PORT = 0x29c01,
        CI_GPSRECEIVER_GPS_FORMAT = 0x39c03,
        CI_GPSRECEIVER_PORT_STATUS = 0x39c04,
        CI_GPSRECEIVER_DATA_TIMEOUT = 0x29c05,
        CI_GPSRECEIVER_TRANSMISSION_INTERVAL = 0x29c06,
        CI_GPSRECEIVER_LISTEN_SERIAL = 0x29c07,
        CI_GPSRECEIVER_BAUD_RATE = 0x39c08,
        CI_GPSRECEIVER_LOCAL_IP = 0x19c02,
        CI_RADIODATA_ENABLED = 0x29d00,
        CI_RTSP_SERVER_ENABLED = 0x29e00,
        CI_EADS_TMR_880i_ENABLED = 0x29f00,
        CI_RIOSLITE_ENABLED = 0x2a000,
        CI_TAIT_ENABLED = 0x2a100,
        CI_CODAN_HF_ENABLED = 0x2a400,
        /// <summary>
        /// 0x1a401 and 0x1a402 under the 0x1 prefix. The port is separate at 0x2a401.
        /// </summary>
        CI_CODAN_MODEM_IP = 0x1a401,
        CI_CODAN_MODEM_ID,
        CI_CODAN_MODEM_PORT = 0x2a401,
        CFGITEM_Global_LEDIntensityTime = 0x2a500,
    }
}
