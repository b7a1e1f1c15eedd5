/*
 * URC200 radio element kinds, setting values and command codes, where each non-state PDU code
 * equals its matching command code.
 */
namespace BradaVan.RIOS.CHW.ControlHeads.URC200
{
    public enum URC200IE
    {
        Unknown,
        RXFreq,
        TXFreq,
        Modulation,
        TXPower,
        Encryption,
        Channel,
    }

    /// <summary>
    /// Modulation, TXPower and Encryption each start at Unknown = 0, so a default value reads as
    /// Unknown.
    /// </summary>
    public enum URC200Modulation
    { 
        Unknown,
        AM,
        FM
    }

    public enum URC200TXPower
    {
        Unknown,
        Low,
        Medium,
        High
    }

    public enum URC200Encryption
    {
        Unknown,
        PT,
        CT
    }

    public enum URC200LOCommand
    {
        URC200_STATE = 600,
        URC200_LEFTCLICK,
        URC200_RIGHTCLICK,
        URC200_MODULATION_CLICK,
        URC200_TXPOWER_CLICK,
        URC200_ENCRYPTION_CLICK,
        URC200_NEW_RX_FREQ,
        URC200_NEW_TX_FREQ
    }

    public enum URC200PDU
    {
        /// <summary>
        /// State is 1 while URC200_STATE is 600, so only State lacks a matching command; the other
        /// PDU codes are 601 to 607, castable from commands.
        /// </summary>
        State = 1,
        SwitchChannelUp = (int)URC200LOCommand.URC200_LEFTCLICK,
        SwitchChannelDown = (int)URC200LOCommand.URC200_RIGHTCLICK,
        SwitchModulation = (int)URC200LOCommand.URC200_MODULATION_CLICK,
        SwitchRFOutput = (int)URC200LOCommand.URC200_TXPOWER_CLICK,
        SwitchTEK = (int)URC200LOCommand.URC200_ENCRYPTION_CLICK,
        ChangeRxFrequency = (int)URC200LOCommand.URC200_NEW_RX_FREQ,
        ChangeTxFrequency = (int)URC200LOCommand.URC200_NEW_TX_FREQ
    }
}
