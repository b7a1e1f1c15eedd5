/*
 * Numeric codes for an RF5800H radio head: command codes 650 to 654, a single state PDU code, and
 * the kinds of radio setting a message can carry.
 */
using BradaVan.RIOS.CHW;
using System.Net.Sockets;
using BradaVan.RIOS.CHW.ControlHeads.RF5800H;

namespace BradaVan.RIOS.CHW.ControlHeads.RF5800H
{
    public enum RF5800HLOCommand
    {
        RF5800H_STATE = 650,
        RF5800H_MODULATION_CLICK,
        RF5800H_TXPOWER_CLICK,
        RF5800H_NEW_RX_FREQ,
        RF5800H_NEW_TX_FREQ
    }

    public enum RF5800HPDU 
    { 
        State = 1
    }

    public enum RF5800HIE
    {
        Unknown,
        RXFreq,
        TXFreq,
        Modulation,
        TXPower,
        Encryption,
        Channel
    }
}
