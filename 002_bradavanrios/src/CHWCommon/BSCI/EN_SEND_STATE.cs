namespace BradaVan.RIOS.CHWCommon.BSCI
{			
    /// <summary>
    /// Maintain sender state for use with outgoing Audio
    /// </summary>
    public enum EN_SEND_STATE
    {
        /// <summary>
        /// States run 0 to 3 in order from idle through finishing and back to idle.
        /// </summary>
        SST_IDLE = 0,				//! Idle, no Audio flows.
        SST_BUFFERING = 1,			//! Buffering, PTT typed but audio not yet sent.
        SST_SENDING = 2,			//! Sending outgoing Audio.
        SST_FINISHING = 3			//! Finish remaining block and be idle.
    }
}
