using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace BradaVan.Common.Visual.MVVM.AttachedBehaviors
{
	/// <summary>Makes a TreeView's selected item bindable (TreeView.SelectedItem is read-only).</summary>
	public class TreeViewBindableSelectedItemBehavior : Behavior<TreeView>
	{
		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeViewBindableSelectedItemBehavior),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tree = ((TreeViewBindableSelectedItemBehavior)d).AssociatedObject;
			if (tree != null && e.NewValue != null && tree.ItemContainerGenerator.ContainerFromItem(e.NewValue) is TreeViewItem item)
				item.IsSelected = true;
		}

		protected override void OnAttached()
		{
			AssociatedObject.SelectedItemChanged += Tree_SelectedItemChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SelectedItemChanged -= Tree_SelectedItemChanged;
		}

		private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			SelectedItem = e.NewValue;
		}
	}
}
