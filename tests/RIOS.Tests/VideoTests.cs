using System.IO;
using System.Linq;
using BradaVan.RIOS.CHW.VideoView;
using BradaVan.RIOS.CHWCommon.Assets;
using Vlc.DotNet.Forms;
using Xunit;

namespace RIOS.Tests
{
	public class VideoTests
	{
		private static VLC Tile(string url, string label)
		{
			var assets = new AllAssets();
			assets.SetMyAsset(new AssetID(0x00010002));
			assets.MyAsset.AssetName = "Gate camera";
			var vlc = new VLC(0x00010002, assets, "none", 20, null);
			vlc.Connect(url, Path.GetTempPath(), label);
			return vlc;
		}

		private static VlcControl Player(VLC vlc)
		{
			return vlc.Controls.OfType<VlcControl>().Single();
		}

		[Fact]
		public void VlcTileOpensAndPlaysTheLiveUrlUnderTheAssetsName()
		{
			using (var form = new System.Windows.Forms.Form())
			{
				VLC vlc = Tile("http://127.0.0.1:5916/port2/mjpegserver/0a0b/65538", "Gate camera");
				form.Controls.Add(vlc);
				form.Show();
				Assert.Equal("Gate camera", vlc.AssetName);
				Assert.Contains(vlc.Controls.OfType<System.Windows.Forms.Label>(), l => l.Text == "Gate camera");
				Assert.Equal("http://127.0.0.1:5916/port2/mjpegserver/0a0b/65538", Player(vlc).Media.ToString());
				Assert.Equal(new[] { "network-caching=0" }, Player(vlc).Options);
				Assert.True(Player(vlc).Visible);
			}
		}

		[Theory]
		[InlineData("rtsp://127.0.0.1:5916/port2/rtspserver/65538/h264", true)]
		[InlineData("rtsp://127.0.0.1:554/port2/rtspserver/65538/h264", false)]
		public void RtspOnAPortOtherThan554GoesOverTcp(string url, bool tcp)
		{
			Assert.Equal(tcp, Player(Tile(url, "")).Options.Contains("rtsp-tcp"));
		}
	}
}
