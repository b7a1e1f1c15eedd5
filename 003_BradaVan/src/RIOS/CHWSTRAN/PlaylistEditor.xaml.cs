/*
 * Always-on-top editor window for a PLAYLIST that hands loading and saving to the embedded
 * guiPlaylist control. Set must come before Save, and the window reports success through
 * DialogResult.
 */
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BradaVan.RIOS.CHWSTRAN
{
    public partial class Window_PlaylistEditor : Window
    {
        public Window_PlaylistEditor()
        {
            InitializeComponent();
            this.Topmost = true;
        }

        internal void Set(PLAYLIST newItem, Window_ScheduledTransmissions stMain)
        {
            CurrentTI = newItem;
            guiPlaylist.Set(newItem, stMain);
        }

        public TI CurrentTI { get; private set; }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closes only when Save returns true. On false the window stays open.
            if (guiPlaylist.Save())
            {
                this.DialogResult = true;
            }
        }
    }
}
