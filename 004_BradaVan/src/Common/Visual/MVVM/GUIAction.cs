using System;
using System.Windows;
using System.Windows.Input;

namespace BradaVan.Common.Visual.MVVM
{
	/// <summary>
	/// A command with a label and an icon path for the view. Its can-execute state is asked again
	/// whenever CommandManager.InvalidateRequerySuggested is called.
	/// </summary>
	public class GUIAction : ICommand
	{
		private readonly Action<object> _execute;
		private readonly Predicate<object> _canExecute;
		private readonly Predicate<object> _isVisible;
		// Kept as its number (0 = Visible) so the type loads where PresentationCore is absent.
		private int _visibility;

		public GUIAction(Action<object> execute)
			: this(execute, null, null, null, null)
		{
		}

		public GUIAction(Action<object> execute, string text)
			: this(execute, null, null, text, null)
		{
		}

		public GUIAction(Action<object> execute, string text, string icon)
			: this(execute, null, null, text, icon)
		{
		}

		public GUIAction(Action<object> execute, Predicate<object> canExecute, string text)
			: this(execute, canExecute, null, text, null)
		{
		}

		public GUIAction(Action<object> execute, Predicate<object> canExecute, string text, string icon)
			: this(execute, canExecute, null, text, icon)
		{
		}

		/// <summary>
		/// isVisible, when given, collapses the action whenever it returns false.
		/// </summary>
		public GUIAction(Action<object> execute, Predicate<object> canExecute, Predicate<object> isVisible, string text, string icon)
		{
			_execute = execute;
			_canExecute = canExecute;
			_isVisible = isVisible;
			Text = text;
			Icon = icon;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public string Text { get; set; }

		public string Icon { get; }

		public Visibility Visibility
		{
			get { return _isVisible != null && !_isVisible(null) ? Visibility.Collapsed : (Visibility)_visibility; }
			set { _visibility = (int)value; }
		}

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			_execute(parameter);
		}
	}
}
