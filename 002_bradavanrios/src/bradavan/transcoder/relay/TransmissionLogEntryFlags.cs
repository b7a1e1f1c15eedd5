namespace bradavan.transcoder.relay
{
    /// <summary>
    /// Bits of a transmission log entry's Flags.
    /// </summary>
    [System.Flags]
    public enum TransmissionLogEntryFlags : uint
    {
        LOGENTRY_TX = 1
    }
}
