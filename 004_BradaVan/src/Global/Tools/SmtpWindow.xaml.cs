using System;
using System.Windows;
using BradaVan.RIOS.CHW.Mail;
using BradaVan.ZenleMex;

namespace BradaVan.Global.Tools
{
    /// <summary>
    /// Edits a copy of the client's or the map's SMTP settings as SmtpParams; OK writes the copy
    /// back.
    /// </summary>
    public partial class SmtpWindow : Window
    {
        readonly Action<SmtpParams> mApply;

        public SmtpWindow(SySmtpParams smtpParams) : this(smtpParams.GetGlobalSmtpParamsObj(), smtpParams.SetFromGlobalSmtpParamsObj)
        {
            Title = smtpParams.Title;
        }

        public SmtpWindow(SyMapSmtpParams smtpParams) : this(smtpParams.GetGlobalSmtpParamsObj(), smtpParams.SetFromGlobalSmtpParamsObj)
        {
        }

        SmtpWindow(SmtpParams copy, Action<SmtpParams> apply)
        {
            InitializeComponent();
            DataContext = copy;
            mApply = apply;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            mApply((SmtpParams)DataContext);
            DialogResult = true;
        }
    }
}
