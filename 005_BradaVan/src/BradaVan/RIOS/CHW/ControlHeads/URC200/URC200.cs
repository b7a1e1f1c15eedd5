namespace BradaVan.RIOS.CHW.ControlHeads.URC200
{
    /// <summary>
    /// Unknown is 0 in each of these enums, so it is the default value of an unset field.
    /// </summary>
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

    public enum URC200PDU
    {
        /// <summary>
        /// Codes run from 600 to 607 in declaration order, so inserting a member shifts every later
        /// code.
        /// </summary>
        State = 600,
        SwitchChannelUp,
        SwitchChannelDown,
        SwitchModulation,
        SwitchRFOutput,
        SwitchTEK,
        ChangeRxFrequency,
        ChangeTxFrequency
    }
}
