using System.Windows.Forms;

namespace BradaVan.Common.Visual.Images.Components
{
	/// <summary>
	/// A drop-down tool strip button whose image is given by name (see BradaVanImages).
	/// </summary>
	public class SyImageToolStripDropDownButton : ToolStripDropDownButton
	{
		private string _imageName;

		public string ImageName
		{
			get { return _imageName; }
			set
			{
				_imageName = value;
				Image = BradaVanImages.GetBitmap(value, 16, 16, 1.0);
			}
		}
	}
}
