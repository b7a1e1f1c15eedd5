using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace BradaVan.Common.Visual.MVVM
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Sets the field and raises PropertyChanged for the named property when the value differs; true if it changed.</summary>
		protected bool ChangeAndNotify<T>(ref T field, T value, Expression<Func<T>> property)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
			return true;
		}
	}
}
