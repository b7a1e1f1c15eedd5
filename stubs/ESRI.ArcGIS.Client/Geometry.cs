// Stand-in for the geometry types of ESRI.ArcGIS.Client (ArcGIS API for WPF): points, paths and geodesic length.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ESRI.ArcGIS.Client.Geometry
{
    public class SpatialReference
    {
        public SpatialReference(int wkid) { WKID = wkid; }
        public int WKID { get; set; }
    }

    public abstract class Geometry
    {
        public SpatialReference SpatialReference { get; set; }

        /// <summary>The bounding box of the geometry's points.</summary>
        public virtual Envelope Extent
        {
            get
            {
                Envelope env = null;
                foreach (MapPoint p in Points())
                    env = env == null ? new Envelope(p.X, p.Y, p.X, p.Y) : env.Union(new Envelope(p.X, p.Y, p.X, p.Y));
                return env;
            }
        }

        internal abstract IEnumerable<MapPoint> Points();
    }

    public class MapPoint : Geometry
    {
        public MapPoint() { }
        public MapPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        internal override IEnumerable<MapPoint> Points() { yield return this; }
    }

    public class Envelope : Geometry
    {
        public Envelope() { }
        public Envelope(double x1, double y1, double x2, double y2)
        {
            XMin = Math.Min(x1, x2); XMax = Math.Max(x1, x2); YMin = Math.Min(y1, y2); YMax = Math.Max(y1, y2);
        }
        public double XMin { get; set; }
        public double YMin { get; set; }
        public double XMax { get; set; }
        public double YMax { get; set; }
        public double Width => XMax - XMin;
        public double Height => YMax - YMin;
        public MapPoint GetCenter() { return new MapPoint((XMin + XMax) / 2, (YMin + YMax) / 2) { SpatialReference = SpatialReference }; }
        public Envelope Union(Envelope other)
        {
            if (other == null) return this;
            return new Envelope(Math.Min(XMin, other.XMin), Math.Min(YMin, other.YMin), Math.Max(XMax, other.XMax), Math.Max(YMax, other.YMax)) { SpatialReference = SpatialReference };
        }
        public override Envelope Extent => this;
        internal override IEnumerable<MapPoint> Points() { yield return new MapPoint(XMin, YMin); yield return new MapPoint(XMax, YMax); }
    }

    public class PointCollection : ObservableCollection<MapPoint>
    {
    }

    public class Polyline : Geometry
    {
        public ObservableCollection<PointCollection> Paths { get; set; } = new ObservableCollection<PointCollection>();
        internal override IEnumerable<MapPoint> Points() { foreach (var p in Paths) foreach (var m in p) yield return m; }
    }

    public class Polygon : Geometry
    {
        public ObservableCollection<PointCollection> Rings { get; set; } = new ObservableCollection<PointCollection>();
        internal override IEnumerable<MapPoint> Points() { foreach (var p in Rings) foreach (var m in p) yield return m; }
    }

    public static class Geodesic
    {
        /// <summary>Length in metres of a polyline in degrees (x = longitude), on a sphere of the WGS84 mean radius.</summary>
        public static double Length(Polyline polyline)
        {
            double sum = 0;
            foreach (PointCollection path in polyline.Paths)
                for (int i = 1; i < path.Count; i++)
                {
                    double la1 = path[i - 1].Y * Math.PI / 180, la2 = path[i].Y * Math.PI / 180;
                    double dla = la2 - la1, dlo = (path[i].X - path[i - 1].X) * Math.PI / 180;
                    double a = Math.Pow(Math.Sin(dla / 2), 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Pow(Math.Sin(dlo / 2), 2);
                    sum += 2 * 6371008.8 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
                }
            return sum;
        }
    }
}
