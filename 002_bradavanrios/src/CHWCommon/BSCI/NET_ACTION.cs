namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum NET_ACTION : byte
    {
        /// <summary>
        /// Implicit byte values 0 to 4 are carried in TBSCI_NetUpdate.NetAction, so order is part
        /// of the wire format.
        /// </summary>
        NET_ACTION_ADDNET = 0,          //! this net was added as a member to the net being updated
        NET_ACTION_DELNET,              //! this net was deleted as a member from the net being updated
        NET_ACTION_ADDMB,               //! this port was added to the net being updated
        NET_ACTION_DELMB,               //! this port was deleted from the net being updated
        NET_ACTION_CHANGE_NAME          //! just change this net's name as specified
    };
}
