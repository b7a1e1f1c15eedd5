using System;
using System.Text;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.RSCP;

namespace BradaVan.RIOS.CHW.ControlHeads
{
    /// <summary>
    /// View model of the plain button heads (LadyBug, RF5800H, SkyTerra, SmartBug, LOComputer):
    /// a button sends its LO command code, an entry (frequency, command text) goes after the code
    /// as NUL-terminated ASCII; the device's text comes back as two display lines.
    /// </summary>
    public class LOHeadViewModel : ControlHeadViewModelBase
    {
        public LOHeadViewModel()
        {
            Press = new GUIAction(p => Send(Convert.ToUInt32(p), null));
            SendEntry = new GUIAction(p => Send(Convert.ToUInt32(p), Entry));
        }

        /// <summary>Parameter: the command code.</summary>
        public GUIAction Press { get; private set; }
        /// <summary>Parameter: the command code; sends Entry with it, nothing when Entry is empty.</summary>
        public GUIAction SendEntry { get; private set; }

        public string Entry { get; set; }
        public string DisplayLine1 { get; private set; }
        public string DisplayLine2 { get; private set; }

        void Send(uint code, string text)
        {
            if (text != null && text.Trim().Length == 0)
                return;
            byte[] data = new byte[text == null ? 4 : 4 + text.Length + 1];
            CommonConversion.Int32ToBytes(code, data, 0);
            if (text != null)
                Encoding.ASCII.GetBytes(text, 0, text.Length, data, 4);
            MsgService.SendLOMessage(data, RelatedAsset, LOID);
        }

        /// <summary>DISPLAY_LINE2 sets the second line; any other message's text the first.</summary>
        public void ProcessLOMessage(byte[] messageData)
        {
            if (messageData.Length < 4)
                return;
            string text = Encoding.ASCII.GetString(messageData, 4, messageData.Length - 4).TrimEnd('\0');
            if (CommonConversion.Int32FromBytes(messageData, 0) == (int)LOCommonCommand.DISPLAY_LINE2)
            {
                DisplayLine2 = text;
                OnPropertyChanged("DisplayLine2");
            }
            else
            {
                DisplayLine1 = text;
                OnPropertyChanged("DisplayLine1");
            }
        }
    }
}
