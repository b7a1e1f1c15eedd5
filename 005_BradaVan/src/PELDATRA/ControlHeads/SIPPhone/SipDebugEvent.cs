/*
 * Wraps one SIP event log entry so lists and the clipboard copy show its event text, through both
 * Text and ToString.
 */
using bradavan.rios.skyterra;
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.ControlHeads.SIPPhone
{
    public class SipDebugEvent
    {
        SIPEventLog el;
        public SipDebugEvent(SIPEventLog e)
        {
            el = e;
        }
        public override string ToString()
        {
            return el.event_text;
        }
        public string Text
        {
            get { return el.event_text; }
        }


    }
}
