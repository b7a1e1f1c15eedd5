/*
 * Shows an always-on-top picker window: double-clicking the item list raises PlaylistSelected for
 * subscribers, and the Done button closes the window.
 */
namespace BradaVan.RIOS.MelraVia;

using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Interaction logic for Window_ItemListPicker.xaml
/// </summary>
public partial class Window_ItemListPicker : Window
{

  public event EventHandler PlaylistSelected;

  public ItemListItem[] SelectedTIs
  {
    get { return new ItemListItem[0]; }
  }

  public Window_ItemListPicker()
  {
    InitializeComponent();
    this.Topmost = true;
  }

  private void bntDone_Click(object sender, RoutedEventArgs e)
  {
    this.Close();
  }

  private void Itemlist_OnDoubleClicked(object sender, EventArgs e)
  {
    // The null check skips raising when no handler is attached, since invoking a null delegate
    // would throw.
    if (PlaylistSelected != null)
      PlaylistSelected(this, EventArgs.Empty);
  }
}
