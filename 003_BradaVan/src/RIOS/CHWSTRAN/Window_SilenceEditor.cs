/*
 * A topmost dialog edits a SILENCE item: Set binds it, and Save parses the duration text, scales
 * it by the selected unit and renames the item.
 */
using System;
using System.Windows;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace BradaVan.RIOS.CHWSTRAN
{
	public partial class Window_SilenceEditor : Window
	{
        public SILENCE VM { get; private set; }
		
		public Window_SilenceEditor()
		{
			InitializeComponent();
			this.Topmost = true;
		}

		internal void Set(SILENCE newItem)
		{
			VM = newItem;
			// Clearing first makes WPF rebind even when the window is already its own DataContext.
			DataContext = null;
			DataContext = this;
		}

		internal bool Save()
		{
			try
			{
				VM.Duration = Int32.Parse(this.txtDuration.Text);
			}
			catch
			{
				MessageBox.Show("Invalid value for duration");
				return false;
			}

			// Index 0 or unknown leaves the value as typed; 5 with index 2 becomes 300000.
			switch (this.cmbUnits.SelectedIndex)
			{
				case 1:
					VM.Duration *= 1000;
					break;
				case 2:
					VM.Duration *= 1000 * 60;
					break;
				case 3:
					VM.Duration *= 1000 * 60 * 60;
					break;
				default:
					break;
			}
			VM.Name = VM.GetAutoName();
			return true;
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			// On a failed Save the dialog stays open.
			if (Save())
				this.DialogResult = true;
		}

		protected override void OnActivated(EventArgs e)
		{
			this.txtDuration.Focus();
			this.txtDuration.SelectAll();
		}
	}
}
