using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The fields and rights of the access group being edited (RIOSUsersModel.TempGroup).
    /// </summary>
    public partial class AccessGroupRecordEditor : UserControl
    {
        public AccessGroupRecordEditor()
        {
            InitializeComponent();
        }
    }
}
