using System.Windows;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// Shows RIOSClient.LogonErrorTitle and LogonErrorMessage; OK closes it.
    /// </summary>
    public partial class Window_LogonErrorMessage : Window
    {
        public Window_LogonErrorMessage()
        {
            InitializeComponent();
        }
    }
}
