/*
 * Groups the map markers of one tracked target, one SubAsset per source name, and passes commands
 * on to them. TrackInfo creates a SubAsset the first time a source name appears, subscribes to its
 * PosChanged and forwards the fix; later fixes for that name go to the same SubAsset. Each
 * SubAsset position change is re-raised as PositionChanged carrying this target. GetOutline and
 * IsWithinRegion read the sub-assets' current pushpin coordinates.
 */
using System;
using System.Collections.Specialized;
using BradaVan.ZenleMex;

namespace BradaVan.RIOS.CHW.GpsView
{
	internal class GPSTarget : IDisposable
	{
		/// <summary>
		/// Keyed by source name and kept in insertion order, so index 0 is the first source that
		/// reported; UpdateStreetView relies on that order.
		/// </summary>
		private readonly OrderedDictionary m_subAssets = new OrderedDictionary();
		private TargetInfo m_targetInfo;

		public GPSTarget(TargetInfo targetInfo)
		{
			m_targetInfo = targetInfo;
		}

		public event PositionChangedHandler PositionChanged;

		#region IDisposable Members

		/// <summary>
		/// The handler is detached before each disposal so a disposed sub-asset cannot raise
		/// PositionChanged; the dictionary itself is left filled.
		/// </summary>
		public virtual void Dispose()
		{
			foreach (SubAsset subAsset in m_subAssets.Values)
			{
				subAsset.PosChanged -= subAsset_PosChanged;
				subAsset.Dispose();
			}
		}

		#endregion

		public virtual void UpdatePort(string port)
		{
			TargetInfo.Port = port;
		}

		public void UpdateColor(int colorIndex)
		{
			foreach (SubAsset subAsset in m_subAssets.Values)
			{
				subAsset.UpdateColor(colorIndex);
			}
		}

		/// <summary>
		/// Only the first-added sub-asset receives the street-view flag, so a target with several
		/// sources shows street view for just one of them.
		/// </summary>
		public void UpdateStreetView(bool streetViewMe)
		{
			if (m_subAssets.Count > 0)
			{
				var subAsset = m_subAssets[0] as SubAsset;
				if (subAsset != null) subAsset.UpdateStreetView(streetViewMe);
			}
		}

		public void ToggleInfoWindowState()
		{
			foreach (SubAsset subAsset in m_subAssets.Values)
			{
				subAsset.ToggleInfoWindowState();
			}
		}

		public void ShowInfoWindow(bool show)
		{
			foreach (SubAsset subAsset in m_subAssets.Values)
			{
				subAsset.ShowInfoWindow(show);
			}
		}

		/// <summary>
		/// Stays true for a target with no sub-assets, or none with a fix yet; returns false at the
		/// first positioned sub-asset the map control reports as outside its region.
		/// </summary>
		public bool IsWithinRegion()
		{
			bool isWithinRegion = true;
			foreach (SubAsset subAsset in m_subAssets.Values)
			{
                if (subAsset.PpOptions != null)
                {
                    isWithinRegion = m_targetInfo.SyMapControl.CheckWithinRegion(subAsset.PpOptions.Lat, subAsset.PpOptions.Lng);
                    if (!isWithinRegion)
                    {
                        return isWithinRegion;
                    }
                }
			}
			return isWithinRegion;
		}

		public void TrackInfo(string sourceAssetName, double cLatitude, double cLongitude, double cAngle, bool cHeadingValid, double cSpeed, bool cSpeedValid, DateTime cTime)
		{
			if (m_subAssets.Contains(sourceAssetName))
			{
				var subAsset = m_subAssets[sourceAssetName] as SubAsset;
				if (subAsset != null) subAsset.TrackInfo(cLatitude, cLongitude, cAngle, cHeadingValid, cSpeed, cSpeedValid, cTime);
			}
			else
			{
				var newSubAsset = new SubAsset(TargetInfo, sourceAssetName);
				m_subAssets.Add(sourceAssetName, newSubAsset);
				// Subscribing before the first TrackInfo call lets the position event from that
				// first fix reach PositionChanged listeners.
				newSubAsset.PosChanged += subAsset_PosChanged;
				newSubAsset.TrackInfo(cLatitude, cLongitude, cAngle, cHeadingValid, cSpeed, cSpeedValid, cTime);
			}
		}

		protected virtual void ProcessData(string line)
		{
		}

		private void subAsset_PosChanged(SubAsset e)
		{
			if (PositionChanged != null)
			{
				PositionChanged(this);
			}
		}

		internal TargetInfo TargetInfo
		{
			get
			{
				return m_targetInfo;
			}
		}

        /// <summary>
        /// Starts from a fresh MapFrame and pushes each edge out to every positioned sub-asset's
        /// latitude and longitude; sub-assets without options add nothing.
        /// </summary>
        public MapFrame GetOutline()
        {
            var outline = new MapFrame();
            foreach (SubAsset subAsset in m_subAssets.Values)
            {
                if (subAsset.PpOptions != null)
                {
                    if (subAsset.PpOptions.Lat > outline.Tp)
                    {
                        outline.Tp = subAsset.PpOptions.Lat;
                    }
                    if (subAsset.PpOptions.Lat < outline.Bm)
                    {
                        outline.Bm = subAsset.PpOptions.Lat;
                    }
                    if (subAsset.PpOptions.Lng > outline.Rt)
                    {
                        outline.Rt = subAsset.PpOptions.Lng;
                    }
                    if (subAsset.PpOptions.Lng < outline.Lt)
                    {
                        outline.Lt = subAsset.PpOptions.Lng;
                    }
                }
            }

            return outline;
        }
	}
}
