using System.Windows.Controls;

namespace BradaVan.RIOS.CHWCommon.Dialogs
{
    /// <summary>Shows an AssetListVM (its DataContext).</summary>
    public partial class AssetListView : UserControl
    {
        public AssetListView()
        {
            InitializeComponent();
        }
    }
}
