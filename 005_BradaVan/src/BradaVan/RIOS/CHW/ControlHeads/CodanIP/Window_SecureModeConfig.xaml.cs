using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.CodanIP
{
    /// <summary>Picks the secure voice mode (DataContext: CodanIPViewModel).</summary>
    public partial class Window_SecureModeConfig : Window
    {
        public Window_SecureModeConfig()
        {
            InitializeComponent();
        }
    }
}
