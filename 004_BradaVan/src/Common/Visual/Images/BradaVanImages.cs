using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace BradaVan.Common.Visual.Images
{
	/// <summary>
	/// Named images, read from the CHWCommon resources as Resources/&lt;name&gt;.png.
	/// </summary>
	public static class BradaVanImages
	{
		/// <summary>
		/// The image drawn at width x height with the given opacity (0..1); a height of 0 keeps
		/// the image's aspect ratio. A name with no image throws IOException.
		/// </summary>
		public static Bitmap GetBitmap(string name, int width, int height, double opacity)
		{
			var info = System.Windows.Application.GetResourceStream(new Uri("/CHWCommon;component/Resources/" + name + ".png", UriKind.Relative));
			using (var source = new Bitmap(info.Stream))
			{
				if (height == 0)
					height = Math.Max(1, width * source.Height / source.Width);
				var bitmap = new Bitmap(width, height);
				var attributes = new ImageAttributes();
				attributes.SetColorMatrix(new ColorMatrix { Matrix33 = (float)opacity });
				using (var g = Graphics.FromImage(bitmap))
					g.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
				return bitmap;
			}
		}

		/// <summary>
		/// As GetBitmap, with every pixel painted in color and its own transparency kept.
		/// </summary>
		public static Bitmap ConvertSvgColor(string name, Color color, int width, int height, double opacity)
		{
			var bitmap = GetBitmap(name, width, height, opacity);
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					bitmap.SetPixel(x, y, Color.FromArgb(bitmap.GetPixel(x, y).A, color));
			return bitmap;
		}
	}
}
