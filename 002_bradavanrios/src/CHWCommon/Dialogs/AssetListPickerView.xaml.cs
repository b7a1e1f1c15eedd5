using System.Windows;

namespace BradaVan.RIOS.CHWCommon.Dialogs
{
    public partial class AssetListPickerView : Window
    {
        public AssetListPickerView()
        {
            InitializeComponent();
        }
    }
}
