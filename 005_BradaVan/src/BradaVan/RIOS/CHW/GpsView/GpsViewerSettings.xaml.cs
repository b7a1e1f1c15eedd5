using System.Windows;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>The map configuration (engines, keys, my location, mail) of the GPS viewer, saved to the GPS settings file.</summary>
    public partial class GpsViewerSettings : Window
    {
        public GpsViewerSettings()
        {
            InitializeComponent();
            zenleMexConfig1.Config = GpsViewHelper.GetGpsConfig();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            GpsViewHelper.SetGpsConfig(zenleMexConfig1.Config);
            Close();
        }
    }
}
