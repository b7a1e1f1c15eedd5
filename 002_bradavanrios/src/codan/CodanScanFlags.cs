namespace bradavan.rios.codan
{
    /// <summary>The bits of CodanRadioState.ScanFlags while the radio scans.</summary>
    [System.Flags]
    public enum CodanScanFlags
    {
        ScanStatePaused = 1,
        CallInProgress = 2,
        VoiceDetected = 4,
        ServiceProviderCall = 8
    }
}
