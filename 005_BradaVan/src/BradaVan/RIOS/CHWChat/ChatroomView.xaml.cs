using System.Windows.Controls;

namespace BradaVan.RIOS.CHWChat
{
    public partial class ChatroomView : UserControl
    {
        public ChatroomView()
        {
            InitializeComponent();
        }
    }
}
