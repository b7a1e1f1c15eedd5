/*
 * Modal editor that hands one ST and its parent window to the guiST control, and ends with a true
 * result only when that control's Save reports success.
 */
using System.Windows;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace BradaVan.RIOS.CHWSTRAN
{
    public partial class Window_STEditor : Window
    {
        public Window_STEditor(IAssetRepository allAssets)
        {
            InitializeComponent();
            Topmost = true;

            guiST.AllAssets = allAssets;
        }

        public ST CurrentST { get; private set; }

        public Window_ScheduledTransmissions STMain { get; set; }

        /// <summary>
        /// STMain must be assigned before this call, because its current value is forwarded to
        /// guiST here.
        /// </summary>
        internal void Set(ST st)
        {
            CurrentST = st;
            guiST.Set(st, STMain);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // When Save returns false, DialogResult stays unset and the dialog remains open for
            // correction.
            if (guiST.Save())
            {
                DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
