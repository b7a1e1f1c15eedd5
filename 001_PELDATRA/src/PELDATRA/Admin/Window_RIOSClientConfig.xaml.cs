using System.Windows;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Hosts the client setup tabs over a ClientConfigModel.
    /// </summary>
    public partial class Window_RIOSClientConfig : Window
    {
        public Window_RIOSClientConfig()
        {
            InitializeComponent();
        }

        public void setDataModel()
        {
            ctrlClientSetup.DataContext = DataContext;
        }
    }
}
