/*
 * Video recording events numbered from 1, so 0 names no event.
 */
namespace BradaVan.RIOS.CHWCommon.RSCP
{
    public enum CHW_VIDEOEvent
    {
        RecordingStarted = 1,
        RecordingStopped,
    }
}
