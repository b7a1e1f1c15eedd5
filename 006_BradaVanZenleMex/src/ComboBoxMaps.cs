using System.Linq;
using System.Windows.Controls;

namespace BradaVan.ZenleMex
{
    /// <summary>The toolbar's engine chooser: one entry per loaded map config, shown by name.</summary>
    public class ComboBoxMaps : ComboBox
    {
        public event SelectionChangedEventHandler SelectedChanged;

        public ComboBoxMaps()
        {
            DisplayMemberPath = "Name";
            SelectionChanged += (s, e) => SelectedChanged?.Invoke(this, e);
        }

        public MapConfig SelectedMap
        {
            get { return SelectedItem as MapConfig; }
            set { SelectedItem = value; }
        }

        public void AddMapToComboBox(MapConfig map)
        {
            Items.Add(map);
        }

        public void RemoveMap(MapConfig map)
        {
            Items.Remove(map);
        }

        public bool ContainsMapType(SyMapType type)
        {
            return Items.OfType<MapConfig>().Any(m => m.Type == type);
        }

        public void DeInit()
        {
            Items.Clear();
        }
    }
}
