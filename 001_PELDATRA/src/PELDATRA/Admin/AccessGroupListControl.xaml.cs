/*
 * Shows a list of access groups and writes the user's selection back to the RIOSUsersModel found
 * in the list's DataContext. EditGroupEnabled picks the mode: when true, clicks set SelectedGroup
 * and double-clicks run EditGroupCommand; when false, clicks set SelectedAssignGroup instead. The
 * constructor starts in edit mode, and DisableGroupEditing switches to assign mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace PELDATRA.Admin
{
	/// <summary>
	/// Interaction logic for AccessGroupListControl.xaml
	/// </summary>
	public partial class AccessGroupListControl : UserControl
	{

		public delegate void DoLogText(string s);


		bool mEditGroupEnabled = false;

		public bool EditGroupEnabled
		{
			get { return mEditGroupEnabled; }
			// Besides storing the flag, this shows or collapses the group toolbar and the list's
			// context menu, so both follow the mode.
			set
			{
				mEditGroupEnabled = value;
				this.tbtGroupToolbar.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
				this.lvGroups.ContextMenu.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public AccessGroupListControl()
		{
			this.InitializeComponent();
			// This must come after InitializeComponent, because the setter uses the named toolbar
			// and list.
			this.EditGroupEnabled = true;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}

		private void ListViewGroup_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!EditGroupEnabled) return;

			var model = (RIOSUsersModel)this.lvGroups.DataContext;
			if (model != null)
			{
				if (model.SelectedGroup != null)
					model.EditGroupCommand.Execute(null);
			}
		}

		private void lvGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("lvGroups_SelectionChanged");

			var model = (RIOSUsersModel)lvGroups.DataContext;
			if (model != null)
			{
				if (EditGroupEnabled)
				{
					if (lvGroups.SelectedIndex != -1)
					{
						// The list index is used as an index into AccessGroups, so the list must
						// show them in the same order; for example, SelectedIndex 2 gives
						// AccessGroups[2].
						model.SelectedGroup = model.AccessGroups[lvGroups.SelectedIndex];
					}
					else
					{
						model.SelectedGroup = null;
					}
				}
				else
				{
					if (lvGroups.SelectedIndex != -1)
					{
						model.SelectedAssignGroup = model.AccessGroups[lvGroups.SelectedIndex];
					}
					else
					{
						model.SelectedAssignGroup = null;
					}

				}
			}
		}

		private void ListView_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
		}

		private void chkShowAll_Checked(object sender, RoutedEventArgs e)
		{
			var model = (RIOSUsersModel)lvGroups.DataContext;
			if (model != null)
			{
				model.SelectGroup(0);
			}
		}

		private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var grv = sender as ListViewItem;
			if (grv != null)
			{
				this.lvGroups.SelectedItem = grv;
				// The handler ignores its arguments, so passing null is harmless; it runs the
				// model update at once on mouse-down.
				lvGroups_SelectionChanged(this.lvGroups, null);
			}
		}

		private void lvGroups_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("lvGroups_PreviewMouseLeftButtonDown");
		}

		private void lvGroups_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("lvGroups_PreviewMouseDown");
		}

		internal void DisableGroupEditing()
		{
			EditGroupEnabled = false;
			// Hidden, unlike Collapsed, keeps the label's layout space.
			LblCommandStatus.Visibility = Visibility.Hidden;
		}
	}
}
