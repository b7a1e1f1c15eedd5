/*
 * Hosts the client setup controls defined in XAML; when loaded it checks whether the DataContext
 * is a ClientConfigModel and casts it if so.
 */
using System.Windows;
using System.Windows.Controls;

namespace BradaVan.RIOS.PELDATRA;

public partial class Ctrl_ClientSetup : UserControl
{
  public Ctrl_ClientSetup()
  {
    this.InitializeComponent();
  }

  private void RIOSClientCfgCtrl1_Loaded(object sender, RoutedEventArgs e)
  {
    if (DataContext is global::PELDATRA.Admin.ClientConfigModel)
    {
      global::PELDATRA.Admin.ClientConfigModel model = (global::PELDATRA.Admin.ClientConfigModel)DataContext;
    }
  }
}
