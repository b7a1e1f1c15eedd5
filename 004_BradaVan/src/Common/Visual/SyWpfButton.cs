using System.Windows.Controls;

namespace BradaVan.Common.Visual
{
	public class SyWpfButton : Button
	{
	}
}
