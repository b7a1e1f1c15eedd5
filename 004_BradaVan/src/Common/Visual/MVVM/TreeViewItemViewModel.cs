using System.Collections.ObjectModel;
using BradaVan.ZenleMex.Draw;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>A node of a view-model tree (draw items grouped under their sender).</summary>
	public abstract class TreeViewItemViewModel : ViewModelBase
	{
		private DrawItemVisibility _itemVisibility;

		protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren)
		{
			Parent = parent;
		}

		public TreeViewItemViewModel Parent { get; }

		public ObservableCollection<TreeViewItemViewModel> Children { get; } = new ObservableCollection<TreeViewItemViewModel>();

		public DrawItemVisibility ItemVisibility
		{
			get { return _itemVisibility; }
			set
			{
				if (value == _itemVisibility) return;
				_itemVisibility = value;
				OnPropertyChanged("ItemVisibility");
			}
		}

		protected virtual void LoadChildren()
		{
		}

		public virtual void Hide()
		{
		}

		public virtual void Show()
		{
		}

		public virtual void OnDelete()
		{
		}
	}
}
