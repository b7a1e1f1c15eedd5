namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum NET_TYPE : byte
    {
        /// <summary>
        /// Stored in one byte; values from 128 up mark receive and special nets and must stay
        /// within 255.
        /// </summary>
        NT_INVALID = 0,         //! No value of NET_TYPE
        NT_TALKGROUP = 1,       //! Talkgroup
        NT_DISPATCHGROUP = 2,   //! Dispatchgroup
        NT_PRIVATE = 3,         //! Private
        NT_FULL_DUPLEX = 4,     //! Full duplex
        NT_STRAN = 5,           //! Single operator tandem.
        NT_CHAT = 6,            //! CHAT NET
        NT_CHANNEL = 7,         //! Channel Net
        NT_RXGROUP = 128,       //! Receiver group
        /// <summary>
        /// Per the note here, the value 129 is tied to another declaration, so it must not be
        /// renumbered on its own.
        /// </summary>
        NT_LFD = 129,           //! LFD  If this net Type changes, from 129 must change FILE_TRANSFER_EVENT declaration, data member ToLFD
        NT_ALL = 130,           //! ALL   all receivers net.  Off line only net.
        NT_VRXGROUP = 131,      //! Dual Audio Vocie Receive Only
        NT_GRXGROUP = 132,       //! Dual Audio Group Tram Net
        NT_DCONNECT = 133,      //! Dual Connect Net
        NT_MAP = 134,
        NT_PTT_SUMMING = 135    //! PTT summing net (legacy client)
    };
}
