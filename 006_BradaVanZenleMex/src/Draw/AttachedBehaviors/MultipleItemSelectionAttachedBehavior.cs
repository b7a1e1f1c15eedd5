using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace BradaVan.ZenleMex.Draw.AttachedBehaviors
{
    /// <summary>Collects the items picked in a TreeView: picking an item adds it, picking it again removes it.</summary>
    public class MultipleItemSelectionAttachedBehavior : Behavior<TreeView>
    {
        public static readonly DependencyProperty AllSelectedItemsProperty =
            DependencyProperty.Register("AllSelectedItems", typeof(object), typeof(MultipleItemSelectionAttachedBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();

        protected override void OnAttached()
        {
            SetValue(AllSelectedItemsProperty, _items);
            AssociatedObject.SelectedItemChanged += Tree_SelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectedItemChanged -= Tree_SelectedItemChanged;
        }

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue == null) return;
            if (!_items.Remove(e.NewValue))
                _items.Add(e.NewValue);
        }
    }
}
