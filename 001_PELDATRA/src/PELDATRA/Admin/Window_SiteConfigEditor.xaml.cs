/*
 * Wraps a site entry control whose two extra tabs callers can either hide or enable and disable,
 * so only the main editing part stays usable.
 */
namespace PELDATRA.Admin;

using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Interaction logic for Window_SiteConfigEditor.xaml
/// </summary>
public partial class Window_SiteConfigEditor : Window
{
  public Window_SiteConfigEditor()
  {
    this.InitializeComponent();
  }

  public void HideOtherTabs()
  {
    // Collapsed removes the tabs from layout entirely, whereas Hidden would still reserve their
    // space.
    SiteEntryCtrl1.tabItem1.Visibility = System.Windows.Visibility.Collapsed;
    SiteEntryCtrl1.tabItem2.Visibility = System.Windows.Visibility.Collapsed;
  }
  public void EnableOtherTabs(bool enabled)
  {
    // Both tabs always receive the same enabled state.
    this.SiteEntryCtrl1.tabItem1.IsEnabled = enabled;
    this.SiteEntryCtrl1.tabItem2.IsEnabled = enabled;
  }

  private void SiteEntryCtrl1_Loaded(object sender, System.Windows.RoutedEventArgs e)
  {

  }
}
