using BradaVan.RIOS.CHWCommon.WindowSystem;
using System.Windows.Forms;

namespace PELDATRA.MapCollab
{
	using System.Windows;
	using System.Windows.Controls.Primitives;

	public partial class MapCollabTeamsEditorView  : WindowBase
	{
		/// <summary>
		/// InitializeComponent loads the XAML and must run before the window is used.
		/// </summary>
		public MapCollabTeamsEditorView()
		{
			this.InitializeComponent();
		}
	}
}
