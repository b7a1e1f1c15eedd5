namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// ClientStateChanged and PropertyChanged should be dispatched to host application.
    /// Changing HomeSite always happens while 0 RIOSSiteClients running since first client must be running and 
    /// change of HomeSite never happens with more than 1 client running.
    /// </summary>
    public interface SiteClientEventInterface
    {
        /// <summary>
        /// Called on every change in the connection state of the given site client.
        /// </summary>
        void SiteClient_SiteConnectedEvent(RIOSSiteClient site, BradaVan.Global.TCPIP.ClientConnectionState cstate);

        void SiteClient_OnMyAssetIDChanged(RIOSSiteClient sc, uint assetID);
        /// <summary>
        /// The whole logon answer is passed, so the receiver reads SiteID and the other fields from
        /// it.
        /// </summary>
        void SiteClient_OnSiteIDChanged(RIOSSiteClient sc, TBSCI_LogonAns ans);

        void SiteClient_ShowLogonError(RIOSSiteClient sc, string s);

        //! Send up TBSCI_ModuleMessage to the host so that generic messaging can be supported without modifying RIOSSiteClient.
        void SiteClient_OnSiteModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] buffer);

        /// <summary>
        /// Receives the raw message bytes together with the decoded code; the buffer includes the
        /// header.
        /// </summary>
        void SiteClient_OnSiteMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer);
    }
}
