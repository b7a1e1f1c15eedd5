/*
 * Defines the event arguments MainMenu raises. One carries the target grid with the picked color
 * index and color. The other carries only the target grid, for the street view, info window,
 * removal and video requests.
 */
namespace BradaVan.RIOS.CHW.GpsView
{
    /// <span class="code-SummaryComment"><summary></span>
    /// Routing GPS event
    /// <span class="code-SummaryComment"></summary></span>
    public class RgeColorChangedEventArgs
    {
        public RIOS.CHW.GpsView.SyGrid TargetGrid;
        public int ColorIndex;
        public System.Windows.Media.Color UncColor;

        public RgeColorChangedEventArgs(SyGrid targetGrid,
                                int colorIndex, System.Windows.Media.Color uncColor)
        {
            TargetGrid = targetGrid;
            ColorIndex = colorIndex;
            UncColor = uncColor;
        }
    }

    
    public class RgeAssetEventArgs
    {
        public RIOS.CHW.GpsView.SyGrid TargetGrid;

        public RgeAssetEventArgs(SyGrid targetGrid)
        {
            TargetGrid = targetGrid;
        }
    }

}
