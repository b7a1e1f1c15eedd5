using System.ComponentModel;
using System.Windows;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Logon (or import) prompt around Ctrl_LogonToSite; its DataContext is a ClientLogonModel.
    /// </summary>
    public partial class Window_LogonToSite : Window
    {
        public Window_LogonToSite()
        {
            InitializeComponent();
        }

        /// <summary>Clears the password left from an earlier attempt.</summary>
        public void InitLogon()
        {
            ctrlLogon.tbPassword.Clear();
        }

        public void setPromptLabel(string text)
        {
            lblPrompt.Content = text;
        }

        /// <summary>While its model reuses the window, closing only hides it, so it can be shown again.</summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            ClientLogonModel clm = DataContext as ClientLogonModel;
            if (clm != null && clm.ReUseWindow)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnClosing(e);
        }
    }
}
