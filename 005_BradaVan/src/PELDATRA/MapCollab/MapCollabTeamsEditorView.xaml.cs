/*
 * Code-behind for the teams editor window. Its only job is to copy the list's selection changes
 * into the view model's SelectedItems.
 */
using BradaVan.RIOS.CHWCommon.WindowSystem;
using System.Windows.Forms;

namespace PELDATRA.MapCollab
{
	using System.Windows;
	using System.Windows.Controls.Primitives;

	public partial class MapCollabTeamsEditorView  : WindowBase
	{
		public MapCollabTeamsEditorView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Keeps the view model's SelectedItems in step with the list's selection.
		/// </summary>
		private void Teams_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// The cast throws if DataContext is anything other than a MapCollabTeamsEditorVM.
			var vm = (MapCollabTeamsEditorVM)DataContext;
			foreach (bradavan.rios.gps.CollabTeam t in e.RemovedItems)
				vm.SelectedItems.Remove(t);
			foreach (bradavan.rios.gps.CollabTeam t in e.AddedItems)
				vm.SelectedItems.Add(t);
		}
	}
}
