using System;
using System.Windows.Media.Imaging;

namespace BradaVan.Common.Visual.Tools
{
	public static class BitmapTools
	{
		/// <summary>
		/// Loads the image at once from a file path or pack URI, so a file is not kept open.
		/// </summary>
		public static BitmapImage GetBitmapImage(string path)
		{
			var image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
			image.EndInit();
			return image;
		}
	}
}
