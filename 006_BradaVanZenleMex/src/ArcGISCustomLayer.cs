using ESRI.ArcGIS.Client;

namespace BradaVan.ZenleMex
{
    /// <summary>A tiled layer whose tiles come from a URL template: {0} zoom level, {1} column (x), {2} row (y).</summary>
    public class ArcGISCustomLayer : TiledLayer
    {
        public ArcGISCustomLayer(string urlTemplate)
        {
            UrlTemplate = urlTemplate;
        }

        public string UrlTemplate { get; }

        public string GetTileUrl(int level, int row, int col)
        {
            return string.Format(UrlTemplate, level, col, row);
        }
    }
}
