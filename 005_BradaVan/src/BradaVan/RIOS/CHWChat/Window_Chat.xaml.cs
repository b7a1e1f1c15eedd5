using System.Windows;

namespace BradaVan.RIOS.CHWChat
{
    public partial class Window_Chat : Window
    {
        public Window_Chat()
        {
            InitializeComponent();
        }

        static Window_Chat s_open;

        /// <summary>
        /// Opens the chat window on the controller, or closes it when it is already open.
        /// </summary>
        internal static void Toggle(ChatController chat)
        {
            if (s_open != null) {
                s_open.Close();
                return;
            }
            s_open = new Window_Chat { DataContext = chat };
            s_open.Closed += (s, e) => s_open = null;
            s_open.Show();
        }
    }
}
