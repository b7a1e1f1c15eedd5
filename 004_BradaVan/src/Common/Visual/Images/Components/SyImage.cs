using System.Windows.Controls;

namespace BradaVan.Common.Visual.Images.Components
{
	public class SyImage : Image
	{
	}
}
