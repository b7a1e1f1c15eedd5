/*
 * A user control that shows draw items in a tree and ties the tree's selection to the SyDrawTool
 * it is given: Distance uses multi-item selection, and every other draw type uses a single bound
 * selected item.
 */
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using BradaVan.Common.Visual.MVVM.AttachedBehaviors;
using System.Windows.Data;
using BradaVan.ZenleMex.Draw.AttachedBehaviors;

namespace BradaVan.ZenleMex.Draw
{
    /// <summary>
    /// SyDrawItemsListView.xaml 的互動邏輯
    /// </summary>
    public partial class SyDrawItemsListView : UserControl
    {
        #region| Constant Declarations |
        #endregion

        #region| Class Level Variable Declarations |
        #endregion
  
        #region| Public Property Declarations |
        #endregion

        #region| Class Constructors |
        /// <summary>
        /// The tool becomes the DataContext, and SwitchAttachedBehavior later uses that DataContext
        /// as its binding source.
        /// </summary>
        public SyDrawItemsListView(SyDrawTool syDrawTool)
        {
            this.InitializeComponent();
            this.DataContext = syDrawTool;
        }
        #endregion

        #region| Class Destructors |
        #endregion

        #region| Public Class Methods |
        /// <summary>
        /// Each call rebuilds the tree's behavior collection from nothing instead of adding to what
        /// is already attached.
        /// </summary>
        public void SwitchAttachedBehavior(DrawItemType drawState)
        {
            if (drawState == DrawItemType.Distance)
            {
                // Clearing first keeps exactly one selection behavior attached, so two behaviors
                // never push selection into the tool at once.
                Interaction.GetBehaviors(this.TreeViewDrawItems).Clear();
                MultipleItemSelectionAttachedBehavior behavior2 = new MultipleItemSelectionAttachedBehavior();

                // The initializer's Path names the same property as the constructor argument, so
                // the effective path is AllSelectedItems.
                Binding selectedItemsBinding = new Binding("AllSelectedItems")
                {
                    Source = this.DataContext,
                    Mode = BindingMode.TwoWay,
                    Path = new System.Windows.PropertyPath("AllSelectedItems")
                };
                // TwoWay lets selections made in the tree reach AllSelectedItems, and changes the
                // tool makes show back in the tree.
                System.Windows.Data.BindingOperations.SetBinding(behavior2, MultipleItemSelectionAttachedBehavior.AllSelectedItemsProperty, selectedItemsBinding);
                Interaction.GetBehaviors(this.TreeViewDrawItems).Add(behavior2);
            }
            else
            {
                Interaction.GetBehaviors(this.TreeViewDrawItems).Clear();
                // Every DrawItemType value other than Distance takes this single-selection branch.
                TreeViewBindableSelectedItemBehavior behavior = new TreeViewBindableSelectedItemBehavior();

                Binding selectedItemBinding = new Binding("SelectedItem")
                {
                    Source = this.DataContext,
                    Mode = BindingMode.TwoWay,
                    Path = new System.Windows.PropertyPath("SelectedItem")
                };
                // This uses the same two-way pattern as the Distance branch, but bound to the
                // tool's single SelectedItem property.
                System.Windows.Data.BindingOperations.SetBinding(behavior, TreeViewBindableSelectedItemBehavior.SelectedItemProperty, selectedItemBinding);
                Interaction.GetBehaviors(this.TreeViewDrawItems).Add(behavior);
            }
        }

        #endregion

        #region| Private Class Methods |
        #endregion

        #region| Private Class Events |
        #endregion
    }
}
