/*
 * Window for editing one access group. ProtectSysGroups locks the group name box when the model's
 * TempGroup is a system group.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_GroupRecord.xaml
    /// </summary>
    public partial class Window_GroupRecord : Window
    {
        public Window_GroupRecord()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this after DataContext is set to a RIOSUsersModel with TempGroup filled in;
        /// otherwise it does nothing. The lock works one way: a non-system group does not make the
        /// box writable again.
        /// </summary>
        public void ProtectSysGroups()
        {
            RIOSUsersModel mdl = DataContext as RIOSUsersModel;
            if (mdl != null)
            {
                RIOSUserGroup grp = mdl.TempGroup;
                if (grp != null)
                {
                    if (grp.IsSystemGroup == true)
                    {
                        accessGroupRecordEditor1.tbGroupName.IsReadOnly = true;
                        accessGroupRecordEditor1.tbGroupName.Background = new SolidColorBrush(Colors.BlanchedAlmond);
                    }
                }
            }
        }
    }
}
