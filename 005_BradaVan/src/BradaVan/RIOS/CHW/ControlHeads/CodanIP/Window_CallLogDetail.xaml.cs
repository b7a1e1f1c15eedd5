using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.CodanIP
{
    /// <summary>One call log entry (DataContext: CodanIPViewModel, its SelectedCallLogEntry).</summary>
    public partial class Window_CallLogDetail : Window
    {
        public Window_CallLogDetail()
        {
            InitializeComponent();
        }
    }
}
