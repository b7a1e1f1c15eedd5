/*
 * Code-behind for the window that lists transfer requests; the mailbox model sets itself as the
 * DataContext and calls back into the window. It exposes the list control's item lookup for the
 * model's selection handling. It also rebuilds the GridView columns whenever the view mode
 * changes, and each column takes its cell template from a named resource.
 */
using System.Windows.Controls;
using System.Windows;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using System.Collections.Generic;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace PELDATRA.FTS
{
    /// <summary>
    /// Interaction logic for Window_AllTransfers.xaml
    /// </summary>
    public partial class Window_AllTransfers : WindowBase
    {

        private FTSManager mFTSManager;
        private IAssetRepository m_allAssets;

        public Window_AllTransfers(FTSManager FTSManager, IAssetRepository allAssets) : base()
        {
            // InitializeComponent runs first so lvBundles exists; the manager and repository are
            // only stored.
            InitializeComponent();
            m_allAssets = allAssets;
            mFTSManager = FTSManager;
        }


        internal void InitUI(List<IE_TransRequest> workSets)
        {
        }


        internal PB_TransRequest GetItemAt(int selectedIndex)
        {
            // Delegates to the lvBundles control, which resolves the index against its own items.
            return lvBundles.GetItemAt(selectedIndex);
        }



        private void AddColumnToGrid(GridView gv, string ColTitle, int ColWidth, string dataTemplateKey)
        {
            // The header is a GridViewColumnHeader so its font weight can be set, and the cell
            // template is fetched by key with FindResource, which throws if no resource has that
            // key.
            GridViewColumnHeader gvCol = new GridViewColumnHeader();
            gvCol.Content = ColTitle;
            gvCol.FontWeight = System.Windows.FontWeights.Medium;

            DataTemplate dt = (DataTemplate)FindResource(dataTemplateKey);
            GridViewColumn gvc = new GridViewColumn()
            {
                Width = ColWidth,
                Header = gvCol,
                CellTemplate = dt
            };
            gv.Columns.Add(gvc);       
        }



        public void SetupGridColumns(FTViewMode mode)
        {
            // Every mode clears the columns first, so repeated calls never stack duplicates. The
            // all and incoming views get four columns, 540 units wide in total; the outgoing view
            // drops Sender, because those rows are the local asset's own requests, which leaves
            // 440.
            switch (mode)
            {
                
                case FTViewMode.FTShowAll:
                    // Sender is relevant
                    {
                        GridView gv = (GridView)lvBundles.lvBundles.View;
                        gv.Columns.Clear();
                        AddColumnToGrid(gv, "Bundle Name", 200, "xg_DataName");
                        AddColumnToGrid(gv, "Sender", 100, "xg_SenderName");
                        AddColumnToGrid(gv, "Date/Time", 140, "xg_RequestDateTime");
                        AddColumnToGrid(gv, "State", 100, "xg_StatusLabel");
                    }
                    break;
                case FTViewMode.FTShowIncoming:
                    // Sender is relevant
                    {
                        GridView gv = (GridView)lvBundles.lvBundles.View;
                        gv.Columns.Clear();
                        AddColumnToGrid(gv, "Bundle Name", 200, "xg_DataName");
                        AddColumnToGrid(gv, "Sender", 100, "xg_SenderName");
                        AddColumnToGrid(gv, "Date/Time", 140, "xg_RequestDateTime");
                        AddColumnToGrid(gv, "State", 100, "xg_StatusLabel");
                    }
                    break;
                case FTViewMode.FTShowOutgoing:
                    {
                        GridView gv = (GridView)lvBundles.lvBundles.View;
                        gv.Columns.Clear();
                        AddColumnToGrid(gv, "Bundle Name", 200, "xg_DataName");
                        AddColumnToGrid(gv, "Date/Time", 140, "xg_RequestDateTime");
                        AddColumnToGrid(gv, "State", 100, "xg_StatusLabel");
                    }
                    break;
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the same four-column layout as FTShowAll, whatever the current view mode
            // is.
            GridView gv = (GridView)lvBundles.lvBundles.View;
            gv.Columns.Clear();
            AddColumnToGrid(gv, "Bundle Name", 200, "xg_DataName");
            AddColumnToGrid(gv, "Sender", 100, "xg_SenderName");
            AddColumnToGrid(gv, "Date/Time", 140, "xg_RequestDateTime");
            AddColumnToGrid(gv, "State", 100, "xg_StatusLabel");

        }
    }
}
