using System;
using System.Windows.Forms;

namespace BradaVan.ZenleMex
{
    /// <summary>The address search panel: address parts, the geocoding service and a Search button.</summary>
    public class SearchAddress : UserControl
    {
        public event EventHandler SearchClicked;

        private readonly TextBox _street = new TextBox(), _city = new TextBox(), _state = new TextBox(), _zip = new TextBox(), _country = new TextBox();
        private readonly ComboBox _service = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public SearchAddress()
        {
            var panel = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            AddRow(panel, "Street", _street);
            AddRow(panel, "City", _city);
            AddRow(panel, "State", _state);
            AddRow(panel, "Zip code", _zip);
            AddRow(panel, "Country", _country);
            _service.Items.AddRange(new object[] { SyMapType.GoogleMaps, SyMapType.CustomMaps, SyMapType.MapPointMaps });
            _service.SelectedIndex = 0;
            AddRow(panel, "Service", _service);
            var search = new Button { Text = "Search" };
            search.Click += (s, e) => SearchClicked?.Invoke(this, EventArgs.Empty);
            panel.Controls.Add(search, 1, panel.RowCount);
            Controls.Add(panel);
            Size = new System.Drawing.Size(300, 220);
        }

        private static void AddRow(TableLayoutPanel panel, string label, Control c)
        {
            c.Width = 180;
            panel.Controls.Add(new Label { Text = label, AutoSize = true }, 0, panel.RowCount);
            panel.Controls.Add(c, 1, panel.RowCount++);
        }

        public SyAddress SyAddress
        {
            get { return new SyAddress { Street = _street.Text, City = _city.Text, State = _state.Text, ZipCode = _zip.Text, Country = _country.Text }; }
        }

        public SyMapType UserSelectedGeoCodeService
        {
            get { return (SyMapType)_service.SelectedItem; }
        }

        public void GetFocus()
        {
            _street.Focus();
        }
    }
}
