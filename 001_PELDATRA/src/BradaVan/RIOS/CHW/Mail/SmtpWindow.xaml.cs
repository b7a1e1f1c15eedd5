using System.Windows;

namespace BradaVan.RIOS.CHW.Mail
{
    /// <summary>
    /// Edits a copy of the SMTP settings; OK writes the copy back.
    /// </summary>
    public partial class SmtpWindow : Window
    {
        readonly SySmtpParams mParams;

        public SmtpWindow(SySmtpParams smtpParams)
        {
            InitializeComponent();
            mParams = smtpParams;
            Title = smtpParams.Title;
            DataContext = smtpParams.Clone();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            SySmtpParams p = (SySmtpParams)DataContext;
            mParams.Server = p.Server;
            mParams.Port = p.Port;
            mParams.User = p.User;
            mParams.Pass = p.Pass;
            mParams.IsSslEnable = p.IsSslEnable;
            mParams.Sender = p.Sender;
            DialogResult = true;
        }
    }
}
