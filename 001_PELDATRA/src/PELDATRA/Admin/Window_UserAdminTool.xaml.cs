/*
 * User admin window: setting SessionID shows it in the title, and on closing the ID is passed to
 * StopAdminSession on the DataContext model.
 */
namespace PELDATRA.Admin;

using System;
using System.Windows;
using System.Windows.Controls;


public partial class Window_UserAdminTool : Window
{
  System.Guid mSessionID;
  public Window_UserAdminTool()
  {
    this.InitializeComponent();
  }

  public System.Guid SessionID
  {
    get => mSessionID;
    set
    {
      mSessionID = value;
      this.Title = string.Format("User Admin Tool - {0} ", mSessionID);
    }
  }

  private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
  {
    // A null DataContext casts to null and skips the stop call; any other type throws here.
    RIOSUsersModel model = (RIOSUsersModel)this.DataContext;
    if (model != null)
      model.StopAdminSession(SessionID);
  }

}
