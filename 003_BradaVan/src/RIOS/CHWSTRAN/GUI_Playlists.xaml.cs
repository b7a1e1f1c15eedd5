/*
 * Shows a name-sorted list of TI items and turns the user's create, modify and delete actions into
 * STP request PDUs sent to the transmission module at STMain's site. SetTIs fills the list and
 * must run before any command sends anything, because SendPDU reads STMain.SiteID; AddOrUpdateTI
 * and DeleteTI then patch single entries. The three GUIAction commands depend on the list
 * selection for their enabled state, so selection and list changes call
 * CommandManager.InvalidateRequerySuggested. Create and modify open Window_PlaylistEditor modally
 * and send a request only when the dialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using System.Collections.ObjectModel;
using BradaVan.RIOS.CHWCommon.STP;
using System.ComponentModel;
using System.Windows.Data;
using BradaVan.RIOS.CHWCommon;
using System.Collections.Generic;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Prot;
using BradaVan.Global;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for GUI_Playlists.xaml
    /// </summary>
    public partial class GUI_Playlists : UserControl
    {
        public TI[] SelectedTIs
        {
            get
            {
                // Selected items that are not TI become null entries, so the array length always
                // equals the selection count.
                TI[] arr = new TI[lvTI.SelectedItems.Count];
                for (int i = 0; i < lvTI.SelectedItems.Count; i++)
                    arr[i] = lvTI.SelectedItems[i] as TI;

                return arr;
            }
        }

        public event EventHandler DoubleClicked;

        // --------------------------------------------------
        private bool m_allowEdit = false;
        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set
            {
                m_allowEdit = value;
                // Collapsed rather than Hidden, so tbEditButtons and men take no layout space when
                // editing is off.
                tbEditButtons.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                men.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public ObservableCollection<TI> TIs
        {
            get; private set;
        }

        public ICollectionView TIsView
        {
            get; private set;
        }

        public Window_ScheduledTransmissions STMain { get; private set; }

        public GUI_Playlists()
        {
            TIs = new ObservableCollection<TI>();
            TIsView = CollectionViewSource.GetDefaultView(TIs);
            // Sorting the default view by Name ascending keeps whatever binds to TIsView in name
            // order, even though AddOrUpdateTI appends replaced items at the end of TIs.
            TIsView.SortDescriptions.Add(new SortDescription("Name",
                System.ComponentModel.ListSortDirection.Ascending));

            CreatePlaylistCommand = new GUIAction(param => CreatePlaylist(), "Add Playlist", "Resources/list16_add.png");
            DeletePlaylistCommand = new GUIAction(param => DeletePlaylist(), param => CanDeletePlaylist(), "Delete", "/CHWCommon;component/Resources/erase.png");
            ModifyPlaylistCommand = new GUIAction(param => ModifyPlaylist(), param => CanModifyPlaylist(), "Properties", "/CHWCommon;component/Resources/properties16.png");

            InitializeComponent();
            // Bindings resolve against this control, which exposes TIsView and the three commands.
            DataContext = this;
        }
        public GUIAction CreatePlaylistCommand
        {
            get; private set;
        }
        public GUIAction DeletePlaylistCommand
        {
            get; private set;
        }
        public GUIAction ModifyPlaylistCommand
        {
            get; private set;
        }

        public void CreatePlaylist()
        {
            var wpl = new Window_PlaylistEditor();
            PLAYLIST newPL = new PLAYLIST();
            newPL.Name = "(new)";
            // A fresh Guid gives the new playlist its ID; nothing is added to TIs here, so the
            // list changes only when AddOrUpdateTI is later called.
            newPL.ID = Guid.NewGuid();
            wpl.Set(newPL, STMain);

            var ret = wpl.ShowDialog();
            if (ret == true)
            {
                var pdu = new STPPDU(STPPDUCODE.CREATE_PLAYLIST_REQ);
                pdu.TI = wpl.CurrentTI;
                SendPDU(pdu);
            }
        }

        public void DeletePlaylist()
        {
            // The selection is copied first because removing items from TIs also removes them from
            // lvTI.SelectedItems, which would break enumerating that collection directly.
            List<TI> selectedItems = new List<TI>();
            foreach (var item in lvTI.SelectedItems)
            {
                selectedItems.Add(item as TI);
            }

            foreach (var item in selectedItems)
            {
                // Each item is removed locally at once, and one DELETE_TI_REQ carrying its ID is
                // sent per selected item.
                TIs.Remove(item);
                var pdu = new STPPDU(STPPDUCODE.DELETE_TI_REQ);
                pdu.ID = item.ID;
                SendPDU(pdu);
            }
        }

        public bool CanDeletePlaylist()
        {
            return lvTI.SelectedItem != null;
        }

        public void ModifyPlaylist()
        {
            // A double-click also calls this method, so this check stops read-only views from
            // opening the editor; no selection or a non-PLAYLIST selection does nothing.
            if (AllowEdit)
            {
                TI selectedTI = lvTI.SelectedItem as TI;

                if (selectedTI is PLAYLIST)
                {
                    var wpl = new Window_PlaylistEditor();
                    var pl = new PLAYLIST();
                    // The editor works on a new PLAYLIST filled through CopyContent, not on the
                    // instance held in TIs.
                    pl.CopyContent(selectedTI as PLAYLIST);
                    wpl.Set(pl, STMain);

                    var ret = wpl.ShowDialog();
                    if (ret == true)
                    {
                        var pdu = new STPPDU(STPPDUCODE.MODIFY_PLAYLIST_REQ);
                        pdu.TI = wpl.CurrentTI;
                        SendPDU(pdu);
                    }
                }
            }
        }

        public bool CanModifyPlaylist()
        {
            // Same rule as delete: enabled exactly when something is selected.
            return CanDeletePlaylist();
        }

        public void SetTIs(TI[] tis, Window_ScheduledTransmissions stMain)
        {
            STMain = stMain;
            this.TIs.Clear();
            foreach (var ti in tis)
                this.TIs.Add(ti);

            // The list contents just changed, so the commands' CanExecute is re-evaluated.
            CommandManager.InvalidateRequerySuggested();
        }

        internal void AddOrUpdateTI(TI ti)
        {
            // sel only serves as a flag for whether the updated item was the selected one; its
            // index value is never used.
            int sel = -1;
            if ((lvTI.SelectedItem != null) &&
                ((lvTI.SelectedItem as TI).ID == ti.ID))
            {
                sel = lvTI.SelectedIndex;
            }
            for (int i = 0; i < TIs.Count; i++)
            {
                if (TIs[i].ID == ti.ID)
                {
                    // The old entry is replaced by removing it and appending ti, and the selection
                    // is moved to the new object. Example: if the item with ID X is selected and
                    // an update for X arrives, the old X is removed, ti is appended and
                    // lvTI.SelectedItem becomes ti.
                    TIs.RemoveAt(i);
                    TIs.Add(ti);
                    if (sel > -1)
                        lvTI.SelectedItem = ti;
                    return;
                }
            }
            // No entry has this ID, so ti is appended as new.
            TIs.Add(ti);
        }

        internal void DeleteTI(Guid? id)
        {
            for (int i = 0; i < TIs.Count; i++)
            {
                // Only the first entry with a matching ID is removed.
                if (TIs[i].ID == id)
                {
                    TIs.RemoveAt(i);
                    return;
                }
            }
        }

        private void SendPDU(STPPDU pdu)
        {
            // The PDU is encoded as an STP request and addressed to the STRAN module at STMain's
            // site; STMain stays null until SetTIs has run.
            MsgService.SendModuleMessage(pdu.Encode(IE.STP_Request),
                STMain.SiteID, RIOSConst.MODULE_STRAN);
        }

        private void lvTI_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject src = (DependencyObject)e.OriginalSource;
            // Walks up the visual tree to the nearest Control, so double-clicks on headers or
            // scrollbars, whose nearest Control is not a ListViewItem, are ignored.
            while (!(src is Control))
                src = System.Windows.Media.VisualTreeHelper.GetParent(src);

            if (!(src is ListViewItem))
                return;

            // Listeners are notified before ModifyPlaylist opens its modal editor.
            DoubleClicked?.Invoke(this, EventArgs.Empty);

            ModifyPlaylist();
        }

        private void lvTI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
