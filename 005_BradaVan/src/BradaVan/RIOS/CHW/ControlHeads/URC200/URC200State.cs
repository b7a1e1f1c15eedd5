using BradaVan.RIOS.CHWCommon.RSCP;

namespace BradaVan.RIOS.CHW.ControlHeads.URC200
{
    /// <summary>
    /// The radio's state as its State PDU reports it: a run of IEs, each a 4-byte URC200IE code and
    /// a 4-byte value (frequencies in kHz). Unknown IEs are skipped.
    /// </summary>
    public class URC200State
    {
        public int Channel { get; set; }
        public int RXFreqKHz { get; set; }
        public int TXFreqKHz { get; set; }
        public URC200Modulation Modulation { get; set; }
        public URC200TXPower TXPower { get; set; }
        public URC200Encryption Encryption { get; set; }

        /// <summary>The frequencies as the panel shows them, MHz with three decimals ("225.000").</summary>
        public string RXFreq { get { return (RXFreqKHz / 1000.0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture); } }
        public string TXFreq { get { return (TXFreqKHz / 1000.0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture); } }

        public void Decode(URC200PDU pdu, byte[] data, int offset, int length)
        {
            for (int i = offset; i + 8 <= offset + length; i += 8)
            {
                int value = CommonConversion.Int32FromBytes(data, i + 4);
                switch ((URC200IE)CommonConversion.Int32FromBytes(data, i))
                {
                    case URC200IE.RXFreq: RXFreqKHz = value; break;
                    case URC200IE.TXFreq: TXFreqKHz = value; break;
                    case URC200IE.Modulation: Modulation = (URC200Modulation)value; break;
                    case URC200IE.TXPower: TXPower = (URC200TXPower)value; break;
                    case URC200IE.Encryption: Encryption = (URC200Encryption)value; break;
                    case URC200IE.Channel: Channel = value; break;
                }
            }
        }
    }
}
