// Stand-in for WPFToolkit.Extended's Microsoft.Windows.Controls.DateTimePicker: a text box whose
// Value is the date typed into it, or null when it is empty or no date.
using System;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls
{
	public class DateTimePicker : TextBox
	{
		public DateTime? Value
		{
			get { return DateTime.TryParse(Text, out DateTime d) ? d : (DateTime?)null; }
			set { Text = value?.ToString() ?? ""; }
		}
	}
}
