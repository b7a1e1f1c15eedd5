using System;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Time-of-day box of GUI_ST: the text is a time such as 12:30; an unreadable text gives null.
    /// </summary>
    public class TimePicker : TextBox
    {
        public DateTime? DateTimeValue
        {
            get
            {
                DateTime t;
                if (DateTime.TryParse(Text, out t))
                    return t;
                return null;
            }
            set
            {
                Text = value.HasValue ? value.Value.ToString("HH:mm") : "";
            }
        }
    }
}
