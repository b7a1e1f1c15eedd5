using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>
	/// Add puts each item at its sorted place (after equal items), by the items' own comparison.
	/// </summary>
	public class ObservableSortedList<T> : ObservableCollection<T>
	{
		protected override void InsertItem(int index, T item)
		{
			var comparer = Comparer<T>.Default;
			index = Count;
			while (index > 0 && comparer.Compare(this[index - 1], item) > 0)
				index--;
			base.InsertItem(index, item);
		}
	}
}
