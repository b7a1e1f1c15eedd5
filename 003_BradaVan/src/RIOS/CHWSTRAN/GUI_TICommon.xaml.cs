/*
 * WPF user control code-behind that focuses and selects the name text box on load.
 */
using System.Windows;
using System.Windows.Controls;


namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for GUI_TICommon.xaml
    /// </summary>
    public partial class GUI_TICommon : UserControl
    {
        public GUI_TICommon()
        {
            InitializeComponent();
          
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtName.Focus();
            // Selected text lets the first keystroke replace the existing name.
            this.txtName.SelectAll();
        }

        
    }
}
