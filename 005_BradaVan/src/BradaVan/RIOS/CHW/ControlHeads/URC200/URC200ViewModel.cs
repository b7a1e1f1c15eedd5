/*
 * Holds the latest decoded radio state; a change is announced only when RadioStateChanged is
 * called.
 */
using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.URC200
{
    public class URC200ViewModel : ControlHeadViewModelBase
    {
        public URC200State RadioState { get; set; }

        internal void RadioStateChanged()
        {
            OnPropertyChanged("RadioState");
        }
    }
}
