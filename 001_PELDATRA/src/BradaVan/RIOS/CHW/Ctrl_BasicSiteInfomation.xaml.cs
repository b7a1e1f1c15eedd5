using System.Windows.Controls;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// The fields of the site entry being added or edited (SiteListModel.TempNewSite).
    /// </summary>
    public partial class Ctrl_BasicSiteInfomation : UserControl
    {
        public Ctrl_BasicSiteInfomation()
        {
            InitializeComponent();
        }
    }
}
