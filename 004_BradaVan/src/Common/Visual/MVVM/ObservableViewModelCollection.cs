using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>
	/// Holds one view model per item of the source collection, made by the factory, and follows
	/// the source's adds, removes, moves and resets.
	/// </summary>
	public class ObservableViewModelCollection<TViewModel, TModel> : ObservableCollection<TViewModel>
	{
		private readonly ObservableCollection<TModel> _source;
		private readonly Func<TModel, TViewModel> _factory;

		public ObservableViewModelCollection(ObservableCollection<TModel> source, Func<TModel, TViewModel> factory)
		{
			_source = source;
			_factory = factory;
			foreach (var model in source)
				Add(factory(model));
			source.CollectionChanged += Source_CollectionChanged;
		}

		private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					for (int i = 0; i < e.NewItems.Count; i++)
						Insert(e.NewStartingIndex + i, _factory((TModel)e.NewItems[i]));
					break;
				case NotifyCollectionChangedAction.Remove:
					for (int i = 0; i < e.OldItems.Count; i++)
						RemoveAt(e.OldStartingIndex);
					break;
				case NotifyCollectionChangedAction.Replace:
					for (int i = 0; i < e.NewItems.Count; i++)
						this[e.NewStartingIndex + i] = _factory((TModel)e.NewItems[i]);
					break;
				case NotifyCollectionChangedAction.Move:
					Move(e.OldStartingIndex, e.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Reset:
					Clear();
					foreach (var model in _source)
						Add(_factory(model));
					break;
			}
		}
	}
}
