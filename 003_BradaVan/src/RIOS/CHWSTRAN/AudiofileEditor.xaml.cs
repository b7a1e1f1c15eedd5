/*
 * Always-on-top editor window for one AUDIOFILE. Set must be called to bind it, and Save reports
 * success through DialogResult.
 */
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BradaVan.RIOS.CHWSTRAN
{
    public partial class Window_AudiofileEditor : Window
    {
        public Window_AudiofileEditor()
        {
            InitializeComponent();
            this.Topmost = true;
        }

        internal void Set(AUDIOFILE newItem)
        {
            this.VM = newItem;
            // Clearing the DataContext first makes WPF re-evaluate the bindings even when it
            // already points at this window.
            this.DataContext = null;
            this.DataContext = this;
        }

        public AUDIOFILE VM { get; set; }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
