using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PELDATRA.Admin
{
    /// <summary>
    /// One row per port right of the edited group, one check column per port.
    /// </summary>
    public partial class PortPermissionsControl : UserControl
    {
        public PortPermissionsControl()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            while (dataGrid1.Columns.Count > 1)
                dataGrid1.Columns.RemoveAt(1);
            RIOSUsersModel rum = DataContext as RIOSUsersModel;
            if (rum == null || rum.TempGroup == null)
                return;
            for (int i = 0; i < rum.TempGroup.NumPorts; i++)
                dataGrid1.Columns.Add(new DataGridCheckBoxColumn { Header = (i + 1).ToString(), Binding = new Binding(string.Format("IsAllowed[{0}]", i)) });
        }
    }
}
