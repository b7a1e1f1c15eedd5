using System.Collections.ObjectModel;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>
	/// A read-only view of a collection that still reports the collection's changes.
	/// </summary>
	public class SyReadOnlyObservableCollection<T> : ReadOnlyObservableCollection<T>
	{
		public SyReadOnlyObservableCollection(ObservableCollection<T> list)
			: base(list)
		{
		}
	}
}
