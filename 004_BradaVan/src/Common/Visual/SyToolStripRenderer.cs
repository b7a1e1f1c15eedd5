using System.Windows.Forms;

namespace BradaVan.Common.Visual
{
	/// <summary>System look for tool strips, without the border line under the strip.</summary>
	public class SyToolStripRenderer : ToolStripSystemRenderer
	{
		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
		}
	}
}
