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
	}
}
