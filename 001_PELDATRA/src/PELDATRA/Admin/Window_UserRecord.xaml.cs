/*
 * Window that hosts a user record editor defined in XAML.
 */
namespace PELDATRA.Admin;

using System.Windows;

public partial class Window_UserRecord : Window
{
  public Window_UserRecord()
  {
    InitializeComponent();
  }

  private void userRecordEditor1_Loaded(object sender, RoutedEventArgs e)
  {

  }
}
