using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>
	/// A read-only view of a collection whose change event is public.
	/// </summary>
	public class SyReadOnlyObservableCollection<T> : ReadOnlyObservableCollection<T>
	{
		public SyReadOnlyObservableCollection(ObservableCollection<T> list)
			: base(list)
		{
		}

		public event NotifyCollectionChangedEventHandler CollectionChangedEvent
		{
			add { CollectionChanged += value; }
			remove { CollectionChanged -= value; }
		}
	}
}
