/*
 * Wraps one call record so a WPF view can bind to it, turning the raw call info into display
 * strings: direction, the other party's address, call type name, a short or full timestamp and the
 * joined message text. Most getters fall back to a placeholder when CallInfo is null, and
 * ContactItemColor is the only property that raises a change notice.
 */
using System;
using System.Windows.Media;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using bradavan.rios.codan;

namespace PELDATRA.ControlHeads.CodanIP
{
    public class CodanCallLog : ViewModelBase
    {
        public CallInfoType CallInfo { get; set; }

        public string CallDirection
        {
            get
            {
                if (CallInfo == null)
                    return "Unknown";

                switch (CallInfo.Direction)
                {
                    case CallDirectionType.CALL_DIRECTION_IN:
                        return "Incoming";
                    case CallDirectionType.CALL_DIRECTION_OUT:
                        return "Outgoing";
                }
                return "Unknown.";

            }
        }
        /// <summary>
        /// Picks the address of whoever is not this end: the source for an incoming call and the
        /// destination for an outgoing one, while any other direction gives the placeholder.
        /// </summary>
        public string CallOtherParty
        {
            get
            {
                if (CallInfo == null)
                    return "Unknown";

                switch (CallInfo.Direction)
                {
                    case CallDirectionType.CALL_DIRECTION_IN:
                        return CallInfo.SrcAddress;
                    case CallDirectionType.CALL_DIRECTION_OUT:
                        return CallInfo.DstAddress;
                }
                return "Unknown.";

            }
        }


        public string CallTypeName
        {
            get
            {
                if (CallInfo == null)
                    return "Undefined";
                return CodanIPViewModel.GetCallTypeName(CallInfo.CallType);
            }
        }

        public string CallLogContent
        {
            get
            {
                return CallInfo.CallDescription;
            }
        }

        public DateTime CallTimeStamp { get; set; }

        public string CallTimeStampStr
        {
            get
            {
                // Calls from today show only a 12-hour time, so 14:05:09 gives 02:05:09 PM; calls
                // from other days use the current culture's full date and time.
                if (CallTimeStamp.Date == DateTime.Today)
                    return CallTimeStamp.ToString("hh:mm:ss tt");
                else
                    return CallTimeStamp.ToString();
            }
        }

        Brush mContactItemColor = Brushes.LightGray;

        public CodanCallLog(CallInfoType cit)
        {
            CallInfo = cit;
        }

        public string MessageData
        {
            get
            {
                if (CallInfo == null)
                    return "";
                String strRes = "";
                // Every message is prefixed with a newline, so messages A and B give "\nA\nB" and
                // the text starts with a line break; a call with no messages gives an empty
                // string.
                for (int i = 0; i < CallInfo.MsgItems.Count;i++ )
                {
                    strRes += String.Format("\n{0}", CallInfo.MsgItems[i].Message);
                }
             

                // The joined text is also written to the console with the source address each time
                // the property is read.
                System.Console.WriteLine(CallInfo.SrcAddress + " " + strRes);
                return strRes;
            }
        }

        public Brush ContactItemColor
        {
            get
            {
                return this.mContactItemColor;
            }
            set
            {
                this.mContactItemColor = value;
                OnPropertyChanged("ContactItemColor");
            }
        }
    }
}
