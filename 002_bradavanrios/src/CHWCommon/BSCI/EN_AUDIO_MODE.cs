/*
 * Audio channel layouts stored in one byte, numbered 0 to 2.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum EN_AUDIO_MODE : byte
    {
        AUDIO_MODE_MONO = 0,
        AUDIO_MODE_STEREO = 1,
        AUDIO_MODE_QUAD = 2
    }
}
