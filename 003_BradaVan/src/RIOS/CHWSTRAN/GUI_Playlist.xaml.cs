using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Editor of one playlist's items: audio files from the site's alert files, silences and other
    /// playlists. The items are written back to the playlist only by Save.
    /// </summary>
    public partial class GUI_Playlist : UserControl
    {
        public GUI_Playlist()
        {
            Items = new ObservableCollection<TI>();
            AddAudiofileCommand = new GUIAction(param => AddAudiofiles(), "Add Audio File");
            AddSilenceCommand = new GUIAction(param => AddSilence(), "Add Silence");
            AddPlaylistCommand = new GUIAction(param => AddPlaylists(), "Add Playlist");
            ModifyItemCommand = new GUIAction(param => ModifyItem(), param => lvItems.SelectedItem != null, "Properties");
            RemoveItemCommand = new GUIAction(param => RemoveItems(), param => lvItems.SelectedItem != null, "Remove");
            InitializeComponent();
        }

        public GUIAction AddAudiofileCommand { get; private set; }
        public GUIAction AddSilenceCommand { get; private set; }
        public GUIAction AddPlaylistCommand { get; private set; }
        public GUIAction ModifyItemCommand { get; private set; }
        public GUIAction RemoveItemCommand { get; private set; }

        public PLAYLIST VM { get; private set; }

        public ObservableCollection<TI> Items { get; private set; }

        public Window_ScheduledTransmissions STMain { get; private set; }

        public void Set(PLAYLIST playlist, Window_ScheduledTransmissions stMain)
        {
            VM = playlist;
            STMain = stMain;
            Items.Clear();
            if (playlist != null)
            {
                foreach (TI ti in playlist.Items)
                    Items.Add(ti);
            }
            DataContext = null;
            DataContext = this;
        }

        /// <summary>False when no playlist was set (the transmission holds another kind of item).</summary>
        public bool Save()
        {
            if (VM == null)
                return false;
            VM.Items.Clear();
            VM.Items.AddRange(Items);
            return true;
        }

        private void AddAudiofiles()
        {
            var picker = new Window_AlertfilePicker(STMain);
            picker.FileSelected += (sender, e) =>
            {
                foreach (string file in e.SelectedFiles)
                    Items.Add(new AUDIOFILE(file) { Name = Path.GetFileNameWithoutExtension(file) });
            };
            picker.ShowDialog();
        }

        private void AddSilence()
        {
            var dlg = new Window_SilenceEditor();
            var silence = new SILENCE();
            dlg.Set(silence);
            if (dlg.ShowDialog() == true)
                Items.Add(silence);
        }

        private void AddPlaylists()
        {
            var picker = new Window_PlaylistPicker(STMain);
            picker.PlaylistSelected += (sender, e) =>
            {
                foreach (TI ti in picker.SelectedTIs)
                    Items.Add(ti);
            };
            picker.ShowDialog();
        }

        /// <summary>Audio files and silences are edited on a copy, which replaces the item on Save.</summary>
        private void ModifyItem()
        {
            int index = lvItems.SelectedIndex;
            TI copy = null;
            if (Items[index] is AUDIOFILE)
            {
                var dlg = new Window_AudiofileEditor();
                var file = new AUDIOFILE();
                file.CopyContent(Items[index]);
                dlg.Set(file);
                if (dlg.ShowDialog() == true)
                    copy = file;
            }
            else if (Items[index] is SILENCE)
            {
                var dlg = new Window_SilenceEditor();
                var silence = new SILENCE();
                silence.CopyContent(Items[index]);
                dlg.Set(silence);
                if (dlg.ShowDialog() == true)
                    copy = silence;
            }
            if (copy != null)
                Items[index] = copy;
        }

        private void RemoveItems()
        {
            var selected = new TI[lvItems.SelectedItems.Count];
            lvItems.SelectedItems.CopyTo(selected, 0);
            foreach (TI ti in selected)
                Items.Remove(ti);
        }

        private void lvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lvItems.SelectedItem != null)
                ModifyItem();
        }
    }
}
