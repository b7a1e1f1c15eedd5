using System.ComponentModel;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    public class ControlHeadViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The asset whose control head this is.</summary>
        public AssetID RelatedAsset { get; set; }
        public LOID LOID { get; set; }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
