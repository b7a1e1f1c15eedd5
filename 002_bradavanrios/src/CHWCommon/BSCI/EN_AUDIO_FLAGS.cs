/*
 * Option bits fill the low byte, while the top byte holds one codec number, since 0x03000000
 * equals the GSM and SPEEX8K bits together.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum EN_AUDIO_FLAGS : uint
    {
        AUDIO_FLAG_DONT_SEND = 0x00000001,
        AUDIO_FLAG_SUPPRESS_GUARD_TONE = 0x00000002,
        AUDIO_FLAG_RECEIVE_OVERRIDE = 0x00000004,
        AUDIO_FLAG_COMPRESSSED_AUDIO = 0x00000008,
        AUDIO_FLAG_CODEC_GSM = 0x01000000,
        AUDIO_FLAG_CODEC_SPEEX8K = 0x02000000,
        AUDIO_FLAG_CODEC_SPEEX6K = 0x03000000,
        AUDIO_FLAG_CODEC_SPEEX4K = 0x04000000
    }
}
