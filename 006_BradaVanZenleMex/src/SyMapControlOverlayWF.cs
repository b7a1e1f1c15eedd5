using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace BradaVan.ZenleMex
{
    /// <summary>Puts a SyMapControl into a WPF grid, through the grid's WindowsFormsHost (one is added if there is none).</summary>
    public class SyMapControlOverlayWF
    {
        public SyMapControl SyMapControl { get; }

        public SyMapControlOverlayWF(Grid grid)
        {
            WindowsFormsHost host = grid.Children.OfType<WindowsFormsHost>().FirstOrDefault();
            if (host == null)
            {
                host = new WindowsFormsHost();
                grid.Children.Add(host);
            }
            SyMapControl = new SyMapControl();
            host.Child = SyMapControl;
        }

        /// <summary>Closes the map engines when the hosting window closes.</summary>
        public void DeInit()
        {
            SyMapControl.DeinitMaps();
        }
    }
}
