namespace BradaVan.RIOS.CHWCommon.RSCP
{
    /// <summary>
    /// The Type word of a chat picture message (TRSCP_ChatPicture).
    /// </summary>
    public enum ENumCHWChatPictureMethod : ushort
    {
        PictureData,
        ClearChat
    }
}
