/*
 * Lets the user pick playlists from the main window's TIs. The constructor loads them into the
 * playlists control, and double-clicking that control raises PlaylistSelected. Handlers then read
 * SelectedTIs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.STP;
using System.Windows.Controls.Primitives;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;


namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for Window_PlaylistPicker.xaml
    /// </summary>
    public partial class Window_PlaylistPicker : Window
    {
        public event EventHandler PlaylistSelected;
        /// <summary>
        /// Read from the control on each access rather than stored, so it gives the selection at
        /// the moment of reading.
        /// </summary>
        public TI[] SelectedTIs
        {
            get
            {
                return playlists.SelectedTIs;
            }
        }


        public Window_ScheduledTransmissions STMain { get; private set; }

        public Window_PlaylistPicker(Window_ScheduledTransmissions stMain)
        {
            InitializeComponent();

            STMain = stMain;

            Topmost = true; 

            playlists.SetTIs(STMain.TIs, STMain);
        }

        private void bntDone_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void playlists_DoubleClicked(object sender, EventArgs e)
        {
            if (PlaylistSelected != null)
                PlaylistSelected(this, EventArgs.Empty);
        }
    }
}
