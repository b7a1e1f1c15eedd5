namespace PELDATRA.FTS
{
    /// <summary>
    /// Which bundles the mailbox shows: all, those sent to me, or those I sent.
    /// </summary>
    public enum FTViewMode
    {
        FTShowAll,
        FTShowIncoming,
        FTShowOutgoing
    }
}
