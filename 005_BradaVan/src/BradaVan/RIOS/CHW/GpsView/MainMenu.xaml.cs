/*
 * Backs a popup menu for one map asset, identified by the SyGrid it was opened for. The heading
 * shows the asset's name, with its video source in parentheses when it has one, in the grid's
 * background brush. Each menu item raises its matching event with the target grid and then closes
 * the window. Changing the color hides the menu and shows a color picker: a confirmed pick raises
 * RgeColorChanged, and a cancel reopens the menu modally. Success tells the caller whether a color
 * was chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.Global.Tools;
using MediaColor = System.Windows.Media.Color;


namespace BradaVan.RIOS.CHW.GpsView
{
    /// <span class="code-SummaryComment"><summary></span>
    /// Interaction logic for MainMenu.xaml
    /// <span class="code-SummaryComment"></summary></span>
    public partial class MainMenu : Window
    {
        private SyGrid m_targetGrid;
        private IAssetRepository m_allAssets;

        /// <summary>
        /// Set to true only by a confirmed color pick. Escape sets it to false, and the other items
        /// leave it unchanged.
        /// </summary>
        private bool m_success;

        public event RgeColorChangedHandler RgeColorChanged;
        public event RgeAssetChangeHandler RgeStreetViewAssetChanged;
        public event RgeAssetChangeHandler RgeToggleInfoWindow;
        public event RgeAssetChangeHandler RgeRemoveAsset;
        public event RgeAssetChangeHandler RgeShowVideo;

        public MainMenu(SyGrid targetGrid, bool isCollab, IAssetRepository allAssets)
        {
            m_allAssets = allAssets;
            m_targetGrid = targetGrid;
            InitializeComponent();
            // When isCollab is true, the remove item is taken out of the panel, so RgeRemoveAsset
            // cannot be raised from this menu.
            if (isCollab)
            {
                mainMenuPanel.Children.Remove(gridRemoveAsset);
            }
            // Lets Escape close the menu with Success false.
            this.KeyUp += new KeyEventHandler(MainMenu_KeyUp);
            SetAssetName();
        }

        private void SetAssetName()
        {
            try
            {
                // The grid's TargetID is the raw ID used to find the asset in the repository.
                AssetID aid = new AssetID(m_targetGrid.TargetID);
                string name = aid.Name;
                Asset asset;
                // If the asset is not found, the heading keeps the text set in the XAML.
                if (m_allAssets.TryGetAsset(aid, out asset))
                {
                    string vSrcName = asset.GetVideoSourceName();
                    // An empty video source name means the asset name alone. Otherwise the result
                    // looks like "Unit1(Front)".
                    if (vSrcName == "")
                    {
                        this.txtBlockHeading.Text = asset.AssetName;
                    }
                    else
                    {
                        this.txtBlockHeading.Text = string.Format("{0}({1})", asset.AssetName, vSrcName);
                    }

                }

                // Using the grid's background brush gives the heading the same color as the
                // asset's marker. The drop shadow below keeps light colors readable.
                txtBlockHeading.Foreground = m_targetGrid.Background;
                txtBlockHeading.FontWeight = FontWeights.DemiBold;
                System.Windows.Media.Effects.DropShadowEffect dse = new System.Windows.Media.Effects.DropShadowEffect();
                dse.ShadowDepth = 1.5;
                dse.Direction = 330;
                dse.Color = Colors.Black;
                dse.Opacity = 0.9;
                dse.BlurRadius = 3.0;
                txtBlockHeading.Effect = dse;

            }
            catch (Exception exc)
            {
                // A failure here is only logged, so the menu still opens even if the heading could
                // not be set.
                Log.WriteException("GpsViewer/MainMenu", exc);
            }
        }

        private void MainMenu_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                m_success = false;
                this.Close();
            }
        }

        public bool Success
        {
            get { return m_success; }
        }

        private void canvasClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void gridChangeColor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The menu is hidden, not closed, so it can be shown again if the pick is cancelled.
            // The picker is centered on the menu's own owner.
            ColorPick frmPickColor = new ColorPick();
            this.Hide();
            frmPickColor.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            frmPickColor.Owner = this.Owner;
            frmPickColor.ShowDialog();

            if (frmPickColor.Success)
            {
                m_success = true;
                if (this.RgeColorChanged != null)
                {
                    var evtArgs = new RgeColorChangedEventArgs(m_targetGrid, frmPickColor.ColorIndex, frmPickColor.UncColor);

                    this.RgeColorChanged(this, evtArgs);
                }
            }
            else
            {
                // Cancelling brings the menu back modally, so the user can choose another item or
                // close it.
                this.ShowDialog();
            }
        }



        /// <summary>
        /// This handler and the three below close the menu even when nothing is subscribed, so a
        /// click always dismisses it.
        /// </summary>
        private void gridStreetViewSet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RgeStreetViewAssetChanged != null)
            {
                this.RgeStreetViewAssetChanged(this, new RgeAssetEventArgs(m_targetGrid));
            }
            this.Close();
        }

        private void gridRemoveAsset_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RgeRemoveAsset != null)
            {
                this.RgeRemoveAsset(this, new RgeAssetEventArgs(m_targetGrid));
            }
            this.Close();
        }

        private void gridToggleInfoWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RgeToggleInfoWindow != null)
            {
                this.RgeToggleInfoWindow(this, new RgeAssetEventArgs(m_targetGrid));
            }
            this.Close();
        }

        private void gridShowVideo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RgeShowVideo != null)
            {
                this.RgeShowVideo(this, new RgeAssetEventArgs(m_targetGrid));
            }
            this.Close();
        }
    }
}
