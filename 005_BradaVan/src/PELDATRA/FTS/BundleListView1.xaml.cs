using System.Windows.Controls;
using System.Windows.Input;
using BradaVan.RIOS.CHW.FTS;

namespace PELDATRA.FTS
{
    /// <summary>
    /// The mailbox list: one row per bundle of the model's Worksets.
    /// </summary>
    public partial class BundleListView1 : UserControl
    {
        public BundleListView1()
        {
            InitializeComponent();
        }

        public PB_TransRequest GetItemAt(int index)
        {
            return lvBundles.Items[index] as PB_TransRequest;
        }

        private void lvBundles_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FTSMailboxModel m = DataContext as FTSMailboxModel;
            if (m != null)
            {
                m.OnBundleDblClick();
            }
        }
    }
}
