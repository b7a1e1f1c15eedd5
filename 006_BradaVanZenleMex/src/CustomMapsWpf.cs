/*
 * Puts a map tile layer built from the configured custom base URL at the bottom of the map's
 * layers, hiding the online map grid first. The layer is created and wired to the load handlers
 * only on the first successful switch; later switches insert the same instance again.
 */
using ESRI.ArcGIS.Client;

namespace BradaVan.ZenleMex
{
    internal class CustomMapsWpf : ArcGISMapsWpf
    {
        private ArcGISCustomLayer _arcGisCustomLayer;

        protected override void DoSwitchLayer()
        {
            onlineMapGrid.Visibility = System.Windows.Visibility.Hidden;
            // _arcGisCustomLayer is already configured
            if (_arcGisCustomLayer != null)
            {
                // Index 0 places the layer beneath every other layer. Because the cached layer was
                // set up earlier, the initialized handler is called directly with a null argument
                // instead of through the event.
                Map.Layers.Insert(0, _arcGisCustomLayer);
                m_Layer_Initialized(_arcGisCustomLayer, null);
            }
            else
            {
                // With a blank base URL the method returns before any layer is created, so the
                // field stays null and a later switch checks the configuration again.
                if (string.IsNullOrWhiteSpace(MapConfig.Options[MapOptions.Custom_BaseUrl]))
                {
                    return;
                }
                string customMapUri = MapConfig.Options[MapOptions.Custom_BaseUrl] + @"/{0}/{1}/{2}.png";
                _arcGisCustomLayer = new ArcGISCustomLayer(customMapUri);
                Map.Layers.Insert(0, _arcGisCustomLayer);
                _arcGisCustomLayer.ID = "aCustomOsmLayer";
                _arcGisCustomLayer.Initialized += m_Layer_Initialized;
                _arcGisCustomLayer.TileLoaded += m_Layer_TilesLoaded;
                _arcGisCustomLayer.TileLoading += m_Layer_TileLoading;
                TxtAttribution.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
