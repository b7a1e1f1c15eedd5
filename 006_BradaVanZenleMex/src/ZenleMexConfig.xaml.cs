/*
 * Provides a WPF control that edits a SyMapConfig. A grid is bound to the config's MapsToLoad
 * list, and buttons add, remove, reorder and configure maps and open dialogs for map keys, SMTP
 * and location settings. Each edit made here, and each dialog that returns true, raises
 * ConfigChanged. The config's own SyMapConfigChanged event does the same once Config has been
 * assigned. When IsUserSetting is set, the editing buttons are hidden and double-click editing is
 * ignored. ValueTemplateSelector picks templates for option rows inside the SyMapConfigProperties
 * dialog.
 */
using BradaVan.Common.Visual;
using BradaVan.Global.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BradaVan.ZenleMex.Config;
using Microsoft.Win32;
using System.Web;
using System.Windows.Media;

namespace BradaVan.ZenleMex
{
    /// <summary>
    /// Interaction logic for ZenleMexConfig.xaml
    /// </summary>
    public partial class ZenleMexConfig : UserControl
    {
        /// <summary>
        /// Source tag passed to Log.WriteException from the handlers in this control.
        /// </summary>
        private static string ls = "ZenleMex//ZenleMexConfig";
        /// <summary>
        /// Raised with this control as sender and empty arguments whenever OnConfigChanged runs.
        /// </summary>
        public event EventHandler ConfigChanged;

       
        /// <summary>
        /// Starts as an empty config with no change handler attached; the Config setter replaces
        /// it.
        /// </summary>
        private SyMapConfig _config = new SyMapConfig();

        public SyMapConfig Config
        {
            get { return _config; }
            // Both branches assign first, so the handler removal and addition act on the new
            // object. Removing before adding keeps a single subscription when the same instance is
            // assigned twice. The value must not be null.
            set
            {
                if (_config == null)
                {
                    _config = value;
                    _config.SyMapConfigChanged += new EventHandler(m_config_SyMapConfigChanged);
                }
                else
                {
                    _config = value;
                    _config.SyMapConfigChanged -= new EventHandler(m_config_SyMapConfigChanged);
                    _config.SyMapConfigChanged += new EventHandler(m_config_SyMapConfigChanged);
                }
                // Rebinds the grid and resets button visibility on every assignment, so this
                // setter relies on InitializeComponent having run.
                this.mapsToLoadGrid.ItemsSource = this.Config.MapsToLoad;

                UpdateEnabled();

                // This runs after UpdateEnabled because that call resets the SMTP button to
                // Visible or Hidden. A later assignment without the flag shows the button again.
                if (_config.SyMapSmtpParams.HideSmtpSetter)
                    btnStmpSettings.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the buttons' layout space, so the panel does not
        /// shift between user and non-user settings.
        /// </summary>
        private void UpdateEnabled()
        {
            btnProperties.Visibility = btnStmpSettings.Visibility = btnMyLocationSettings.Visibility 
                = btnUp.Visibility = btnDown.Visibility = btnBingMapsKey.Visibility = btnGoogleMapsKey.Visibility 
                = btnDelete.Visibility = btnAdd.Visibility = _config.IsUserSetting ? Visibility.Hidden : Visibility.Visible;
        }

        private void m_config_SyMapConfigChanged(object sender, EventArgs e)
        {
            OnConfigChanged();
        }

        public ZenleMexConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the grid from MapsToLoad; assigning Config again rebinds it.
        /// </summary>
        public void Stop()
        {
            this.mapsToLoadGrid.ItemsSource = null;
        }

        /// <summary>
        /// Adds a Google Maps entry named New Map with a fresh Guid as its ID, then notifies
        /// listeners.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapConfig m = new MapConfig("New Map", SyMapType.GoogleMaps, true, false) { ID = Guid.NewGuid() };
                this.Config.AddMapConfig(m);
                OnConfigChanged();
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        private void DataGridCell_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Double-click editing is blocked for user settings, in line with the hidden
                // Properties button.
                if (_config.IsUserSetting) return;
                var cell = sender as DataGridCell;
                MapConfig m = cell.DataContext as MapConfig;
                DoPropertiesConfig(m);
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Runs in the preview phase, before the grid's own mouse handling, to focus and select the
        /// clicked cell. Cells that are already editing or are read-only are left alone.
        /// </summary>
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var cell = sender as DataGridCell;

                if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
                {
                    if (!cell.IsFocused)
                    {
                        cell.Focus();
                    }
                    var dataGrid = FindVisualParent<DataGrid>(cell);
                    if (dataGrid != null)
                    {
                        // In FullRow mode the row, not the cell, carries the selection, so the
                        // enclosing DataGridRow is selected instead.
                        if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                        {
                            if (!cell.IsSelected)
                            {
                                cell.IsSelected = true;
                            }
                        }
                        else
                        {
                            var row = FindVisualParent<DataGridRow>(cell);
                            if (row != null && !row.IsSelected)
                            {
                                row.IsSelected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }
        
        /// <summary>
        /// Walks up the visual tree starting with the element itself, so an element that is already
        /// a T is returned as is. Returns null at the root, or when a parent is a visual that is
        /// not a UIElement.
        /// </summary>
        private static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                if (parent is T parent1) return parent1;
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }

        private void btnProperties_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selection m is null and DoPropertiesConfig returns without doing
                // anything.
                MapConfig m = this.mapsToLoadGrid.SelectedItem as MapConfig;
                DoPropertiesConfig(m);
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Opens the options dialog that matches the map type for Google Earth, Esri and custom
        /// maps. Other types, null input and maps without options do nothing. ConfigChanged is
        /// raised only when the dialog result is true; a false or null result is ignored.
        /// </summary>
        private void DoPropertiesConfig(MapConfig obj)
        {
            if (obj == null) return;
            if (!obj.HasOptions) return;
            if (obj.Type == SyMapType.GoogleEarth)
            {
                var win = new GoogleEarthOptions(obj) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = win.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }

            }
            else if(obj.Type == SyMapType.EsriMaps)
            {
                var result = new SyMapConfigProperties(obj) { WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
            else if (obj.Type == SyMapType.CustomMaps)
            {
                var result = new CustomMapOptions(obj) { WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapConfig m = this.mapsToLoadGrid.SelectedItem as MapConfig;
                // ConfigChanged is raised whether or not an item was removed, including when
                // nothing is selected.
                this.Config.MapsToLoad.Remove(m);
                OnConfigChanged();
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapConfig m = this.mapsToLoadGrid.SelectedItem as MapConfig;
                int m_index = this.Config.MapsToLoad.IndexOf(m);
                // The check leaves the first item in place and skips negative results. For
                // example, an item at index 2 is removed, reinserted at 1, and the grid selection
                // follows it to 1.
                if (m_index > 0)
                {
                    this.Config.MapsToLoad.RemoveAt(m_index);
                    this.Config.MapsToLoad.Insert(m_index - 1, m);
                    this.mapsToLoadGrid.SelectedIndex = m_index - 1;
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapConfig m = this.mapsToLoadGrid.SelectedItem as MapConfig;
                int m_index = this.Config.MapsToLoad.IndexOf(m);
                // Skips negative indexes and the last item. With three maps, the item at index 1
                // is removed, reinserted at 2 and selected there.
                if (m_index >= 0 && m_index != this.Config.MapsToLoad.Count - 1)
                {
                    this.Config.MapsToLoad.RemoveAt(m_index);
                    this.Config.MapsToLoad.Insert(m_index + 1, m);
                    this.mapsToLoadGrid.SelectedIndex = m_index + 1;
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Single raise point for ConfigChanged; the null check skips the call when no listener is
        /// attached.
        /// </summary>
        private void OnConfigChanged()
        {
            if (ConfigChanged != null)
            {
                ConfigChanged.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// The dialog edits the GoogleMapsKeysConfig object passed to it; only a true result raises
        /// ConfigChanged.
        /// </summary>
        private void btnGoogleMapsKey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new GoogleMapsKeyWindow(this.Config.GoogleMapsKeysConfig) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = win.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Same pattern as the Google key dialog, working on BingMapsKeysConfig.
        /// </summary>
        private void btnBingMapsKey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new BingKeyWindow(this.Config.BingMapsKeysConfig) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = win.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Edits SyMapSmtpParams. It is reachable only while the SMTP button is visible, that is,
        /// when neither IsUserSetting nor HideSmtpSetter hides it.
        /// </summary>
        private void btnStmpSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new SmtpWindow(this.Config.SyMapSmtpParams) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = win.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Edits the config's MyLocationSettings; ConfigChanged follows only a true dialog result.
        /// </summary>
        private void btnMyLocationSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new MyLocationSettings(this.Config.MyLocationSettings) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                var result = win.ShowDialog();
                if (result != null && result == true)
                {
                    OnConfigChanged();
                }
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error - " + ex.Message);
                Log.WriteException(ls, ex);
            }
        }
    }

    /// <summary>
    /// Chooses a template for each item in a list of option rows, switching between a single-value
    /// and a multi-value template set from XAML.
    /// </summary>
    public class ValueTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SingleValueTemplate { get; set; }
        public DataTemplate MultiValueTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // For a Pair<MapOptions, string>, the multi-value template is used when the pair's key
            // has an entry in AllValidOptionSettings of the enclosing SyMapConfigProperties
            // window's Config. The container must sit inside such a window, because the lookup
            // result is used without a null check. Other item types go to the base selector.
            if (item is Pair<MapOptions, string> pair)
            {
                var win = FindVisualParent<SyMapConfigProperties>(container as FrameworkElement);
                if (win.Config.AllValidOptionSettings.ContainsKey(pair.Key))
                {
                    return MultiValueTemplate;
                }
                return SingleValueTemplate;
            }
            else
            {
                return base.SelectTemplate(item, container);
            }
        }
        /// <summary>
        /// Same walk as the control's helper: the element itself first, then its visual parents,
        /// returning null when nothing matches.
        /// </summary>
        private static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                if (parent is T parent1) return parent1;
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }
    }
}
