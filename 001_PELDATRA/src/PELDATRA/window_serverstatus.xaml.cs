using System.Windows;
using System.Windows.Controls;

namespace PELDATRA
{
    /// <summary>
    /// Interaction logic for Window_ServerStatus.xaml
    /// </summary>
    public partial class Window_ServerStatus : Window
    {
        /// <summary>
        /// The layout holds one empty tab, tabItem0; this class adds nothing to it.
        /// </summary>
        public Window_ServerStatus()
        {
            InitializeComponent();
        }
    }
}
