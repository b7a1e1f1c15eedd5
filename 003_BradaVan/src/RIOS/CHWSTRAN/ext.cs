/*
 * Adds a TreeView extension that finds an item by searching the item containers depth-first, then
 * focuses and selects the first matching container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BradaVan.RIOS.CHWSTRAN
{
    public static class ext
    {

        public static bool SetSelectedItem(this TreeView treeView, object item)
        {
            return treeView.SetSelected(item);
        }

        private static bool SetSelected(this ItemsControl parent, object child)
        {
            if (parent == null || child == null)
                return false;
            // ContainerFromItem returns null for items whose container has not been generated,
            // such as children of a collapsed node. Those branches are skipped, and false is
            // returned when nothing matches.
            TreeViewItem childNode = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
            if (childNode != null)
            {
                childNode.Focus();
                childNode.IsSelected = true;
                return true;
            }

            if (parent.Items.Count > 0)
            {
                foreach (object obj in parent.Items)
                {
                    ItemsControl childContainerFromItem = parent.ItemContainerGenerator.ContainerFromItem(obj) as ItemsControl;
                    if (ext.SetSelected(childContainerFromItem, child))
                        return true;
                }
            }
            return false;
        }
    }
}
