// Stand-in for ESRI.ArcGIS.Client.Projection.WebMercator: spherical Web Mercator (WKID 102100) to and from degrees (4326).
using System;
using System.Linq;
using ESRI.ArcGIS.Client.Geometry;

namespace ESRI.ArcGIS.Client.Projection
{
    public class WebMercator
    {
        private const double R = 6378137;

        public Geometry.Geometry FromGeographic(Geometry.Geometry g)
        {
            return Convert(g, p => new MapPoint(R * p.X * Math.PI / 180, R * Math.Log(Math.Tan(Math.PI / 4 + p.Y * Math.PI / 360))), 102100);
        }

        public Geometry.Geometry ToGeographic(Geometry.Geometry g)
        {
            return Convert(g, p => new MapPoint(p.X / R * 180 / Math.PI, (2 * Math.Atan(Math.Exp(p.Y / R)) - Math.PI / 2) * 180 / Math.PI), 4326);
        }

        private static Geometry.Geometry Convert(Geometry.Geometry g, Func<MapPoint, MapPoint> f, int wkid)
        {
            var sr = new SpatialReference(wkid);
            switch (g)
            {
                case MapPoint p:
                    MapPoint r = f(p); r.SpatialReference = sr; return r;
                case Envelope e:
                    MapPoint a = f(new MapPoint(e.XMin, e.YMin)), b = f(new MapPoint(e.XMax, e.YMax));
                    return new Envelope(a.X, a.Y, b.X, b.Y) { SpatialReference = sr };
                case Polyline l:
                    var pl = new Polyline { SpatialReference = sr };
                    foreach (PointCollection path in l.Paths) pl.Paths.Add(Points(path, f));
                    return pl;
                case Polygon pg:
                    var pr = new Polygon { SpatialReference = sr };
                    foreach (PointCollection ring in pg.Rings) pr.Rings.Add(Points(ring, f));
                    return pr;
                default:
                    return g;
            }
        }

        private static PointCollection Points(PointCollection pc, Func<MapPoint, MapPoint> f)
        {
            var r = new PointCollection();
            foreach (MapPoint p in pc) r.Add(f(p));
            return r;
        }
    }
}
