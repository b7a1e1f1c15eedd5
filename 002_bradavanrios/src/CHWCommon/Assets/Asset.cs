/*
 * Gives fixed numeric codes to asset configuration items and to map overlay classes, and declares
 * the interface through which other code looks up assets and hears about their changes. Every CIID
 * member carries an explicit hexadecimal value, so codes never depend on declaration order.
 * Members of one device family share their middle hex digits, and button members count up in the
 * low digits. CIType numbers seven kinds of item. IAssetRepository pairs an observable list of
 * assets with a keyed lookup, two change events and a way to hand an asset back for notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using BradaVan.RIOS.CHWCommon.BSCI;
using ProtoBuf;
using ProtoBuf.Meta;

namespace BradaVan.RIOS.CHWCommon.Assets {
    /// <summary>
    /// Members without an initializer number from zero in declaration order: None 0, Pda 1, Radio
    /// 2, Camera 3, map_collab 4. Inserting a member before map_collab would shift every later
    /// value, so any number already stored or sent would then name a different class.
    /// </summary>
    public enum ProfileMapOverlayClass {
        None,
        Pda,
        Radio,
        Camera,
        map_collab,
        /// <summary>
        /// Unknown is an alias, not a new value: it equals None (0). Comparing against either name
        /// matches the same values. ToString on 0 may print either name, because .NET does not
        /// define which of two equal names it returns.
        /// </summary>
        Unknown = None,
        /// <summary>
        /// Surveillance equals Camera (3), so a switch cannot hold case labels for both; the
        /// compiler rejects the duplicate constant. A member appended after this line without an
        /// initializer would take 3 + 1 = 4 and silently equal map_collab, so any new member needs
        /// an explicit number.
        /// </summary>
        Surveillance = Camera
    } // ProfileMapOverlayClass

    /// <summary>
    /// The underlying type is int and every value is set explicitly, so members may be listed in
    /// any order, as the 0x20001 group placed after 0x2012D shows. Casting an int that matches no
    /// member still yields a CIID, printed as a bare number; Enum.IsDefined tells whether a code
    /// has a name.
    /// </summary>
    public enum CIID {
        /// <summary>
        /// Zero is default(CIID), so an unset CIID field, a fresh array slot, or the out value of a
        /// failed Enum.TryParse reads as CI_NONE.
        /// </summary>
        CI_NONE = 0,
        CI_SCREEN_3DIGIT_ID = 0x10001,
        CI_SCREEN_PORT_NAME = 0x10002,
        CI_PROFILE_NAME = 0x10003,
        CI_ORIGIN_FILENAME = 0x10004,
        CI_SCREEN_PROFILE_NAME = 0x10005,
        CI_SCREEN_CURRENT_CALLER_ID = 0x10006,
        CI_SCREEN_CURRENT_CONTROL_DISPLAY = 0x10007,

        CI_VOIP_CLIENT_IP = 0x10201,
        CI_VOIP_CLIENT_NAME = 0x10202,
        CI_SMS_CHAT_PORT = 0x10203,
        CI_LAUNCH_APP = 0x10204,
        CI_LAUNCH_APP_ARG = 0x10205,
        CI_CLIENT_LOGON_GUID = 0x10206,
        CI_VIDEO_SOURCE_IP = 0x10207,
        CI_VIDEO_SOURCE_NAME = 0x10208,

        /// <summary>
        /// This run counts up by one from 0x20101 to 0x20128 with no gap: 40 members, 0x28 = 40.
        /// The port capability codes that follow continue the same count.
        /// </summary>
        CI_AUDIO_INPUT_GAIN_AILOGIX = 0x20101,
        CI_AUDIO_OUTPUT_GAIN_AILOGIX = 0x20102,
        CI_AUDIO_VOX_ON_THRESHOLD = 0x20103,
        CI_AUDIO_VOX_ON_TIME = 0x20104,
        CI_AUDIO_VOX_OFF_THRESHOLD = 0x20105,
        CI_AUDIO_VOX_OFF_TIME = 0x20106,
        CI_AUDIO_INPUT_PREBUFFERS = 0x20107,
        CI_AUDIO_ECHO_SUPPRESS_TIME = 0x20108,
        CI_AUDIO_USE_AUDIO_MODULE = 0x20109,
        CI_AUDIO_OUTPUT_JITTER_BUFFERS = 0x2010A,
        CI_AUDIO_OUTPUT_DELAY_TIME = 0x2010B,
        CI_AUDIO_OUTPUT_MAX_ACK_TIME = 0x2010C,
        CI_AUDIO_INPUT_USE_VOX = 0x2010D,
        CI_AUDIO_OUTPUT_TONE1_LEVEL = 0x2010E,
        CI_AUDIO_OUTPUT_TONE1_DURATION = 0x2010F,
        CI_AUDIO_OUTPUT_TONE1_FREQ = 0x20110,
        CI_AUDIO_OUTPUT_TONE2_LEVEL = 0x20111,
        CI_AUDIO_OUTPUT_TONE2_DURATION = 0x20112,
        CI_AUDIO_OUTPUT_TONE2_FREQ = 0x20113,
        CI_AUDIO_OUTPUT_TONE3_LEVEL = 0x20114,
        CI_AUDIO_OUTPUT_TONE3_FREQ = 0x20115,
        CI_AUDIO_OUTPUT_TONES_ENABLED = 0x20116,
        CI_AUDIO_DONT_RX = 0x20117,
        CI_AUDIO_OUTPUT_TONES_PREAMP = 0x20118,
        CI_AUDIO_INPUT_DCTSVOX = 0x20119,
        CI_AUDIO_OUTPUT_TEMP_TONE2_FREQ = 0x2011A,
        CI_AUDIO_INPUT_VAD_ONSET_TIME = 0x2011B,
        CI_AUDIO_INPUT_VAD_ENERGY_THRESHOLD = 0x2011C,
        CI_AUDIO_INPUT_VAD_ENERGY_HANGTIME = 0x2011D,
        CI_AUDIO_INPUT_VAD_SPEECH_HANGTIME = 0x2011E,
        CI_VOIP_RTP_VOX_LEVEL = 0x2011F,
        CI_AUDIO_USE_SOUNDCARD = 0x20120,
        CI_AUDIO_INPUT_VAD_IGNORE_SPEECH = 0x20121,
        CI_RELAY_ENABLE = 0x20122,
        CI_AUDIO_RX_ALERT_TIME = 0x20123,
        CI_AUDIO_INPUT_GAIN_SR = 0x20124,
        CI_AUDIO_OUTPUT_GAIN_SR = 0x20125,
        CI_VIDEO_SENDRECV_MODE = 0x20126,
        CI_AUDIO_MAX_TRUNKING_DELAY = 0x20127,
        CI_AUDIO_INPUT_VAD_SPEECH_THRESHOLD = 0x20128,

        /// <summary>
        /// 0x2012C and 0x2012E through 0x20133 have no name, so CI_PORT_CAPS_MULTI_CHANNEL at
        /// 0x20134 is not the next number after CI_PORT_CAPS_CHAT.
        /// </summary>
        CI_PORT_CAPS_AUDIO_SOURCE = 0x20129,
        CI_PORT_CAPS_VIDEO_SOURCE = 0x2012A,
        CI_PORT_CAPS_GPS_SOURCE = 0x2012B,
        CI_PORT_CAPS_CHAT = 0x2012D,
        CI_PORT_CAPS_MULTI_CHANNEL = 0x20134,

        /// <summary>
        /// This is listed after the 0x201xx run but numbered below it. The 0x200xx count runs
        /// unbroken from 0x20001 here to CI_ORIGINAL_PROFILE at 0x2000B.
        /// </summary>
        CI_RECORDING_ENABLED = 0x20001,

        CI_SCREEN_ACTIVITY_INDICATOR = 0x20002,
        CI_SCREEN_ASSET_IN_USE = 0x20003,
        CI_SCREEN_SIGNAL_STRENGTH = 0x20004,
        CI_SCREEN_ALERT_STATE = 0x20005,
        CI_PART_OF_GROUP = 0x20006,

        CI_LIC_USID = 0x20007,
        CI_LIC_GROUP_ID = 0x20008,
        CI_LIC_MAX_GROUP_MEMBERS = 0x20009,

        CI_PROFILE_ID = 0x2000A,
        CI_ORIGINAL_PROFILE = 0x2000B,

        CI_VOIP_ACCEPT_CONNECTION = 0x20201,

        CI_SHRINK_RATIO = 0x20202,
        CI_VIDEO_FRAMES_PER_SEC = 0x20203,
        CI_VIDEO_SOURCE_PORT = 0x20204,

        CI_MARKER_TONE_FREQ = 0x20205,
        CI_MARKER_TONE_DURATION = 0x20206,
        CI_MARKER_TONE_AMPLITUDE = 0x20207,
        CI_MARKER_TONE_INTERVAL = 0x20208,

        /// <summary>
        /// 0x2020C has no member; the GPS members further down reuse the low digits 0x0209 to
        /// 0x020B.
        /// </summary>
        CI_BATTERY_POWER = 0x2020D,
        CI_NETWORK_TYPE = 0x2020E,

        /// <summary>
        /// The 0x3000x codes run unbroken from 0x30001 to 0x30009.
        /// </summary>
        CI_SCREEN_ICON_TYPE = 0x30001,
        CI_SPECIAL_BUTTON_FUNCTION = 0x30002,
        CI_LIC_VALID = 0x30003,
        CI_SHOW_DISPLAY_AS_NAME = 0x30004,
        CI_ALLOW_FULL_DUPLEX = 0x30005,
        CI_SCREEN_ASSET_RING = 0x30006,
        CI_SCREEN_SHOW_UNDER_ICON = 0x30007,
        CI_REMOTE_CONNECT = 0x30008,
        CI_REMOTE_DIAL = 0x30009,

        CI_AUDIO_OUTPUT_WAITFOR_ACK = 0x30101,
        CI_AUDIO_RXTX_MODE = 0x30102,

        CI_SERIAL_SIGNALLING = 0x30201,
        CI_VOIP_AUDIO_MODE = 0x30202,
        CI_PHONE_AUTO_ANSWER = 0x30301,
        CI_PHONE_LOOP_POLARITY = 0x30302,
        CI_AUDIO_INPUT_VAD_ENABLED = 0x30303,
        CI_CONTROL_HEAD_TYPE = 0x30304,
        CI_ASSET_LOCK_STATE = 0x30305,
        CI_REMOTE_MONITORING = 0x30306,
        CI_AUDIO_OUTPUT_TONE_TESTMODE = 0x30307,
        CI_AUDIO_SR_ADV_STATE = 0x30308,
        CI_AUDIO_SR_ADV_CHANNEL_MODE = 0x30309,
        CI_AUDIO_SR_ADV_HI_PASS_FILTER = 0x3030A,
        CI_AUDIO_SR_ADV_ANALOG_INPUT_GAIN = 0x3030B,
        CI_AUDIO_SR_ADV_ANALOG_OUTPUT_ATT = 0x3030C,
        CI_AUDIO_SR_ADV_FWUPDATE_STATE = 0x3030D,
        CI_MARKER_TONE_ENABLED = 0x3030E,
        /// <summary>
        /// Latitude and longitude carry a 0x7 leading digit while the timestamp below carries 0x2,
        /// so the three share only their low digits 0x0209 to 0x020B. 0x3030F and later continue
        /// the 0x303xx run after CI_MARKER_TONE_ENABLED at 0x3030E.
        /// </summary>
        CI_GPS_LATITUDE = 0x70209,
        CI_GPS_LONGITUDE = 0x7020A,
        CI_GPS_TIMESTAMP = 0x2020B,
        CI_VIDEO_PANASONIC_RESOLUTION = 0x3030F,
        CI_VIDEO_AXIS240Q_CHANNEL = 0x30310,
        CI_MAP_OVERLAY_CLASS = 0x30311,

        CI_PROFILE_IMAGE = 0x60001,

        /// <summary>
        /// The low byte is the button number in hex: BTN10 is 0x1810A and BTN11 is 0x1810B. The
        /// family enable code at 0x28100 shares the middle digits 0x81.
        /// </summary>
        CI_KEN0890_BTN1_NAME = 0x18101,
        CI_KEN0890_BTN2_NAME = 0x18102,
        CI_KEN0890_BTN3_NAME = 0x18103,
        CI_KEN0890_BTN4_NAME = 0x18104,
        CI_KEN0890_BTN5_NAME = 0x18105,
        CI_KEN0890_BTN6_NAME = 0x18106,
        CI_KEN0890_BTN7_NAME = 0x18107,
        CI_KEN0890_BTN8_NAME = 0x18108,
        CI_KEN0890_BTN9_NAME = 0x18109,
        CI_KEN0890_BTN10_NAME = 0x1810A,
        CI_KEN0890_BTN11_NAME = 0x1810B,
        CI_KEN0890_ENABLED = 0x28100,

        /// <summary>
        /// This family uses middle digits 0x80: enable 0x28000, zone length 0x28001, and 27 button
        /// names from 0x18001 to 0x1801B, since 27 = 0x1B.
        /// </summary>
        CI_MOTRAD_ENABLED = 0x28000,
        CI_MOTRAD_ZONE_LEN = 0x28001,
        CI_MOTRAD_BTN1_NAME = 0x18001,
        CI_MOTRAD_BTN2_NAME = 0x18002,
        CI_MOTRAD_BTN3_NAME = 0x18003,
        CI_MOTRAD_BTN4_NAME = 0x18004,
        CI_MOTRAD_BTN5_NAME = 0x18005,
        CI_MOTRAD_BTN6_NAME = 0x18006,
        CI_MOTRAD_BTN7_NAME = 0x18007,
        CI_MOTRAD_BTN8_NAME = 0x18008,
        CI_MOTRAD_BTN9_NAME = 0x18009,
        CI_MOTRAD_BTN10_NAME = 0x1800A,
        CI_MOTRAD_BTN11_NAME = 0x1800B,
        CI_MOTRAD_BTN12_NAME = 0x1800C,
        CI_MOTRAD_BTN13_NAME = 0x1800D,
        CI_MOTRAD_BTN14_NAME = 0x1800E,
        CI_MOTRAD_BTN15_NAME = 0x1800F,
        CI_MOTRAD_BTN16_NAME = 0x18010,
        CI_MOTRAD_BTN17_NAME = 0x18011,
        CI_MOTRAD_BTN18_NAME = 0x18012,
        CI_MOTRAD_BTN19_NAME = 0x18013,
        CI_MOTRAD_BTN20_NAME = 0x18014,
        CI_MOTRAD_BTN21_NAME = 0x18015,
        CI_MOTRAD_BTN22_NAME = 0x18016,
        CI_MOTRAD_BTN23_NAME = 0x18017,
        CI_MOTRAD_BTN24_NAME = 0x18018,
        CI_MOTRAD_BTN25_NAME = 0x18019,
        CI_MOTRAD_BTN26_NAME = 0x1801A,
        CI_MOTRAD_BTN27_NAME = 0x1801B,

        /// <summary>
        /// Within this family, 0x38201 to 0x38203 and 0x38205 to 0x38207 are used and 0x38204 has
        /// no name. The 0x182xx codes run unbroken to 0x1820C.
        /// </summary>
        CI_MPHONE_ENABLED = 0x28200,
        CI_MPHONE_DEFAULT_PRIVATE_ID = 0x18201,
        CI_MPHONE_DEFAULT_PHONE_NUMBER = 0x18202,
        CI_MPHONE_OWN_PRIVATE_ID = 0x18203,
        CI_MPHONE_OWN_PHONE_NUMBER = 0x18204,
        CI_MPHONE_PROFILE_INIT_CMD = 0x18205,
        CI_MPHONE_SIP_USERNAME = 0x18206,
        CI_MPHONE_SIP_PASSWORD = 0x18207,
        CI_MPHONE_SIP_HOSTNAME = 0x18208,
        CI_MPHONE_SMS_GW_HOST = 0x18209,
        CI_MPHONE_SMS_GW_PORT = 0x1820A,
        CI_MPHONE_SMS_GW_COMPORT = 0x1820B,
        CI_MPHONE_SIP_RBUFFER = 0x1820C,
        CI_MPHONE_DTMF_TRIGGER = 0x38205,
        CI_MPHONE_AUTO_DEFAULT_PRIVATE_ID = 0x38206,
        CI_MPHONE_RESET_DEVICE_ON_DSR_OFF = 0x38207,
        CI_MPHONE_MODE = 0x38201,
        CI_MPHONE_SUB_MODE = 0x38202,
        CI_MPHONE_EMER_VISIBLE = 0x38203,

        /// <summary>
        /// There are 26 buttons: BTN26 is 0x1831A, and 0x1A = 26.
        /// </summary>
        CI_PCR1000_ENABLED = 0x28300,
        CI_PCR1000_BTN1_NAME = 0x18301,
        CI_PCR1000_BTN2_NAME = 0x18302,
        CI_PCR1000_BTN3_NAME = 0x18303,
        CI_PCR1000_BTN4_NAME = 0x18304,
        CI_PCR1000_BTN5_NAME = 0x18305,
        CI_PCR1000_BTN6_NAME = 0x18306,
        CI_PCR1000_BTN7_NAME = 0x18307,
        CI_PCR1000_BTN8_NAME = 0x18308,
        CI_PCR1000_BTN9_NAME = 0x18309,
        CI_PCR1000_BTN10_NAME = 0x1830A,
        CI_PCR1000_BTN11_NAME = 0x1830B,
        CI_PCR1000_BTN12_NAME = 0x1830C,
        CI_PCR1000_BTN13_NAME = 0x1830D,
        CI_PCR1000_BTN14_NAME = 0x1830E,
        CI_PCR1000_BTN15_NAME = 0x1830F,
        CI_PCR1000_BTN16_NAME = 0x18310,
        CI_PCR1000_BTN17_NAME = 0x18311,
        CI_PCR1000_BTN18_NAME = 0x18312,
        CI_PCR1000_BTN19_NAME = 0x18313,
        CI_PCR1000_BTN20_NAME = 0x18314,
        CI_PCR1000_BTN21_NAME = 0x18315,
        CI_PCR1000_BTN22_NAME = 0x18316,
        CI_PCR1000_BTN23_NAME = 0x18317,
        CI_PCR1000_BTN24_NAME = 0x18318,
        CI_PCR1000_BTN25_NAME = 0x18319,
        CI_PCR1000_BTN26_NAME = 0x1831A,

        /// <summary>
        /// Only four button codes exist here, 0x18401 to 0x18404.
        /// </summary>
        CI_CDM_ENABLED = 0x28400,
        CI_CDM_BTN1_NAME = 0x18401,
        CI_CDM_BTN2_NAME = 0x18402,
        CI_CDM_BTN3_NAME = 0x18403,
        CI_CDM_BTN4_NAME = 0x18404,

        /// <summary>
        /// There are 38 buttons, ending at 0x18526 because 0x26 = 38.
        /// </summary>
        CI_SIM9030_ENABLED = 0x28500,
        CI_SIM9030_BTN1_NAME = 0x18501,
        CI_SIM9030_BTN2_NAME = 0x18502,
        CI_SIM9030_BTN3_NAME = 0x18503,
        CI_SIM9030_BTN4_NAME = 0x18504,
        CI_SIM9030_BTN5_NAME = 0x18505,
        CI_SIM9030_BTN6_NAME = 0x18506,
        CI_SIM9030_BTN7_NAME = 0x18507,
        CI_SIM9030_BTN8_NAME = 0x18508,
        CI_SIM9030_BTN9_NAME = 0x18509,
        CI_SIM9030_BTN10_NAME = 0x1850A,
        CI_SIM9030_BTN11_NAME = 0x1850B,
        CI_SIM9030_BTN12_NAME = 0x1850C,
        CI_SIM9030_BTN13_NAME = 0x1850D,
        CI_SIM9030_BTN14_NAME = 0x1850E,
        CI_SIM9030_BTN15_NAME = 0x1850F,
        CI_SIM9030_BTN16_NAME = 0x18510,
        CI_SIM9030_BTN17_NAME = 0x18511,
        CI_SIM9030_BTN18_NAME = 0x18512,
        CI_SIM9030_BTN19_NAME = 0x18513,
        CI_SIM9030_BTN20_NAME = 0x18514,
        CI_SIM9030_BTN21_NAME = 0x18515,
        CI_SIM9030_BTN22_NAME = 0x18516,
        CI_SIM9030_BTN23_NAME = 0x18517,
        CI_SIM9030_BTN24_NAME = 0x18518,
        CI_SIM9030_BTN25_NAME = 0x18519,
        CI_SIM9030_BTN26_NAME = 0x1851A,
        CI_SIM9030_BTN27_NAME = 0x1851B,
        CI_SIM9030_BTN28_NAME = 0x1851C,
        CI_SIM9030_BTN29_NAME = 0x1851D,
        CI_SIM9030_BTN30_NAME = 0x1851E,
        CI_SIM9030_BTN31_NAME = 0x1851F,
        CI_SIM9030_BTN32_NAME = 0x18520,
        CI_SIM9030_BTN33_NAME = 0x18521,
        CI_SIM9030_BTN34_NAME = 0x18522,
        CI_SIM9030_BTN35_NAME = 0x18523,
        CI_SIM9030_BTN36_NAME = 0x18524,
        CI_SIM9030_BTN37_NAME = 0x18525,
        CI_SIM9030_BTN38_NAME = 0x18526,

        CI_OPENSKYM803_ENABLED = 0x28600,
        CI_OPENSKYM803_BTN1_NAME = 0x18601,
        CI_OPENSKYM803_BTN2_NAME = 0x18602,
        CI_OPENSKYM803_BTN3_NAME = 0x18603,
        CI_OPENSKYM803_BTN4_NAME = 0x18604,
        CI_OPENSKYM803_BTN5_NAME = 0x18605,
        CI_OPENSKYM803_BTN6_NAME = 0x18606,

        /// <summary>
        /// There are 40 buttons, ending at 0x18728 because 0x28 = 40.
        /// </summary>
        CI_KEND700_ENABLED = 0x28700,
        CI_KEND700_BTN1_NAME = 0x18701,
        CI_KEND700_BTN2_NAME = 0x18702,
        CI_KEND700_BTN3_NAME = 0x18703,
        CI_KEND700_BTN4_NAME = 0x18704,
        CI_KEND700_BTN5_NAME = 0x18705,
        CI_KEND700_BTN6_NAME = 0x18706,
        CI_KEND700_BTN7_NAME = 0x18707,
        CI_KEND700_BTN8_NAME = 0x18708,
        CI_KEND700_BTN9_NAME = 0x18709,
        CI_KEND700_BTN10_NAME = 0x1870A,
        CI_KEND700_BTN11_NAME = 0x1870B,
        CI_KEND700_BTN12_NAME = 0x1870C,
        CI_KEND700_BTN13_NAME = 0x1870D,
        CI_KEND700_BTN14_NAME = 0x1870E,
        CI_KEND700_BTN15_NAME = 0x1870F,
        CI_KEND700_BTN16_NAME = 0x18710,
        CI_KEND700_BTN17_NAME = 0x18711,
        CI_KEND700_BTN18_NAME = 0x18712,
        CI_KEND700_BTN19_NAME = 0x18713,
        CI_KEND700_BTN20_NAME = 0x18714,
        CI_KEND700_BTN21_NAME = 0x18715,
        CI_KEND700_BTN22_NAME = 0x18716,
        CI_KEND700_BTN23_NAME = 0x18717,
        CI_KEND700_BTN24_NAME = 0x18718,
        CI_KEND700_BTN25_NAME = 0x18719,
        CI_KEND700_BTN26_NAME = 0x1871A,
        CI_KEND700_BTN27_NAME = 0x1871B,
        CI_KEND700_BTN28_NAME = 0x1871C,
        CI_KEND700_BTN29_NAME = 0x1871D,
        CI_KEND700_BTN30_NAME = 0x1871E,
        CI_KEND700_BTN31_NAME = 0x1871F,
        CI_KEND700_BTN32_NAME = 0x18720,
        CI_KEND700_BTN33_NAME = 0x18721,
        CI_KEND700_BTN34_NAME = 0x18722,
        CI_KEND700_BTN35_NAME = 0x18723,
        CI_KEND700_BTN36_NAME = 0x18724,
        CI_KEND700_BTN37_NAME = 0x18725,
        CI_KEND700_BTN38_NAME = 0x18726,
        CI_KEND700_BTN39_NAME = 0x18727,
        CI_KEND700_BTN40_NAME = 0x18728,

        CI_ERIC82XX_ENABLED = 0x28800,
        CI_ERIC82XX_BTN1_NAME = 0x18801,
        CI_ERIC82XX_BTN2_NAME = 0x18802,
        CI_ERIC82XX_BTN3_NAME = 0x18803,
        CI_ERIC82XX_BTN4_NAME = 0x18804,
        CI_ERIC82XX_BTN5_NAME = 0x18805,
        CI_ERIC82XX_BTN6_NAME = 0x18806,
        CI_ERIC82XX_BTN7_NAME = 0x18807,
        CI_ERIC82XX_BTN8_NAME = 0x18808,

        /// <summary>
        /// CI_KEN7150_ENABLED has the same value, 0x28900, as CI_KEN7150_CODE1_BASE below. The
        /// compiler accepts this, but the two names are one value: a switch cannot list both, and
        /// converting 0x28900 to text may give either name. The sub-display codes at 0x28980 and
        /// 0x28981 sit above the CODE2 block.
        /// </summary>
        CI_KEN7150_ENABLED = 0x28900,
        CI_KEN7150_SUBDISP_OFFSET = 0x28980,
        CI_KEN7150_SUBDISP_LEN = 0x28981,
        /// <summary>
        /// These 0x389xx settings share low digits 01 to 07 with BTN1_CODE1 to BTN7_CODE1. The
        /// leading digit differs, so the values stay distinct.
        /// </summary>
        CI_KEN7150_GENERAL_MAPPING = 0x38901,
        CI_KEN7150_IGNORE_CHAR = 0x38902,
        CI_KEN7150_DISPLAY_POLL_MODE = 0x38903,
        CI_KEN7150_STOP_BITS = 0x38904,
        CI_KEN7150_PARITY = 0x38905,
        CI_KEN7150_SEND_ADDITIONAL_0X30 = 0x38906,
        CI_KEN7150_SWAP_DISPLAYS = 0x38907,
        CI_KEN7150_BTN1_NAME = 0x18901,
        CI_KEN7150_BTN2_NAME = 0x18902,
        CI_KEN7150_BTN3_NAME = 0x18903,
        CI_KEN7150_BTN4_NAME = 0x18904,
        CI_KEN7150_BTN5_NAME = 0x18905,
        CI_KEN7150_BTN6_NAME = 0x18906,
        CI_KEN7150_BTN7_NAME = 0x18907,
        CI_KEN7150_BTN8_NAME = 0x18908,
        CI_KEN7150_BTN9_NAME = 0x18909,

        /// <summary>
        /// Each button code is its base plus the button number. For example, BTN3_CODE1 = 0x28900 +
        /// 3 = 0x28903 and BTN3_CODE2 = 0x28940 + 3 = 0x28943. With nine buttons the CODE1 block
        /// ends at 0x28909, well below CODE2_BASE.
        /// </summary>
        CI_KEN7150_CODE1_BASE = 0x28900,
        CI_KEN7150_BTN1_CODE1 = 0x28901,
        CI_KEN7150_BTN2_CODE1 = 0x28902,
        CI_KEN7150_BTN3_CODE1 = 0x28903,
        CI_KEN7150_BTN4_CODE1 = 0x28904,
        CI_KEN7150_BTN5_CODE1 = 0x28905,
        CI_KEN7150_BTN6_CODE1 = 0x28906,
        CI_KEN7150_BTN7_CODE1 = 0x28907,
        CI_KEN7150_BTN8_CODE1 = 0x28908,
        CI_KEN7150_BTN9_CODE1 = 0x28909,
        CI_KEN7150_CODE2_BASE = 0x28940,
        CI_KEN7150_BTN1_CODE2 = 0x28941,
        CI_KEN7150_BTN2_CODE2 = 0x28942,
        CI_KEN7150_BTN3_CODE2 = 0x28943,
        CI_KEN7150_BTN4_CODE2 = 0x28944,
        CI_KEN7150_BTN5_CODE2 = 0x28945,
        CI_KEN7150_BTN6_CODE2 = 0x28946,
        CI_KEN7150_BTN7_CODE2 = 0x28947,
        CI_KEN7150_BTN8_CODE2 = 0x28948,
        CI_KEN7150_BTN9_CODE2 = 0x28949,
        /// <summary>
        /// COND_BASE reuses the low digits 0x40 of CODE2_BASE under a 0x3 leading digit. Each
        /// BTNn_COND therefore differs from BTNn_CODE2 only in that digit, for example 0x38945
        /// against 0x28945.
        /// </summary>
        CI_KEN7150_COND_BASE = 0x38940,
        CI_KEN7150_BTN1_COND = 0x38941,
        CI_KEN7150_BTN2_COND = 0x38942,
        CI_KEN7150_BTN3_COND = 0x38943,
        CI_KEN7150_BTN4_COND = 0x38944,
        CI_KEN7150_BTN5_COND = 0x38945,
        CI_KEN7150_BTN6_COND = 0x38946,
        CI_KEN7150_BTN7_COND = 0x38947,
        CI_KEN7150_BTN8_COND = 0x38948,
        CI_KEN7150_BTN9_COND = 0x38949,

        CI_EFJ5300_ENABLED = 0x28A00,
        CI_EFJ5300_BTN1_NAME = 0x18A01,
        CI_EFJ5300_BTN2_NAME = 0x18A02,
        CI_EFJ5300_BTN3_NAME = 0x18A03,
        CI_EFJ5300_BTN4_NAME = 0x18A04,
        CI_EFJ5300_BTN5_NAME = 0x18A05,
        CI_EFJ5300_BTN6_NAME = 0x18A06,
        CI_EFJ5300_BTN7_NAME = 0x18A07,

        /// <summary>
        /// Each of the 16 buttons has a name code 0x18Bnn and a frequency code 0x28Bnn with the
        /// same nn, from 01 to 10 hex. The repeater and last-tone codes sit apart at 0x28B81 to
        /// 0x28B84.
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
        CI_TONEGENERATOR_REP_ENABLE_INDEX = 0x28B81,
        CI_TONEGENERATOR_REP_DISABLE_INDEX = 0x28B82,
        CI_TONEGENERATOR_REPEATER_STATE = 0x28B83,
        CI_TONEGENERATOR_LAST_SENT_TONE = 0x28B84,

        CI_ORION_ENABLED = 0x28C00,
        /// <summary>
        /// CI_ORION_DIAG_MODE at 0x28C01 and CI_ORION_BTN1_NAME at 0x18C01 share low digits but
        /// differ in the leading digit, so they are separate values.
        /// </summary>
        CI_ORION_DIAG_MODE = 0x28C01,
        CI_ORION_BTN1_NAME = 0x18C01,
        CI_ORION_BTN2_NAME = 0x18C02,
        CI_ORION_BTN3_NAME = 0x18C03,
        CI_ORION_BTN4_NAME = 0x18C04,
        CI_ORION_BTN5_NAME = 0x18C05,
        CI_ORION_BTN6_NAME = 0x18C06,
        CI_ORION_BTN7_NAME = 0x18C07,
        CI_ORION_BTN8_NAME = 0x18C08,
        CI_ORION_BTN9_NAME = 0x18C09,
        CI_ORION_BTN10_NAME = 0x18C0A,

        CI_REPCON_ENABLED = 0x28D00,
        CI_REPCON_DETECTION_TIME = 0x28D01,

        /// <summary>
        /// The layout matches the BARIX block below with middle digits 0x8E instead of 0x98. The
        /// remote IP is at 0x..00 under 0x1, the enable and the two ports at 0x..00 to 0x..02 under
        /// 0x2, and compression and status at 0x..00 and 0x..01 under 0x3.
        /// </summary>
        CI_ACU_ENABLED = 0x28E00,
        CI_ACU_AUDIO_COMPRESSION = 0x38E00,
        CI_ACU_REMOTE_PORT = 0x28E01,
        CI_ACU_LOCAL_PORT = 0x28E02,
        CI_ACU_REMOTE_IP = 0x18E00,
        CI_ACU_PORT_STATUS = 0x38E01,

        /// <summary>
        /// There are 20 buttons, ending at 0x18F14 because 0x14 = 20.
        /// </summary>
        CI_MICOM2E_ENABLED = 0x28F00,
        CI_MICOM2E_BTN1_NAME = 0x18F01,
        CI_MICOM2E_BTN2_NAME = 0x18F02,
        CI_MICOM2E_BTN3_NAME = 0x18F03,
        CI_MICOM2E_BTN4_NAME = 0x18F04,
        CI_MICOM2E_BTN5_NAME = 0x18F05,
        CI_MICOM2E_BTN6_NAME = 0x18F06,
        CI_MICOM2E_BTN7_NAME = 0x18F07,
        CI_MICOM2E_BTN8_NAME = 0x18F08,
        CI_MICOM2E_BTN9_NAME = 0x18F09,
        CI_MICOM2E_BTN10_NAME = 0x18F0A,
        CI_MICOM2E_BTN11_NAME = 0x18F0B,
        CI_MICOM2E_BTN12_NAME = 0x18F0C,
        CI_MICOM2E_BTN13_NAME = 0x18F0D,
        CI_MICOM2E_BTN14_NAME = 0x18F0E,
        CI_MICOM2E_BTN15_NAME = 0x18F0F,
        CI_MICOM2E_BTN16_NAME = 0x18F10,
        CI_MICOM2E_BTN17_NAME = 0x18F11,
        CI_MICOM2E_BTN18_NAME = 0x18F12,
        CI_MICOM2E_BTN19_NAME = 0x18F13,
        CI_MICOM2E_BTN20_NAME = 0x18F14,

        /// <summary>
        /// The enable code is 0x29100 while the settings start at 0x19115, so 0x19101 to 0x19114
        /// carry no name.
        /// </summary>
        CI_RELAYCTRL_ENABLED = 0x29100,
        CI_RELAYCTRL_STATE = 0x19115,
        CI_RELAYCTRL_COMPORT = 0x19116,
        CI_RELAYCTRL_BAUDRATE = 0x19117,
        CI_RELAYCTRL_NUMBITS = 0x19118,
        CI_RELAYCTRL_PARITY = 0x19119,
        CI_RELAYCTRL_STOPBITS = 0x1911A,

        CI_GEN_ENABLED = 0x29200,
        CI_GEN_BTN1_NAME = 0x19201,
        CI_GEN_BTN2_NAME = 0x19202,

        CI_PAGEGEN_ENABLED = 0x29300,

        /// <summary>
        /// CI_VIDEO_FEED_URL is 0x19404, and URLn is 0x19403 + n for n from 2 to 12, so URL12 =
        /// 0x19403 + 0xC = 0x1940F. CI_VIDEO_RTSP_MJPEG at 0x29420 sits well past the feed and
        /// relay port codes.
        /// </summary>
        CI_VIDEO_CLIENT_ENABLED = 0x29400,
        CI_VIDEO_FEED_IP = 0x19401,
        CI_VIDEO_FEED_USER = 0x19402,
        CI_VIDEO_FEED_PASSWORD = 0x19403,
        CI_VIDEO_FEED_URL = 0x19404,
        CI_VIDEO_FEED_URL2 = 0x19405,
        CI_VIDEO_FEED_URL3 = 0x19406,
        CI_VIDEO_FEED_URL4 = 0x19407,
        CI_VIDEO_FEED_URL5 = 0x19408,
        CI_VIDEO_FEED_URL6 = 0x19409,
        CI_VIDEO_FEED_URL7 = 0x1940A,
        CI_VIDEO_FEED_URL8 = 0x1940B,
        CI_VIDEO_FEED_URL9 = 0x1940C,
        CI_VIDEO_FEED_URL10 = 0x1940D,
        CI_VIDEO_FEED_URL11 = 0x1940E,
        CI_VIDEO_FEED_URL12 = 0x1940F,
        CI_VIDEO_FEED_PORT = 0x29401,
        CI_VIDEO_SERVER_RELAY_PORT = 0x29402,
        CI_VIDEO_CLIENT_ACTIVE = 0x39401,
        CI_VIDEO_SERVER_ACTIVE = 0x39402,
        CI_VIDEO_FEED_TYPE = 0x39403,
        CI_VIDEO_TRANSPORT_TYPE = 0x39404,
        CI_VIDEO_RTSP_MJPEG = 0x29420,

        /// <summary>
        /// The HARRIS117 and HARRIS152 blocks each name a single button, at 0x19501 and 0x19601.
        /// </summary>
        CI_HARRIS117_ENABLED = 0x29500,
        CI_HARRIS117_BTN1_NAME = 0x19501,

        CI_HARRIS152_ENABLED = 0x29600,
        CI_HARRIS152_BTN1_NAME = 0x19601,

        CI_LADYBUG_ENABLED = 0x29700,
        /// <summary>
        /// Channel n frequency is 0x29700 + n for n from 1 to 8, so channel 8 is 0x29708.
        /// </summary>
        CI_LADYBUG_CHANNEL_1_FREQ = 0x29701,
        CI_LADYBUG_CHANNEL_2_FREQ = 0x29702,
        CI_LADYBUG_CHANNEL_3_FREQ = 0x29703,
        CI_LADYBUG_CHANNEL_4_FREQ = 0x29704,
        CI_LADYBUG_CHANNEL_5_FREQ = 0x29705,
        CI_LADYBUG_CHANNEL_6_FREQ = 0x29706,
        CI_LADYBUG_CHANNEL_7_FREQ = 0x29707,
        CI_LADYBUG_CHANNEL_8_FREQ = 0x29708,

        CI_BARIX_ENABLED = 0x29800,
        CI_BARIX_AUDIO_COMPRESSION = 0x39800,
        CI_BARIX_REMOTE_PORT = 0x29801,
        CI_BARIX_LOCAL_PORT = 0x29802,
        CI_BARIX_REMOTE_IP = 0x19800,
        CI_BARIX_PORT_STATUS = 0x39801,

        /// <summary>
        /// Only the first and tenth sub IDs are named. 0x19541 and 0x1954A are nine apart, so the
        /// codes 0x19542 to 0x19549 between them have no name, and a CIID cast from one prints as a
        /// bare number. These codes share middle digits 0x95 with the HARRIS117 block.
        /// </summary>
        CI_RF5800M_RADIOCHAT_SUBID_01 = 0x19541,
        CI_RF5800M_RADIOCHAT_SUBID_10 = 0x1954A,
    }; // CIID

    /// <summary>
    /// Numbering starts at 1 with no zero member, so default(CIType), as held by an unset field, is
    /// 0 and matches none of the seven names. Enum.IsDefined returns false for it. Being internal,
    /// the enum can be named only inside this assembly.
    /// </summary>
    internal enum CIType {
        String = 1,
        Integer = 2,
        Choose = 3,
        BatchChoose = 4,
        NoValue = 5,
        Image = 6,
        Double = 7,
    };

    // __ASSET_REPOSITORY_______________________________________________________________
    public interface IAssetRepository {
        /// <summary>
        /// An event declared in an interface carries no raising code of its own; each
        /// implementation decides when AssetChanged and MyAssetChanged fire. Both pass an
        /// AssetsEventArgs to subscribers.
        /// </summary>
        event EventHandler<AssetsEventArgs> AssetChanged; 
        event EventHandler<AssetsEventArgs> MyAssetChanged; 
        /// <summary>
        /// Both members are read-only here, so callers cannot choose which asset is returned as
        /// MyAsset or MyAssetID.
        /// </summary>
        AssetID MyAssetID { get; }
        Asset MyAsset { get; } 
        /// <summary>
        /// This follows the Try pattern: check the returned bool before touching asset. C# forces
        /// every out parameter to be assigned before return, so on false the asset holds whatever
        /// the implementation assigned and must not be used.
        /// </summary>
        bool TryGetAsset(AssetID assetID, out Asset asset);
        /// <summary>
        /// This is the only member that takes an Asset from the caller rather than returning one.
        /// </summary>
        void TriggerChangeEvent(Asset a);
        /// <summary>
        /// ObservableCollection raises CollectionChanged when items are added, removed, replaced,
        /// moved or cleared. It does not raise it when a property inside an Asset changes, so
        /// in-place edits to an asset are invisible to listeners on Items alone.
        /// </summary>
        ObservableCollection<Asset> Items { get; }
    } // IAssetRepository
} // BradaVan.RIOS.CHWCommon.Assets
