namespace BradaVan.RIOS.CHWChat.Model
{
    /// <summary>
    /// Where a chat line stands: sent and waiting, confirmed by the server, failed, or received.
    /// </summary>
    public enum ChatMessageProgress
    {
        Sending,
        SendOk,
        SenderError,
        response
    }
}
