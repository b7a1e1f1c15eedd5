/*
 * Window for updating several users; its content is defined entirely in XAML.
 */
namespace PELDATRA.Admin;

using System.Windows;
using System.Windows.Controls;


public partial class Window_UpdateMultiUsers : Window
{
  public Window_UpdateMultiUsers()
  {
    this.InitializeComponent();
  }
}
