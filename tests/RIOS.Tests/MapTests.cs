using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BradaVan.Global.TCPIP;
using BradaVan.RIOS.CHW.GpsView;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.ZenleMex;
using bradavan.rios.gps;
using Xunit;

namespace RIOS.Tests
{
	public class MapTests
	{
		[Fact]
		public void MapConfigSavesAndLoadsBack()
		{
			var conf = new SyMapConfig();
			conf.AddMapConfig(new MapConfig("Tiles", SyMapType.CustomMaps, true, true) { ID = System.Guid.NewGuid() });
			conf.MapsToLoad[conf.MapsToLoad.Count - 1].Options[MapOptions.Custom_BaseUrl] = "http://127.0.0.1/tiles";
			conf.GoogleMapsKeysConfig.UseGoogleMapsKeyType = GoogleMapsKeyType.PrivateApiKey;
			conf.GoogleMapsKeysConfig.PrivateApiKey = "k1";

			SyMapConfig.Serialize(conf, out string xml);
			SyMapConfig.Deserialize(xml, out SyMapConfig back);

			MapConfig tiles = back.MapsToLoad[back.MapsToLoad.Count - 1];
			Assert.Equal("Tiles", tiles.Name);
			Assert.Equal("http://127.0.0.1/tiles", tiles.Options[MapOptions.Custom_BaseUrl]);
			Assert.Equal("k1", back.GoogleMapsKeysConfig.GetKey().Key);
		}

		[Fact]
		public void OldMemberNamesAreReadUnderTheirNewNames()
		{
			var conf = new SyMapConfig();
			conf.GoogleMapsKeysConfig.UseGoogleMapsKeyType = GoogleMapsKeyType.PrivateClientId;
			SyMapConfig.Serialize(conf, out string xml);
			xml = xml.Replace("UseGoogleMapsKeyType>", "m_useGoogleMapsKeyType>");

			SyMapConfig.Deserialize(xml, out SyMapConfig back);

			Assert.Equal(GoogleMapsKeyType.PrivateClientId, back.GoogleMapsKeysConfig.UseGoogleMapsKeyType);
		}

		[Fact]
		public void ClientIdUrlIsSignedWithTheSelectedSecret()
		{
			var keys = new GoogleMapsKeysConfig
			{
				UseGoogleMapsKeyType = GoogleMapsKeyType.PrivateClientId,
				PrivateGoogleMapsKey = "vNIXE0xscrmjlyV-12Nj_BvUPaw=",
				PrivateGoogleMapsClientId = "clientID"
			};
			GoogleMapsKeyInfo key = keys.GetKey();
			string url = "https://maps.googleapis.com/maps/api/geocode/json?address=New+York&client=" + key.ClientId;

			Assert.Equal(url + "&signature=chaRF2hTJKOScPr-RQCEhZbSzIE=", keys.Sign(url, key.Key));
		}
	
		[Fact]
		public void FrameFitsPointsAndTheWholeOfACircle()
		{
			var frame = new MapFrame();
			frame.Include(10, 20);
			frame.Include(12, 25);
			// 69.04 miles is one degree on the 3956-mile sphere the helper uses.
			frame.Include(new SyCircleOptions { Lat = 40, Lng = -100, Radius = 69.04 });

			Assert.Equal(41, frame.Tp, 2);
			Assert.Equal(10, frame.Bm, 2);
			Assert.Equal(-101, frame.Lt, 2);
			Assert.Equal(25, frame.Rt, 2);
			Assert.True(frame.IsWithin(30, 0));
			Assert.False(frame.IsWithin(5, 0));
		}

		[Fact]
		public void FitPaddingStaysInsideTheWorld()
		{
			AdjustedFrame adj = SyMapHelper.Adjust(new MapFrame(-170, 179, 89, -89), SyMapType.EsriMaps);

			Assert.Equal(90, adj.xtop);
			Assert.Equal(-90, adj.xbottom);
			Assert.Equal(-180, adj.yleft);
			Assert.Equal(180, adj.yright);
		}

		[Fact]
		public void ConnectivityProbeTellsAnOpenPortFromAClosedOne()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Assert.True(TcpSocketTest.Test("127.0.0.1", port));
			listener.Stop();
			Assert.False(TcpSocketTest.Test("127.0.0.1", port));
		}

		/// <summary>Answers one HTTP request on loopback with body, and hands back the request's URL.</summary>
		private static Task<string> Respond(out string host, string contentType, string body)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			host = "http://127.0.0.1:" + port;
			var listener = new HttpListener();
			listener.Prefixes.Add(host + "/");
			listener.Start();
			return Task.Run(() =>
			{
				try
				{
					var ctx = listener.GetContext();
					byte[] data = Encoding.UTF8.GetBytes(body);
					ctx.Response.ContentType = contentType;
					ctx.Response.KeepAlive = false;
					ctx.Response.Close(data, true);
					return ctx.Request.Url.PathAndQuery;
				}
				finally { listener.Close(); }
			});
		}

		[Fact]
		public void GoogleGeocodingReadsTheAnswerSendsTheKeyAndReadsANoResultAnswer()
		{
			var request = Respond(out string host, "application/json",
				"{\"status\":\"OK\",\"results\":[{\"formatted_address\":\"1 Main St\",\"geometry\":{\"location\":{\"lat\":38.5,\"lng\":-77.25}}}]}");
			GoogleGeocoding.Host = host;
			GoogleGeocoding.Init(new GoogleMapsKeysConfig { UseGoogleMapsKeyType = GoogleMapsKeyType.PrivateApiKey, PrivateApiKey = "k1" });

			var found = GoogleGeocoding.Geocode("1 Main St");

			Assert.True(request.Wait(2000));
			Assert.StartsWith("/maps/api/geocode/json?address=1%20Main%20St&sensor=false&key=k1", request.Result);
			Assert.Single(found);
			Assert.Equal(38.5, found[0].Latitude);
			Assert.Equal(-77.25, found[0].Longitude);
			Assert.Equal("1 Main St", found[0].FormattedAddress);

			request = Respond(out host, "application/json", "{\"status\":\"ZERO_RESULTS\",\"results\":[]}");
			GoogleGeocoding.Host = host;
			Assert.Empty(GoogleGeocoding.Geocode("Nowhere"));
			Assert.True(request.Wait(2000));
		}

		[Fact]
		public void OsmGeocodingReadsPlacesAndANoResultAnswer()
		{
			var request = Respond(out string host, "text/xml",
				"<searchresults><place place_id=\"1\" osm_type=\"node\" osm_id=\"11234567890\" lat=\"52.5\" lon=\"13.25\" display_name=\"Berlin\"/></searchresults>");
			OsmGeocoding.Host = host;
			var found = OsmGeocoding.Geocode(", Berlin");
			Assert.True(request.Wait(2000));
			Assert.Equal("/nominatim/search.php?q=Berlin&format=xml", request.Result);
			Assert.Equal(52.5, Assert.Single(found).Latitude);

			request = Respond(out host, "text/xml", "<searchresults/>");
			OsmGeocoding.Host = host;
			Assert.Empty(OsmGeocoding.Geocode("Nowhere"));
			Assert.True(request.Wait(2000));
		}
			/// <summary>One CI item of an asset update in its short wire form: code, flags 0, value.</summary>
		private static void Ci(AllAssets assets, AssetID id, CIID code, byte[] value)
		{
			var buf = new byte[6 + value.Length];
			BitConverter.GetBytes((uint)code).CopyTo(buf, 0);
			value.CopyTo(buf, 6);
			assets.Update(id, buf);
		}

		/// <summary>A map message as GPSViewer sends it and ProcessMapMessage reads it back.</summary>
		private static MapObject Shared(MapObject mo)
		{
			var ms = new MemoryStream();
			ProtoBuf.Serializer.Serialize(ms, new MapMessage { map_net_id = 0x00050201, op_type = MapOperationType.Add, map_object = mo });
			var back = ProtoBuf.Serializer.Deserialize<MapMessage>(new MemoryStream(ms.ToArray()));
			Assert.Equal(MapOperationType.Add, back.op_type);
			return back.map_object;
		}

		[Fact]
		public void AssetPositionAndKindFromItsUpdatesMarkItsSharedPin()
		{
			var assets = new AllAssets();
			var cam = new AssetID(7, 12);
			Ci(assets, cam, CIID.CI_SCREEN_PORT_NAME, Encoding.ASCII.GetBytes("Gate cam"));
			Ci(assets, cam, CIID.CI_MAP_OVERLAY_CLASS, BitConverter.GetBytes((int)ProfileMapOverlayClass.Surveillance));
			Ci(assets, cam, CIID.CI_GPS_LATITUDE, BitConverter.GetBytes(38.8185));
			Ci(assets, cam, CIID.CI_GPS_LONGITUDE, BitConverter.GetBytes(-77.1377));
			Ci(assets, cam, CIID.CI_GPS_TIMESTAMP, BitConverter.GetBytes(1700000000));

			Assert.True(assets.TryGetAsset(cam, out Asset a));
			Assert.Equal(ProfileMapOverlayClass.Surveillance, a.GetMapOverlayClass());
			Assert.Equal(38.8185, a.GetLatitude());
			Assert.Equal(-77.1377, a.GetLongitude());
			Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20), a.GetTimestamp());

			var pin = new SyPushpinOptions { ID = Guid.NewGuid(), Lat = a.GetLatitude(), Lng = a.GetLongitude(), Name = "Gate", Note = "north" };
			SyPushpinOptions got = GpsMapObjConverter.GetPushpinOptions(Shared(GpsMapObjConverter.GetMapMapMarker(pin, cam)), assets);

			Assert.Equal(pin.ID, got.ID);
			Assert.Equal(38.8185, got.Lat);
			Assert.Equal(-77.1377, got.Lng);
			Assert.Equal("Gate cam", got.SenderName);
			Assert.Equal(SySenderType.Surveillance, got.SenderType);

			// a sender the client does not know is drawn as Remote under its site.port
			got = GpsMapObjConverter.GetPushpinOptions(Shared(GpsMapObjConverter.GetMapMapMarker(pin, new AssetID(9, 4))), assets);
			Assert.Equal("9.4", got.SenderName);
			Assert.Equal(SySenderType.Remote, got.SenderType);
		}

		[Fact]
		public void DrawnCircleIsSharedInMetresAndComesBackInMiles()
		{
			var circle = new SyCircleOptions { ID = Guid.NewGuid(), Lat = 51.5, Lng = -0.12, Radius = 1.5, LineForeColor = Color.FromArgb(255, 0, 0, 255), Name = "Zone", Text = "keep out" };

			MapObject mo = Shared(GpsMapObjConverter.GetMapCircle(circle, new AssetID(7, 3)));
			Assert.Equal((uint)MapItemType.MapItemTypeCircle, mo.obj_type);
			Assert.Equal(2414u, mo.map_circle.radius);

			SyCircleOptions back = GpsMapObjConverter.GetCircleOptions(mo, new AllAssets());
			Assert.Equal(circle.ID, back.ID);
			Assert.Equal(51.5, back.Lat);
			Assert.Equal(-0.12, back.Lng);
			Assert.Equal(1.5, back.Radius, 3);
			Assert.Equal(circle.LineForeColor.ToArgb(), back.LineForeColor.ToArgb());
			Assert.Equal("keep out", back.Text);
			Assert.Equal((uint)0x00070003, back.SenderID);
		}

		[Fact]
		public void DrawnLineIsSharedWithItsPointsAndArrowsAndComesBack()
		{
			var line = new SyPolylineOptions
			{
				ID = Guid.NewGuid(), Name = "Route", Text = "in", LineWeight = 5, LineForeColor = Color.Red,
				EndType = SyPolylineEndType.EndArrow,
				WayPoints = new List<SyLatLng> { new SyLatLng(10, 20), new SyLatLng(11, 21.5), new SyLatLng(12, 23) }
			};

			MapObject mo = Shared(GpsMapObjConverter.GetMapLine(line, new AssetID(7, 3)));
			Assert.Equal((uint)MapItemType.MapItemTypeLine, mo.obj_type);
			Assert.Equal(MapLineArrows.ARW_FINISH, mo.map_path.arrows);

			SyPolylineOptions back = GpsMapObjConverter.GetLineOptions(mo, new AllAssets());
			Assert.Equal(line.ID, back.ID);
			Assert.Equal(DrawItemType.Line, back.DrawItemType);
			Assert.Equal(SyPolylineEndType.EndArrow, back.EndType);
			Assert.Equal(new[] { 10.0, 11, 12 }, back.WayPoints.ConvertAll(p => p.Lat));
			Assert.Equal(new[] { 20.0, 21.5, 23 }, back.WayPoints.ConvertAll(p => p.Lng));
			// the received line keeps its colour but is drawn at weight 2
			Assert.Equal(Color.Red.ToArgb(), back.LineForeColor.ToArgb());
			Assert.Equal(2, back.LineWeight);
		}

		[Fact]
		public void EveryMarkerImageAnAssetOrDrawnPinAsksForIsAVisibleResource()
		{
			var resources = new Dictionary<string, object>();
			using (var set = new System.Resources.ResourceSet(typeof(SyMapIcons).Assembly.GetManifestResourceStream("CHWCommon.g.resources")))
				foreach (System.Collections.DictionaryEntry e in set)
					resources[Uri.UnescapeDataString((string)e.Key)] = e.Value;
			var names = new List<string> { SyMapConstants.FixedCamera, SyMapConstants.DrawPushpinIcon };
			for (double angle = -3; angle <= 360; angle += 0.5)
			{
				names.Add(SyMapHelper.GetTrackingImageName(angle));
				names.Add(SyMapHelper.GetClientImageName(angle));
			}
			foreach (string name in names)
			{
				Assert.True(resources.TryGetValue(("resources/" + name + ".png").ToLowerInvariant(), out object png), name);
				var stream = (Stream)png;
				stream.Position = 0;
				using (var bmp = new Bitmap(stream))
					Assert.Equal(255, bmp.GetPixel(bmp.Width / 2, bmp.Height / 2).A);
			}
		}
	}
}
