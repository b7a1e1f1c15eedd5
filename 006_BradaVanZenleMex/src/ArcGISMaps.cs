/*
 * Wraps a WPF ArcGIS map control inside a WinForms ElementHost so it can serve as an IMaps map.
 * Init creates and hosts the WPF control, initializes it, and subscribes to its events, each of
 * which is re-raised through the base class's own map events. LoadMap does not wait for loading;
 * it starts a 300 ms timer that copies the WPF control's LoadProgress into the base class until it
 * reports success or failure, or until the poll count runs out. Most other operations forward
 * unchanged to the hosted control, so Init must run before any of them.
 */
using BradaVan.Common;
using BradaVan.Common.Visual;
using BradaVan.Global.Tools;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;

namespace BradaVan.ZenleMex
{
	public class ArcGISMaps : IMaps
	{
		private static string ls = "ArcGISMaps";

		/// <summary>
		/// A System.Timers.Timer, so Elapsed runs on a thread-pool thread rather than the UI
		/// thread; exceptions there are only logged.
		/// </summary>
		private Timer _loadTimer;

		/// <summary>
		/// Number of timer ticks since the last LoadMap call; LoadMap resets it to zero.
		/// </summary>
		private int _loadStatusCnt;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Integration.ElementHost elementHost1;

		/// <summary>
		/// Hosted WPF map; null until SetHostingControl assigns it, which Init does first.
		/// </summary>
		private ArcGISMapsWpf arcGISWpf;

		public ArcGISMaps()
		{
			InitializeComponent();
			MapType = SyMapType.EsriMaps;
		}

		/// <summary>
		/// Unlike the other forwarders, this passes on the WPF control's sender instead of this.
		/// </summary>
		private void arcGISWpf_ArcSyMapDoubleClick(object sender, SyMapMouseEventArgs e)
		{
			OnSyMapDoubleClick(sender, e);
		}

		private void arcGISMapsWpf1_ArcSyMapMouseMove(object sender, SyMapMouseEventArgs e)
		{
			OnSyMapMouseMove(this, e);
		}

		private void arcGISMapsWpf1_ArcSyMapMouseDown(object sender, SyMapMouseEventArgs e)
		{
			OnSyMapMouseDown(this, e);
		}

		private void arcGISMapsWpf1_ArcSelectionChange(object sender, SelectionChangeEventArgs e)
		{
			OnSelectionChange(this, e);
		}

		private void arcGISMapsWpf1_ArcAfterViewChange(object sender, EventArgs e)
		{
			OnAfterViewChange(this, e);
		}

		/// <summary>
		/// A finished tile load is reported as both tiles-loaded and map-idle, in that order.
		/// </summary>
		private void ArcGISWpf_ArcTilesLoaded(object sender, EventArgs e)
		{
			OnTilesLoaded(this, e);
			OnMapIdle(this, e);
		}

		/// <summary>
		/// Ignored when the WPF control has not been loaded yet; the request is not queued for
		/// later.
		/// </summary>
		internal void SwitchMaps(MapConfig selectMapConfig)
		{
			if(arcGISWpf.IsLoaded)
			{
				arcGISWpf.SwithLayer(selectMapConfig, false);
			}
		}

		/// <summary>
		/// The timer is created here but only started by LoadMap.
		/// </summary>
		public override void Init()
		{
			_loadTimer = new Timer
			{
				Interval = 300.0
			};
			_loadTimer.Elapsed += m_loadTimer_Elapsed;
			this.SetHostingControl();
			// SetHostingControl must run before this line, since it is what assigns arcGISWpf.
			arcGISWpf.Init(base.ParentMapControl, base.MapConfig);
			OnSyMapLoadCount();
			// Handlers are attached after Init and only to the control hosted now, so events
			// raised during Init are not forwarded and a control swapped in later through
			// SetHostingControl gets none.
			arcGISWpf.ArcAfterViewChange += arcGISMapsWpf1_ArcAfterViewChange;
			arcGISWpf.ArcTilesLoaded += ArcGISWpf_ArcTilesLoaded;
			arcGISWpf.ArcSelectionChange += arcGISMapsWpf1_ArcSelectionChange;
			arcGISWpf.ArcSyMapDoubleClick += arcGISWpf_ArcSyMapDoubleClick;
			arcGISWpf.ArcSyMapMouseDown += arcGISMapsWpf1_ArcSyMapMouseDown;
			arcGISWpf.ArcSyMapMouseMove += arcGISMapsWpf1_ArcSyMapMouseMove;
		}

		/// <summary>
		/// Lets a caller or subclass supply its own WPF control; with no argument a new one is
		/// created. The old child is detached before the new one is hosted.
		/// </summary>
		public virtual void SetHostingControl(ArcGISMapsWpf arcGisMapsWpf = null)
		{
			if(arcGisMapsWpf == null)
			{
				arcGisMapsWpf = new ArcGISMapsWpf();
			}
			elementHost1.Child = null;
			arcGISWpf = arcGisMapsWpf;
			elementHost1.Child = arcGISWpf;
		}

		private void m_loadTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				// Post-increment compares the old count: ticks with old values 0 to 33 poll
				// normally, and the 35th tick (about 35 × 300 ms = 10.5 s after LoadMap) marks the
				// load failed and stops the timer.
				if(_loadStatusCnt++ > 33)
				{
					base.LoadProgress = LoadProgressType.LoadFailed;
					_loadTimer.Stop();
					return;
				}
				base.LoadProgress = arcGISWpf.LoadProgress;
				// Any other state, such as still loading, leaves the timer running for the next
				// poll.
				if(base.LoadProgress == LoadProgressType.LoadFailed || base.LoadProgress == LoadProgressType.LoadSuccessful)
				{
					_loadTimer.Stop();
				}
			}
			catch(Exception exception)
			{
				Log.WriteException(ls, exception);
			}
		}

		/// <summary>
		/// Returns true at once without waiting; callers learn the outcome from LoadProgress as the
		/// timer updates it.
		/// </summary>
		public override async Task<bool> LoadMap()
		{
			base.LoadProgress = arcGISWpf.LoadProgress;
			_loadStatusCnt = 0;
			_loadTimer.Start();
			return await Task.FromResult(result: true);
		}

		/// <summary>
		/// From here through Pushpin_DeleteDottedLine each method forwards unchanged to the WPF
		/// control; the object handles returned by the _Add methods come from that control and must
		/// be passed back to it as they are.
		/// </summary>
		public override void FocusMap()
		{
			arcGISWpf.FocusMap();
		}

		public override bool CheckWithinRegion(double lat, double lon)
		{
			return arcGISWpf.CheckWithinRegion(lat, lon);
		}

		public override MapFrame GetVisibleArea()
		{
			return arcGISWpf.GetVisibleArea();
		}

		public override void GoToOutline(MapFrame outline)
		{
			arcGISWpf.GoToOutline(outline);
		}

		public override void GoToOutlineForTracks(MapFrame outline)
		{
			arcGISWpf.GoToOutlineForTracks(outline);
		}

		public override void GoToLatLngAlt(double lat, double lng, double alt)
		{
			arcGISWpf.GoToLatLngAlt(lat, lng, alt);
		}

		public override void GoToLatLng(double lat, double lng)
		{
			arcGISWpf.GoToLatLng(lat, lng);
		}

		public override double ZoomIn()
		{
			return arcGISWpf.ZoomIn();
		}

		public override double ZoomOut()
		{
			return arcGISWpf.ZoomOut();
		}

		public override double GetZoomLevel()
		{
			return arcGISWpf.GetZoomLevel();
		}

		public override object GeoCircle_Add(SyCircleOptions cOptions)
		{
			return arcGISWpf.GeoCircle_Add(cOptions);
		}

		public override void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions)
		{
			arcGISWpf.GeoCircle_Update(geoCircle, cOptions);
		}

		public override void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions)
		{
			arcGISWpf.GeoCircle_UpdateRadius(geoCircle, cOptions);
		}

		public override void GeoCircle_Delete(object geoCircle)
		{
			arcGISWpf.GeoCircle_Delete(geoCircle);
		}

		public override object Polyline_Add(SyPolylineOptions plOptions)
		{
			return arcGISWpf.Polyline_Add(plOptions);
		}

		public override void Polyline_UpdateAllWayPoints(object polyline, System.Collections.Generic.List<SyLatLng> wayPoints)
		{
			arcGISWpf.Polyline_UpdateAllWayPoints(polyline, wayPoints);
		}

		public override void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint)
		{
			arcGISWpf.Polyline_UpdateWithAdditionalWayPoint(polyline, waypoint);
		}

		public override void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint, int max)
		{
			arcGISWpf.Polyline_Optimized_UpdateWithAdditionalWayPoint(polyline, waypoint, max);
		}

		public override void Polyline_Delete(object polyline)
		{
			arcGISWpf.Polyline_Delete(polyline);
		}

		public override void Polyline_UpdateColorOnly(object polyline, System.Drawing.Color lineforecolor)
		{
			arcGISWpf.Polyline_UpdateColorOnly(polyline, lineforecolor);
		}

		public override void Polyline_UpdateVisibility(object polyline, bool isVisible)
		{
			arcGISWpf.Polyline_UpdateVisibility(polyline, isVisible);
		}

		public override object Polygon_Add(SyPolygonOptions pgOptions)
		{
			return arcGISWpf.Polygon_Add(pgOptions);
		}

		public override void Polygon_UpdateWayPoints(object polygon, System.Collections.Generic.List<SyLatLng> wayPoints)
		{
			arcGISWpf.Polygon_UpdateWayPoints(polygon, wayPoints);
		}

		public override void Polygon_Delete(object polygon)
		{
			arcGISWpf.Polygon_Delete(polygon);
		}

		public override void Polygon_UpdateColorOnly(object o, SyPolygonOptions options)
		{
			arcGISWpf.Polygon_UpdateColorOnly(o, options);
		}

		public override object Pushpin_Add(SyPushpinOptions pOptions)
		{
			return arcGISWpf.Pushpin_Add(pOptions);
		}

		public override void Pushpin_Move(object pushpin, SyPushpinOptions pOptions)
		{
			arcGISWpf.Pushpin_Move(pushpin, pOptions);
		}

		public override void Pushpin_UpdateNote(object pushpin, string description)
		{
			arcGISWpf.Pushpin_UpdateNote(pushpin, description);
		}

		public override void Pushpin_UpdateBalloonState(object pushpin, SyBalloonState balloonState)
		{
			arcGISWpf.Pushpin_UpdateBalloonState(pushpin, balloonState);
		}

		public override void Pushpin_UpdateImage(object pushpin, SyPushpinOptions pOptions)
		{
			arcGISWpf.Pushpin_UpdateImage(pushpin, pOptions);
		}

		public override bool Pushpin_HasObj(object pushpin, object marker)
		{
			return arcGISWpf.Pushpin_HasObj(pushpin, marker);
		}

		public override bool Pushpin_Delete(object pushpin)
		{
			return arcGISWpf.Pushpin_Delete(pushpin);
		}

		public override bool Pushpin_UpdateVisibility(object pushpin, SyPushpinOptions pOptions)
		{
			return arcGISWpf.Pushpin_UpdateVisibility(pushpin, pOptions);
		}

		public override SyPoint Pushpin_GetScreenPosition(object pushpin)
		{
			return arcGISWpf.Pushpin_GetScreenPosition(pushpin);
		}

		public override void Pushpin_DrawDottedLine(object pushpin, SyPushpinOptions pOptions, System.Drawing.Color lcolor)
		{
			arcGISWpf.Pushpin_DrawDottedLine(pushpin, pOptions, lcolor);
		}

		public override void Pushpin_DeleteDottedLine(object pushpin)
		{
			arcGISWpf.Pushpin_DeleteDottedLine(pushpin);
		}

		/// <summary>
		/// Server shots go to the base class; any other kind renders the WPF control locally at
		/// this control's Width and Height at 96 DPI, then goes through PNG to reach a GDI+ bitmap.
		/// </summary>
		public override System.Drawing.Bitmap GetImageShot(ImageShotKind imageShotKind)
		{
			if(imageShotKind == ImageShotKind.Server)
			{
				return base.GetImageShot(imageShotKind);
			}
			arcGISWpf.BringIntoView();
			System.Windows.Media.Imaging.RenderTargetBitmap renderTargetBitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(base.Width, base.Height, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
			renderTargetBitmap.Render(arcGISWpf);
			System.Windows.Media.Imaging.PngBitmapEncoder pngBitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
			pngBitmapEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(renderTargetBitmap));
			using(MemoryStream stream = new MemoryStream())
			{
				pngBitmapEncoder.Save(stream);
				// A GDI+ Bitmap built from a stream needs that stream for its lifetime, so a copy
				// is returned that no longer depends on the MemoryStream disposed here.
				using(System.Drawing.Bitmap source = new System.Drawing.Bitmap(stream))
				{
					return new System.Drawing.Bitmap(source);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only builds the ElementHost that fills the control; its WPF child is set later by
		/// SetHostingControl.
		/// </summary>
		private void InitializeComponent()
		{
			this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
			this.SuspendLayout();
			this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost1.Location = new System.Drawing.Point(0, 0);
			this.elementHost1.Name = "elementHost1";
			this.elementHost1.Size = new System.Drawing.Size(660, 526);
			this.elementHost1.TabIndex = 0;
			this.elementHost1.Text = "elementHost1";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.elementHost1);
			base.Name = "ArcGISMaps";
			base.Size = new System.Drawing.Size(660, 526);
			ResumeLayout(false);
		}
	}
}
