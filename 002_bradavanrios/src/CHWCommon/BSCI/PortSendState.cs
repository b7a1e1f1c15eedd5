namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Maintain sender state for use with outgoing Audio
    /// </summary>
    public enum PortSendState
    {
        /// <summary>
        /// Values 0 to 2; unlike EN_SEND_STATE, this adds a receiving state.
        /// </summary>
        PST_IDLE = 0,               //! Idle, no incoming packets.
        PST_RECEIVING = 1,          //! Incoming Audio packet is identified.
        PST_SENDING = 2,            //! Sending outgoing Audio.
    }
}
