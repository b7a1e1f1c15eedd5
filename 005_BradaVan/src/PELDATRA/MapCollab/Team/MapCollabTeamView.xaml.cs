/*
 * Code-behind for the team dialog. On load it records where the picker window should open and
 * focuses the name box. On closing it runs the view model's ClosingCommand, so any open picker
 * closes with the dialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.MapCollab.Team
{
    public partial class MapCollabTeamView
    {
        public MapCollabTeamView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MapCollabTeamView_Loaded);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            var viewModel = this.DataContext as MapCollabTeamVM;
            if (viewModel != null)
            {
                if (viewModel.ClosingCommand.CanExecute(null))
                {
                    viewModel.ClosingCommand.Execute(null);
                }
            }

            base.OnClosing(e);
        }

        void MapCollabTeamView_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as MapCollabTeamVM;
            var parentWindow = Window.GetWindow(this);

            if (viewModel != null && parentWindow != null)
            {
                // The picker's left edge is the dialog's right edge; for example, Left 100 and
                // Width 400 give 500.
                viewModel.WindowRight = parentWindow.Left + parentWindow.Width;
                viewModel.WindowTop = parentWindow.Top;
            }

            TxtName.Focus();
            TxtName.SelectAll();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }
    }
}
