using System.Windows.Media;

namespace BradaVan.Common.Visual.ExtensionClasses
{
	public static class ColorExtensions
	{
		public static SolidColorBrush ToSolidColorBrush(this System.Drawing.Color color)
		{
			return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
		}
	}
}
