using System.Windows;

namespace PELDATRA.ControlHeads.SIPPhone
{
    /// <summary>The SIP log window: the port's session state and event log (DataContext: SIPPhoneViewModel).</summary>
    public partial class SIPAssetConfigWindow : Window
    {
        public SIPAssetConfigWindow()
        {
            InitializeComponent();
        }

        SIPPhoneViewModel VM { get { return (SIPPhoneViewModel)DataContext; } }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            if (VM.EventLog.Count > 0)
                VM.CopyToClipboard();
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            VM.ClearEvents();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
