/*
 * Draws tool strips with the system renderer but leaves the border override empty, so no border is
 * painted.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Drawing.Imaging;
using BradaVan.Common.Visual.Images;
using Microsoft.Web.WebView2.Wpf;

namespace BradaVan.ZenleMex
{
    public class MySr:ToolStripSystemRenderer
    {
       public MySr():base()
        {

        }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
