/*
 * A WPF user control that lists TI items sorted by name and offers add, delete and properties
 * commands for its markup to bind to. The constructor creates the collection, its sorted view and
 * the commands before InitializeComponent, then sets the control as its own DataContext so
 * bindings resolve against these properties. Double-clicking a row raises DoubleClicked and then
 * calls ModifyPlaylist. A selection change asks WPF to recheck which commands are enabled.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.Common.Visual;
using BradaVan.Common.Visual.MVVM;
using System.ComponentModel;
using System.Windows.Media;

namespace BradaVan.RIOS.MelraVia
{
    public partial class GUI_ItemList : UserControl
    {
        bool m_allowEdit;

        public event EventHandler DoubleClicked;

        public TI[] SelectedTIs
        {
            get
            {
                return new TI[]{};
            }
        }

        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set { m_allowEdit = value; }
        }
        
        public ObservableCollection<TI> TIs
        {
            get;
            private set;
        }

        public ICollectionView TIsView
        {
            get;
            private set;
        }

        public GUIAction CreatePlaylistCommand
        {
            get;
            private set;
        }

        public GUIAction DeletePlaylistCommand
        {
            get;
            private set;
        }

        public GUIAction ModifyPlaylistCommand
        {
            get;
            private set;
        }

        public GUI_ItemList()
        {
            this.TIs = new ObservableCollection<TI>();
            // The default view is shared by every binding to TIs, so sorting it changes the
            // displayed order without reordering the collection itself.
            this.TIsView = CollectionViewSource.GetDefaultView(this.TIs);
            // The property is named by string and looked up at runtime, so it must stay in step
            // with the property on the items.
            this.TIsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));

            this.CreatePlaylistCommand = new GUIAction(delegate(object param) { CreatePlaylist(); }, "Add Playlist", "Resources/list16_add.png");
            // The second delegate is the can-execute check, which WPF re-runs whenever a requery
            // is suggested.
            this.DeletePlaylistCommand = new GUIAction(delegate(object param) { DeletePlaylist(); }, delegate(object param) { return CanDeletePlaylist(); }, "Delete", "/CHWCommon;component/Resources/erase.png");
            this.ModifyPlaylistCommand = new GUIAction(delegate(object param) { ModifyPlaylist(); }, delegate(object param) { return CanModifyPlaylist(); }, "Properties", "/CHWCommon;component/Resources/properties16.png");

            InitializeComponent();

            this.DataContext = this;
        }

        public void CreatePlaylist()
        {
            PLAYLIST ti = new PLAYLIST();
            ti.Name = "(new)";
            // Each new item gets a fresh Guid as its ID.
            ti.ID = Guid.NewGuid();
        }
        
        public void DeletePlaylist()
        {
            
        }

        public bool CanDeletePlaylist()
        {
            return false;
        }

        public void ModifyPlaylist()
        {
            
        }

        public bool CanModifyPlaylist()
        {
            // Properties reuses the delete rule, so both commands are enabled or disabled
            // together.
            return CanDeletePlaylist();
        }

        private void lvTI_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element hit, such as a TextBlock inside a row
            // template, not the row itself.
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            // iteratively traverse the visual tree
            while ((dep != null) &&
                    !(dep is Control))
            {
                // The walk stops at the first Control ancestor.
                dep = VisualTreeHelper.GetParent(dep);
            }
                  
            // A double-click on empty list space stops at the ListView rather than a ListViewItem,
            // so nothing fires.
            if (!(dep is ListViewItem))
                return;

            if (this.DoubleClicked != null)
                this.DoubleClicked(this, EventArgs.Empty);

            ModifyPlaylist();
        }

        private void lvTI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Forces every command's CanExecute to run again, so the Delete and Properties buttons
            // follow the new selection.
            CommandManager.InvalidateRequerySuggested();
        }
    }


    public class ItemListItem
    {

    }
}
