using System.Windows;

namespace BradaVan.RIOS.CHWChat
{
    public partial class Window_DetachedChat : Window
    {
        public Window_DetachedChat()
        {
            InitializeComponent();
        }
    }
}
