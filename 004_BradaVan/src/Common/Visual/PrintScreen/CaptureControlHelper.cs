using System.Drawing;
using System.Windows.Forms;

namespace BradaVan.Common.Visual.PrintScreen
{
	public static class CaptureControlHelper
	{
		/// <summary>
		/// What the control shows on screen now, at its size.
		/// </summary>
		public static Bitmap CaptureControl(Control control)
		{
			var bitmap = new Bitmap(control.Width, control.Height);
			using (var g = Graphics.FromImage(bitmap))
				g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
			return bitmap;
		}
	}
}
