using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BradaVan.Global.TCPIP;
using BradaVan.ZenleMex;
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
				"<searchresults><place place_id=\"1\" lat=\"52.5\" lon=\"13.25\" display_name=\"Berlin\"/></searchresults>");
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
	}
}
