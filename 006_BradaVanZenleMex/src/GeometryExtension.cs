/*
 * Computes lengths and positions along polylines in plain X/Y coordinate space, and manages one
 * shared map control. Length adds up the straight-line distance between consecutive points of
 * every path. LinearPosition walks paths and then segments, subtracting each skipped piece's
 * length from the requested distance until it reaches the piece that holds it, then interpolates
 * inside that segment. MidPoint is LinearPosition at half of Length. SingletonSyMap keeps one
 * SyMapControl in a static instance, rebuilds it when the requested map types are not loaded, and
 * resets it otherwise.
 */
using ESRI.ArcGIS.Client.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BradaVan.ZenleMex
{
    public static class GeometryExtension
    {
        public static MapPoint MidPoint(this Polyline polyline)
        {
            double m = polyline.Length() / 2;
            return polyline.LinearPosition(m);
        }

        public static double Length(this Polyline polyline)
        {
            // Each path is measured on its own and the results are added, so any gap between the
            // end of one path and the start of the next is not counted.
            return polyline.Paths.Sum(Length);
        }

        private static double Length(this PointCollection points)
        {
            // Zip pairs each point with its successor, so a path with zero or one point has length
            // 0, and three points give two segments.
            return points.Zip(points.Skip(1), Length).Sum();
        }

        private static double Length(MapPoint point1, MapPoint point2)
        {
            return Math.Sqrt(Math.Pow(point2.X - point1.X, 2) + Math.Pow(point2.Y - point1.Y, 2));
        }

        public static MapPoint LinearPosition(this Polyline polyline, double m)
        {
            // Where runs lazily and First stops at the first match, so m has been reduced by
            // exactly the paths before the matching one. The receiver is evaluated before the
            // argument, so LinearPosition(m) sees the reduced value. Example: for paths of length
            // 3 and 5 with m = 4, the first path is skipped and m becomes 1, giving a point 1 unit
            // into the second path. If m exceeds the total, no path matches and the last path is
            // searched with the leftover m, which returns its final point.
            return polyline.Paths
                .Where(path => DecrementTotal(path.Length(), ref m))
                .DefaultIfEmpty(polyline.Paths.Last())
                .First()
                .LinearPosition(m);
        }

        private static MapPoint LinearPosition(this IEnumerable<MapPoint> points, double m)
        {
            // Does the same walk at segment level; FirstOrDefault yields null when m lies past the
            // end of these points.
            var segment = points.Zip(points.Skip(1), Tuple.Create).Where(pt => DecrementTotal(Length(pt.Item1, pt.Item2), ref m)).FirstOrDefault();

            if (segment != null)
                return segment.LinearPosition(m);

            return points.Last();
        }

        private static MapPoint LinearPosition(this Tuple<MapPoint, MapPoint> segment, double m)
        {
            // posfactor is the fraction of the segment that is covered. For segment (0,0)-(4,0)
            // with m = 1, posfactor is 0.25 and the point is (1,0).
            double posfactor = m / Length(segment.Item1, segment.Item2);
            return new MapPoint(segment.Item1.X + posfactor * (segment.Item2.X - segment.Item1.X),
                                    segment.Item1.Y + posfactor * (segment.Item2.Y - segment.Item1.Y));
        }

        /// <summary>
        /// Returns true when the remaining distance cumul falls within a piece of length l.
        /// Otherwise it subtracts l so the next piece is tested against what is left. When l equals
        /// cumul, the target counts as inside this piece.
        /// </summary>
        private static bool DecrementTotal(double l, ref double cumul)
        {
            if (l >= cumul) return true;

            cumul -= l;

            return false;
        }

    }

    /// <summary>
    /// Holds the padded bounds filled in by SyMapHelper.Adjust: xtop and xbottom are latitudes,
    /// yleft and yright are longitudes.
    /// </summary>
    public class AdjustedFrame
    {
        public double xtop;
        public double xbottom;
        public double yleft;
        public double yright;

        public AdjustedFrame()
        {

        }
    }

    public class SingletonSyMap
    {
        private SyMapControl _syMapCtrl;

        private SingletonSyMap()
        {
        }

        private static SingletonSyMap m_ssMap = new SingletonSyMap();

        /// <summary>
        /// Releases the control's maps, drops the singleton instance, and then releases
        /// SyMapHelper's pooled map and MapPointMapping. Any exception is logged and swallowed.
        /// </summary>
        public static void Deinitialize()
        {
            try
            {
                if (m_ssMap != null)
                {
                    if (m_ssMap._syMapCtrl != null)
                        m_ssMap._syMapCtrl.DeinitMaps();
                    m_ssMap = null;
                }
                SyMapHelper.CleanUp();
                MapPointMapping.Deinitialize();
            }
            catch (Exception ex)
            {
                BradaVan.Global.Tools.Log.WriteError("SingletonSyMap", ex.Message);
                BradaVan.Global.Tools.Log.WriteException("SingletonSyMap", ex);
            }
        }

        public static SyMapControl GetSyMapCtrl(SyMapConfig syMapConfig)
        {
            bool bCatched = false;
            try
            {
                // newMaps separates a control created on this call, which needs no reset, from a
                // reused one.
                bool newMaps = false;
                /// if incoming maps are different from current maps,
                /// we'll wipe out the old maps and create the new maps.
                if (m_ssMap._syMapCtrl != null && !m_ssMap._syMapCtrl.AreMapsLoaded(syMapConfig.MapTypes))
                {
                    m_ssMap._syMapCtrl.DeinitMaps();
                    m_ssMap._syMapCtrl = null;
                }

                if (m_ssMap._syMapCtrl == null)
                {
                    m_ssMap._syMapCtrl = new SyMapControl();
                    m_ssMap._syMapCtrl.InitMaps(syMapConfig);
                    newMaps = true;
                }

                /// reset all maps before returning the 
                /// map control to the caller so the caller 
                /// always get a fresh map.
                if (!newMaps)
                    m_ssMap._syMapCtrl.ResetMaps();
            }
            catch (Exception ex)
            {
                BradaVan.Global.Tools.Log.WriteException("ZenleMex//SingletonSyMap", ex);
                bCatched = true;
            }
            // An exception in any step above leads to a brand-new control initialized with the
            // same config. An exception thrown in this block is not caught.
            if (bCatched)
            {
                m_ssMap._syMapCtrl = new SyMapControl();
                m_ssMap._syMapCtrl.InitMaps(syMapConfig);
            }

            return m_ssMap._syMapCtrl;
        }

        /// <summary>
        /// Returns false when no control has been created yet.
        /// </summary>
        public static bool Loaded()
        {
            if (m_ssMap._syMapCtrl != null)
            {
                return m_ssMap._syMapCtrl.Loaded;
            }

            return false;
        }
    }
}
