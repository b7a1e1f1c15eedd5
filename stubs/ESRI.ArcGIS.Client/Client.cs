// Stand-in for ESRI.ArcGIS.Client (ArcGIS API for WPF): a map control that keeps its layers,
// graphics and extent and converts between screen and map coordinates; it draws no tiles.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;

namespace ESRI.ArcGIS.Client
{
    public class ExtentEventArgs : EventArgs
    {
        public Envelope OldExtent { get; set; }
        public Envelope NewExtent { get; set; }
    }

    public class Layer : DependencyObject
    {
        public string ID { get; set; }
        public SpatialReference SpatialReference { get; set; }
        public virtual Envelope FullExtent { get; set; }
        public event EventHandler<EventArgs> Initialized;

        /// <summary>Called when the layer is added to a map.</summary>
        internal void Initialize()
        {
            Initialized?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TiledLayer : Layer
    {
        public class TileLoadEventArgs : EventArgs
        {
            public int Level { get; set; }
        }

        public event EventHandler<TileLoadEventArgs> TileLoaded;
        public event EventHandler<TileLoadEventArgs> TileLoading;
    }

    public class ArcGISTiledMapServiceLayer : TiledLayer
    {
        public string Url { get; set; }
    }

    public class ArcGISDynamicMapServiceLayer : Layer
    {
        public string Url { get; set; }
    }

    public interface IRenderer
    {
    }

    public class GraphicCollection : ObservableCollection<Graphic>
    {
    }

    public class GraphicsLayer : Layer
    {
        public GraphicCollection Graphics { get; set; } = new GraphicCollection();
        public IRenderer Renderer { get; set; }

        public override Envelope FullExtent
        {
            get
            {
                Envelope env = null;
                foreach (Graphic g in Graphics)
                    if (g.Geometry?.Extent != null)
                        env = env == null ? g.Geometry.Extent : env.Union(g.Geometry.Extent);
                return env;
            }
            set { }
        }
    }

    public class Graphic : DependencyObject
    {
        public Geometry.Geometry Geometry { get; set; }
        public Symbol Symbol { get; set; }
        public IDictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
        public FrameworkElement MapTip { get; set; }
        public bool Selected { get; set; }
        public int ZIndex { get; private set; }
        public event MouseButtonEventHandler MouseLeftButtonUp;

        public void SetZIndex(int zIndex)
        {
            ZIndex = zIndex;
        }
    }

    public class LayerCollection : ObservableCollection<Layer>
    {
        protected override void InsertItem(int index, Layer item)
        {
            base.InsertItem(index, item);
            item.Initialize();
        }
    }

    /// <summary>The map: Extent is the visible area in map units, mapped linearly onto the control.</summary>
    public class Map : Control
    {
        private Envelope _extent;

        public LayerCollection Layers { get; } = new LayerCollection();
        public SpatialReference SpatialReference { get; set; } = new SpatialReference(102100);
        public bool WrapAround { get; set; }
        public event EventHandler<ExtentEventArgs> ExtentChanged;

        public Envelope Extent
        {
            get { return _extent; }
            set
            {
                Envelope old = _extent;
                _extent = value;
                ExtentChanged?.Invoke(this, new ExtentEventArgs { OldExtent = old, NewExtent = value });
            }
        }

        /// <summary>Map units per screen pixel.</summary>
        public double Scale => _extent == null || ActualWidth <= 0 ? 0 : _extent.Width / ActualWidth;

        public MapPoint ScreenToMap(Point screen)
        {
            if (_extent == null || ActualWidth <= 0 || ActualHeight <= 0) return null;
            return new MapPoint(_extent.XMin + screen.X / ActualWidth * _extent.Width, _extent.YMax - screen.Y / ActualHeight * _extent.Height) { SpatialReference = SpatialReference };
        }

        public Point MapToScreen(MapPoint point)
        {
            if (_extent == null || _extent.Width <= 0 || _extent.Height <= 0) return new Point(double.NaN, double.NaN);
            return new Point((point.X - _extent.XMin) / _extent.Width * ActualWidth, (_extent.YMax - point.Y) / _extent.Height * ActualHeight);
        }

        public Point MapToScreen(MapPoint point, bool useWrapAround)
        {
            return MapToScreen(point);
        }

        public void ZoomTo(Geometry.Geometry geometry)
        {
            Envelope e = geometry.Extent;
            if (e != null) Extent = new Envelope(e.XMin, e.YMin, e.XMax, e.YMax) { SpatialReference = SpatialReference };
        }

        public void PanTo(Geometry.Geometry geometry)
        {
            if (_extent == null) return;
            MapPoint c = geometry.Extent.GetCenter();
            Extent = new Envelope(c.X - _extent.Width / 2, c.Y - _extent.Height / 2, c.X + _extent.Width / 2, c.Y + _extent.Height / 2) { SpatialReference = SpatialReference };
        }

        /// <summary>Zooms about the centre: a factor of 2 shows half the width.</summary>
        public void Zoom(double factor)
        {
            if (_extent == null) return;
            MapPoint c = _extent.GetCenter();
            double w = _extent.Width / factor / 2, h = _extent.Height / factor / 2;
            Extent = new Envelope(c.X - w, c.Y - h, c.X + w, c.Y + h) { SpatialReference = SpatialReference };
        }
    }
}

namespace ESRI.ArcGIS.Client.Symbols
{
    public class Symbol : DependencyObject
    {
    }

    public class SimpleLineSymbol : Symbol
    {
        public enum LineStyle { Solid, Dash, Dot }

        public System.Windows.Media.Brush Color { get; set; }
        public LineStyle Style { get; set; }
        public double Width { get; set; }
        public ControlTemplate ControlTemplate { get; set; }
    }

    public class SimpleFillSymbol : Symbol
    {
        public System.Windows.Media.Brush Fill { get; set; }
        public System.Windows.Media.Brush BorderBrush { get; set; }
        public double BorderThickness { get; set; }
    }

    public class PictureMarkerSymbol : Symbol
    {
        public System.Windows.Media.ImageSource Source { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
    }
}

namespace ESRI.ArcGIS.Client.Toolkit
{
    /// <summary>A balloon anchored at a map point.</summary>
    public class InfoWindow : ContentControl
    {
        public MapPoint Anchor { get; set; }
        public Map Map { get; set; }
        public bool IsOpen
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}

namespace ESRI.ArcGIS.Client.Toolkit.DataSources
{
    /// <summary>Tiles from a local ArcGIS tile cache folder (conf.xml + conf.cdi).</summary>
    public class ArcGISLocalTileCacheLayer : TiledLayer
    {
        public string TileCacheFilePath { get; set; }
    }
}
