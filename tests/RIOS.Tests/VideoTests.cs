using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BradaVan.RIOS.CHW.VideoView;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.RSCP;
using bradavan.video.relay;
using PELDATRA.VideoView;
using ProtoBuf;
using Vlc.DotNet.Forms;
using Xunit;

namespace RIOS.Tests
{
	[Collection("Site")]
	public class VideoTests
	{
		private const uint VideoModule = 0x0E000000;

		private static AllAssets Camera()
		{
			var assets = new AllAssets();
			assets.SetMyAsset(new AssetID(0x00010002));
			assets.MyAsset.AssetName = "Gate camera";
			return assets;
		}

		private static VLC Tile(string url, string label)
		{
			var vlc = new VLC(0x00010002, Camera(), "none", 20, null);
			vlc.Connect(url, Path.GetTempPath(), label);
			return vlc;
		}

		private static VlcControl Player(VLC vlc)
		{
			return vlc.Controls.OfType<VlcControl>().Single();
		}

		// Writes two JPEG frames of the camera where the relay looks for them (camera65538 in folder) and gives them.
		private static byte[][] Frames(string folder)
		{
			string camera = Path.Combine(folder, "camera65538");
			Directory.CreateDirectory(camera);
			var frames = new byte[2][];
			for (int i = 0; i < 2; i++)
				using (var bmp = new System.Drawing.Bitmap(16, 12))
				{
					bmp.SetPixel(i, i, System.Drawing.Color.Red);
					bmp.Save(Path.Combine(camera, i + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
					frames[i] = File.ReadAllBytes(Path.Combine(camera, i + ".jpg"));
				}
			return frames;
		}

		// The live URL of the camera as VideoViewerContainer builds it for an MJPEG asset, on the relay's port.
		private static string LiveUrl(int port, Guid session)
		{
			return string.Format("http://127.0.0.1:{0}/port{1}/mjpegserver/{2}/{3}", port, 0x00010002 & 0xFFFF, session, 0x00010002);
		}

		[Fact]
		public void LiveTilePlaysOnlyOnceTheRelayStreamsTheCamera()
		{
			string folder = Path.Combine(Path.GetTempPath(), "rios-video-" + Guid.NewGuid().ToString("N"));
			using (var rig = new SiteRig())
			using (var form = new System.Windows.Forms.Form())
			{
				rig.Server.Relay.Folder = folder;
				Guid session = Guid.NewGuid();
				var viewer = new VideoViewer(new RSCPClient(), session, Camera(), folder, null);
				form.Controls.Add(viewer);
				form.Show();
				viewer.ShowCamera(0x00010002, LiveUrl(rig.Server.Relay.Start(0), session), "Gate camera", 1);
				VLC vlc = viewer.Controls[0].Controls.OfType<VLC>().Single();
				Assert.Equal("Gate camera", vlc.AssetName);
				Assert.Contains(vlc.Controls.OfType<System.Windows.Forms.Label>(), l => l.Text == "Gate camera");

				// No frames yet: the relay answers 404, the tile hides its player and tries again a second later.
				Assert.True(rig.Ui.Pump(() => !Player(vlc).Visible, 10000));
				Frames(folder);
				Assert.True(rig.Ui.Pump(() => Player(vlc).Visible, 10000));
				viewer.RemoveCameras();
			}
			Directory.Delete(folder, true);
		}

		[Theory]
		[InlineData("rtsp://127.0.0.1:5916/port2/rtspserver/65538/h264", true)]
		[InlineData("rtsp://127.0.0.1:554/port2/rtspserver/65538/h264", false)]
		public void RtspOnAPortOtherThan554GoesOverTcp(string url, bool tcp)
		{
			Assert.Equal(tcp, Player(Tile(url, "")).Options.Contains("rtsp-tcp"));
		}

		// Runs the action and returns the video-module commands it sent through MsgService (into sent, if given, as
		// they go); given a site client, they go on to it as App sends them.
		private static List<VideoRecorderCommand> Sent(Action action, RIOSSiteClient to = null, List<VideoRecorderCommand> sent = null)
		{
			sent = sent ?? new List<VideoRecorderCommand>();
			MsgService.DOnSendModuleMessage h = (msg, site, module) =>
			{
				if (module == VideoModule)
				{
					sent.Add(Serializer.Deserialize<VideoRecorderCommand>(new MemoryStream(msg)));
					to?.SendModuleMessage(msg, module);
				}
			};
			MsgService.OnSendModuleMessage += h;
			try { action(); }
			finally { MsgService.OnSendModuleMessage -= h; }
			return sent;
		}

		[Fact]
		public void ViewerRecordsTheCamerasStreamToAFileAndCataloguesIt()
		{
			string folder = Path.Combine(Path.GetTempPath(), "rios-video-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			byte[][] frames = Frames(folder);
			using (var rig = new SiteRig())
			using (var form = new System.Windows.Forms.Form())
			{
				rig.Server.Relay.Folder = folder;
				Guid session = Guid.NewGuid();
				var viewer = new VideoViewer(new RSCPClient(), session, Camera(), folder, new DBVideoRecorderClient());
				form.Controls.Add(viewer);
				form.Show();
				string url = LiveUrl(rig.Server.Relay.Start(0), session);
				viewer.ShowCamera(0x00010002, url, "Gate camera", 20);
				viewer.ShowCamera(0x00010002, url, "Gate camera", 20);
				Assert.Equal(new List<uint> { 0x00010002 }, viewer.GetCameraList());

				// The catalogue entry is made once the recording plays (on the player's thread); the file fills as the stream comes.
				var sent = new List<VideoRecorderCommand>();
				Sent(() =>
				{
					viewer.StartRecording(0x00010002);
					Assert.False(viewer.CanClose());
					Assert.True(rig.Ui.Pump(() => sent.Count == 1 && Holds(Path.Combine(folder, sent[0].Recording_Entry[0].filename), frames), 10000));
					viewer.StopRecording(0x00010002);
				}, null, sent);
				Assert.True(viewer.CanClose());
				viewer.RemoveCameras();

				VideoRecordingEntry create = sent[0].Recording_Entry.Single();
				Assert.Equal(VideoRecorderCommandCodes.CREATE_VIDEO_RECORDING, sent[0].Command);
				Assert.Equal("Gate camera", create.camera_name);
				Assert.EndsWith(".mp4", create.filename);
				Assert.True(Guid.TryParse(create.id, out _));
				Assert.Equal(VideoRecorderCommandCodes.END_VIDEO_RECORDING, sent[1].Command);
				Assert.Equal(create.filename, sent[1].Recording_Entry.Single().filename);
				Assert.True(sent[1].Recording_Entry[0].end_date >= create.start_date);
				Assert.Equal(2, sent.Count);
			}
			Directory.Delete(folder, true);
		}

		// Whether the file holds each frame whole, as the relay sent it.
		private static bool Holds(string file, byte[][] frames)
		{
			if (!File.Exists(file))
				return false;
			var latin1 = System.Text.Encoding.GetEncoding(28591);
			using (var f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var r = new StreamReader(f, latin1))
			{
				string written = r.ReadToEnd();
				return frames.All(b => written.Contains(latin1.GetString(b)));
			}
		}

		[Fact]
		public void CameraDroppedFromTheSessionLeavesTheViewerAndCanComeBack()
		{
			var viewer = new VideoViewer(new RSCPClient(), Guid.NewGuid(), Camera(), Path.GetTempPath(), null);
			viewer.ShowCamera(0x00010002, "http://127.0.0.1:5916/port2/mjpegserver/0a0b/65538", "Gate camera", 20);
			viewer.RemoveCamera(0x00010002);
			Assert.False(viewer.ExistCamera(0x00010002));
			viewer.ShowCamera(0x00010002, "http://127.0.0.1:5916/port2/mjpegserver/0a0b/65538", "Gate camera", 20);
			Assert.True(viewer.ExistCamera(0x00010002));
		}

		[Fact]
		public void CommentSearchAndPurgeGoToTheVideoModuleAndResultsComeBack()
		{
			using (var rig = new SiteRig())
			{
				var client = new DBVideoRecorderClient();
				var got = new List<VideoRecorderCommand>();
				client.OnQueryCommandResult += got.Add;
				// The site's answers arrive as VideoRecordingApplet messages that App hands to OnDBCommandResult.
				RIOSSiteClient site = rig.LogOn("alice", "secret", (module, data) =>
				{
					if (module == VideoModule)
						client.OnDBCommandResult(Serializer.Deserialize<VideoRecorderCommand>(new MemoryStream(data)));
				});
				string file = Path.GetTempFileName(), name = Path.GetFileName(file);
				rig.Server.Videos.Folder = Path.GetDirectoryName(file);
				DateTime from = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
				List<string> list = null;
				Sent(() =>
				{
					client.CreateRecording(name, "Gate camera", from);
					client.CreateRecording("gone.mp4", "Door camera", from.AddHours(1));
					client.EndRecording(name, from.AddMinutes(5));
					client.SearchRecordings("<Any>", null, null, "", out list);
				}, site);
				Assert.True(rig.Ui.Pump(() => got.Count == 1));
				Assert.Equal(new[] { "gone.mp4", name }, got[0].Recording_Entry.Select(e => e.filename));
				Assert.Equal((ulong)from.AddMinutes(5).ToFileTimeUtc(), got[0].Recording_Entry[1].end_date);
				Guid id = Guid.Parse(got[0].Recording_Entry[1].id);

				List<VideoRecorderCommand> sent = Sent(() =>
				{
					Assert.False(client.UpdateComment(id, "gate opened"));
					Assert.False(client.SearchRecordings("Gate camera", from, null, "gate", out list));
					Assert.False(client.PurgeRecordings("video"));
				}, site);

				Assert.Equal(new[] { VideoRecorderCommandCodes.UPDATE_VIDEO_RECORDING, VideoRecorderCommandCodes.SEARCH_VIDEO_RECORDING, VideoRecorderCommandCodes.PURGE_VIDEO_RECORDING }, sent.Select(c => c.Command).ToArray());
				Assert.Equal(id.ToString(), sent[0].Recording_Entry.Single().id);
				Assert.Equal("gate opened", sent[0].Recording_Entry[0].comments);
				VideoRecordingFilter filter = sent[1].Query_Filter;
				Assert.Equal("Gate camera", filter.camera_name);
				Assert.Equal((ulong)from.ToFileTimeUtc(), filter.start_date);
				Assert.Equal(0ul, filter.end_date);
				Assert.Equal("gate", filter.comments);
				Assert.Empty(list);

				Assert.True(rig.Ui.Pump(() => got.Count == 2));
				VideoRecordingEntry found = got[1].Recording_Entry.Single();
				Assert.Equal(name, found.filename);
				Assert.Equal("gate opened", found.comments);

				// The purge dropped the recording whose file is not in the site's folder.
				Sent(() => client.GetCameraNames(out list), site);
				Assert.True(rig.Ui.Pump(() => got.Count == 3));
				Assert.Equal(new[] { "Gate camera" }, got[2].camera_names);
				File.Delete(file);
			}
		}

		/// <summary>A recording whose camera can't be reached stops and waits to reconnect; the user's stop ends that wait.</summary>
		[Fact]
		public void StopWhileARecordingWaitsToReconnectKeepsItStopped()
		{
			var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			closed.Start();
			int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			int stops = 0;
			var recorder = new Recorder("http://127.0.0.1:" + port + "/camera", Path.GetTempPath(), 1);
			recorder.OnActionEvent += (code, file) => { if (code == Recorder.ActionEventCode.RECORDINGSTOPPED) System.Threading.Interlocked.Increment(ref stops); };
			recorder.StartRecording();
			Assert.True(System.Threading.SpinWait.SpinUntil(() => stops == 1, 5000), "the failed recording did not stop");
			recorder.StopRecording();
			System.Threading.Thread.Sleep(2500);
			Assert.Equal(1, stops);
			Assert.False(recorder.IsRecording);
		}

		[Fact]
		public void SearchWithAnEmptyRangeLeavesTheDatesOpen()
		{
			List<string> list;
			VideoRecordingFilter filter = Sent(() => new DBVideoRecorderClient().SearchRecordings("<Any>", null, null, "", out list)).Single().Query_Filter;
			Assert.Equal(0ul, filter.start_date);
			Assert.Equal(0ul, filter.end_date);
		}
	}
}
