/*
 * Wraps a single GeoCoordinateWatcher so callers get GPS fixes through their own OnPositionChanged
 * event. startGPSListener creates and starts the watcher and hooks its PositionChanged event,
 * which geoWatcher_PositionChanged passes on as the bare position. stopGPSListener stops the
 * watcher and drops it so a later start builds a fresh one. Exceptions in start and stop are
 * logged and swallowed rather than rethrown.
 */
using System;
using System.Device.Location;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHWCommon.BSCI
{


    public class LocationReporter
    {

        public event DOnPositionChanged OnPositionChanged;
        public delegate void DOnPositionChanged(GeoPosition<GeoCoordinate> p);

        /// <summary>
        /// Source tag passed to every Log.WriteNormal call in this class.
        /// </summary>
        private static String ls = "LocationReporter";

        private GeoCoordinateWatcher geoWatcher;

        public void startGPSListener()
        {
            try
            {

                // A non-null watcher means start already ran, so a repeat call only logs and never
                // attaches a second watcher or a duplicate handler.
                if (geoWatcher == null)
                {

                    geoWatcher = new GeoCoordinateWatcher();

                    geoWatcher.PositionChanged += new EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>>(geoWatcher_PositionChanged);

                    geoWatcher.Start();

                    Log.WriteNormal(ls, "Started GeoWatcher ");
                }
                else
                {
                    Log.WriteNormal(ls, "GeoWatcher Already Started.");
                }

            }
            catch (Exception e)
            {
                Log.WriteNormal(ls, "Exception in StartGPSListener() " + e.Message);
            }



        }

        public void stopGPSListener()
        {
            if (geoWatcher != null)
            {
                try
                {
                    geoWatcher.Stop();
                    // Clearing the field lets a later startGPSListener build a new watcher; if
                    // Stop throws, this line is skipped and a restart only logs "Already Started".
                    geoWatcher = null;
                    Log.WriteNormal(ls, "Stopped GeoWatcher ");

                }
                catch (Exception e)
                {
                    Log.WriteNormal(ls, "Exception in StopGPSListener() " + e.Message);
                }
            }
        }

        private void geoWatcher_PositionChanged(Object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            // With no subscribers the position is simply dropped.
            if (OnPositionChanged != null)
            {
                OnPositionChanged(e.Position);
            }
        }
    }
}
