using System.Collections.Generic;
using System.Drawing;

namespace BradaVan.ZenleMex
{
    public class SyPolylineOptions : SyMapObjOptions
    {
        public List<SyLatLng> WayPoints;
        public bool LineVisible = true;
        public Color LineForeColor;
        public double LineOpacity;
        public int LineWeight;
        public bool IsDashed;
        public SyPolylineEndType EndType;
        public string Text = "";
    }
}
