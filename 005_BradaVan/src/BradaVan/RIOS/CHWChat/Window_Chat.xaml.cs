using System.Windows;

namespace BradaVan.RIOS.CHWChat
{
    public partial class Window_Chat : Window
    {
        public Window_Chat()
        {
            InitializeComponent();
        }
    }
}
