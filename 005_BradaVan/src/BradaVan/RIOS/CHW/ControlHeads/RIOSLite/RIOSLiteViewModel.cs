namespace BradaVan.RIOS.CHW.ControlHeads.RIOSLite
{ 
    using System.Windows;

    using BradaVan.RIOS.CHWCommon.ControlHeads;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// View model for the RIOSLite panel; the bound text shows "-?-" until the first state message
    /// supplies RLStatus.
    /// </summary>
    public class RIOSLiteViewModel : ControlHeadViewModelBase
    {
        public bradavan.rios.rioslite.RIOSLiteStats RLStatus { get; set; }

        public string BatteryLevel
        {
            get
            {
                if (RLStatus == null)
                    return "-?-";
                else
                    return string.Format("{0:F2} %", RLStatus.battery_power);
            }
        }

        public string RoundTripTime
        {
            get
            {
                if (RLStatus == null)
                    return "-?-";
                else
                    return string.Format("{0} ms", RLStatus.roundtrip_time);
            }

        }

        /// <summary>
        /// AlertVisibility is derived from this flag, so RadioStateChanged must be called after
        /// setting it for the UI to follow.
        /// </summary>
        public bool AlertState { get; internal set; }

        public Visibility AlertVisibility
        {
            get
            {
                // Hidden rather than Collapsed keeps the alert label's space in the layout, so the
                // rows do not shift when it appears.
                if(AlertState == false)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }
 
        /// <summary>
        /// Raises "RLStatus" rather than the BatteryLevel and RoundTripTime names the XAML binds
        /// to, so those two bindings only move if the base class treats this notification more
        /// broadly.
        /// </summary>
        internal void RadioStateChanged()
        {
            OnPropertyChanged("RLStatus");
            OnPropertyChanged("AlertVisibility");
        }
    }
}
