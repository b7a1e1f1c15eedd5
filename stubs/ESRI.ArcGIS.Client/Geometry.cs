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
    }

    public class MapPoint : Geometry
    {
        public MapPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class PointCollection : ObservableCollection<MapPoint>
    {
    }

    public class Polyline : Geometry
    {
        public ObservableCollection<PointCollection> Paths { get; set; } = new ObservableCollection<PointCollection>();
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
