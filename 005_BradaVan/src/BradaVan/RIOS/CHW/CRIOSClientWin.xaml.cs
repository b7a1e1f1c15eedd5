using System.Windows;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// The main window: kept minimised and hidden, it owns the native screen's windows and is
    /// shown only when the screen gives no window of its own.
    /// </summary>
    public partial class CRIOSClientWin : Window
    {
        public CRIOSClientWin()
        {
            InitializeComponent();
        }
    }
}
