using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Linq;
using System.Runtime.InteropServices;
using bradavan.rios.sw;
using BradaVan.Common.Audio.Utils;
using BradaVan.Global.TCPIP;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Audio;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.RIOS.CHWCommon.RSCP;
using PELDATRA.Audio;
using PELDATRA.Channels;
using PELDATRA.Channels.Model;
using Xunit;

namespace RIOS.Tests
{
	[Collection("Site")]
	public class ChannelTests
	{
		private static short[] Samples(byte[] pcm)
		{
			var s = new short[pcm.Length / 2];
			for (int i = 0; i < s.Length; i++)
				s[i] = (short)(pcm[2 * i] | (pcm[2 * i + 1] << 8));
			return s;
		}

		// An audio block framed as BSCIClient.Send_AudioBlock frames it; the audio is what App
		// hands on: everything after the packed 17-byte header.
		private static byte[] AudioOfBlock(uint netId, uint portId, byte[] muLaw)
		{
			var msg = new TBSCI_AudioBlock { Code = (uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK, sourceNetId = netId, sourcePortId = portId };
			int hdr = Marshal.SizeOf(msg) - 3;
			msg.MsgSize = (uint)(hdr + muLaw.Length);
			byte[] header = MarshalUtils.StructureToByteArray(msg);
			for (int i = 0; i < 8; i++)
				header[i + 9] = header[i + 12];
			var block = new byte[hdr + muLaw.Length];
			System.Array.Copy(header, block, hdr);
			muLaw.CopyTo(block, hdr);

			Assert.Equal(netId, (uint)MarshalUtils.Int32FromBytes(block, 9));
			var audio = new byte[block.Length - hdr];
			System.Buffer.BlockCopy(block, hdr, audio, 0, audio.Length);
			return audio;
		}

		[Fact]
		public void AudioBlockIsDecodedToBothEarsOrCombinedFromLeftAndRight()
		{
			var played = new List<short[]>();
			var apc = new AudioPlaybackController(pcm => played.Add(Samples(pcm)));

			apc.ProcessAudioBuffer(AudioOfBlock(0, 0x00010002, new byte[] { 0xFF, 0x80, 0x00, 0xEF }), AudioChannel.Both);
			Assert.Equal(new short[] { 0, 0, 32124, 32124, -32124, -32124, 132, 132 }, played.Single());

			apc.ProcessAudioBuffer(AudioOfBlock(7, 0x00010002, new byte[] { 0x80, 0x00 }), AudioChannel.Left);
			Assert.Single(played);
			apc.ProcessAudioBuffer(AudioOfBlock(8, 0x00010003, new byte[] { 0xEF, 0xFF }), AudioChannel.Right);
			Assert.Equal(new short[] { 32124, 132, -32124, 0 }, played[1]);
		}

		private static Net Conference(uint id, string name, params uint[] members)
		{
			var net = new Net { net_id = id, name = name, net_type = NetType.Instant_Conference, net_enabled = true };
			net.net_members.AddRange(members.Select(m => new NetMember { CPPID = m }));
			return net;
		}

		[Fact]
		public void ChannelsFollowConferenceNetsOnlyAndIgnoreUnknownNets()
		{
			var channels = new AllChannels(new ChannelsPreferences(), new AllAssets());
			var deleted = new List<Channel>();
			channels.Deleted += (s, e) => deleted.Add(e.Item);

			AllNets.ApplyNetUpdate(new Net { net_id = 0x00010901, net_type = NetType.GPSViewer });
			AllNets.ApplyNetUpdate(Conference(0x00010902, "empty"));
			Channel empty = channels.Items.Single(c => c.Id == 0x00010902);
			Assert.Empty(empty.Members);

			AllNets.ApplyNetUpdate(Conference(0x00010902, "two", 0x00010001, 0x00010002));
			Assert.Equal("two", empty.Name);
			Assert.Equal(new uint[] { 0x00010001, 0x00010002 }, empty.Members.Select(m => m.NetMemberId.CPPID));

			AllNets.EraseNet(new Net { net_id = 0x00010999 });
			Assert.Empty(deleted);
			AllNets.EraseNet(Conference(0x00010902, "two"));
			Assert.Same(empty, deleted.Single());
			Assert.DoesNotContain(channels.Items, c => c.Id == 0x00010902 || c.Id == 0x00010901);
		}
	
		[Fact]
		public void MemberEditsAreAskedOfTheSwitchWhilePttPicksStayLocal()
		{
			var assets = new AllAssets();
			assets.SetMyAsset(new AssetID(0x00010001));
			var channels = new AllChannels(new ChannelsPreferences(), assets);
			AllNets.ApplyNetUpdate(Conference(0x00010921, "ops", 0x00010001, 0x00010002));
			Channel ops = channels.Items.Single(c => c.Id == 0x00010921);
			var sent = new List<KeyValuePair<uint, byte[]>>();
			MsgService.DOnSendModuleMessage capture = (msg, site, module) => sent.Add(new KeyValuePair<uint, byte[]>(module, msg));
			MsgService.OnSendModuleMessage += capture;
			try
			{
				channels.AddMembers(ops, new uint[] { 0x00010003 });
				channels.AddTempChannelMembers(ops, new uint[] { 0x00010002 });
				Assert.Equal(new uint[] { 0x00010001, 0x00010002 }, ops.TempChannel.Members.Select(m => m.NetMemberId.CPPID));
				channels.RemoveTempChannelMembers(ops, new uint[] { 0x00010001, 0x00010002 });
				Assert.Equal(0x00010001u, ops.TempChannel.Members.Single().NetMemberId.CPPID);
			}
			finally
			{
				MsgService.OnSendModuleMessage -= capture;
			}

			// The member joins only when the site answers with the net update.
			Assert.Equal(2, ops.Members.Count);
			Assert.Equal(RIOSConst.MODULE_SW, sent.Single().Key);
			var req = ProtoBuf.Serializer.Deserialize<SwMessage>(new System.IO.MemoryStream(sent.Single().Value));
			Assert.Equal(SwOperationType.OP_ADDMB, req.op_type);
			Assert.Equal(0x00010921u, req.net.net_id);
			Assert.Equal(0x00010003u, req.net.net_members.Single().CPPID);
		}

		[Fact]
		public void ChannelPttDownAndUpTellEveryOtherMemberThroughTheLogonSite()
		{
			var assets = new AllAssets();
			assets.SetMyAsset(new AssetID(0x00010001));
			var channels = new AllChannels(new ChannelsPreferences(), assets);
			AllNets.ApplyNetUpdate(Conference(0x00010911, "nobody"));
			AllNets.ApplyNetUpdate(Conference(0x00010912, "team", 0x00010001, 0x00010002, 0x00010003));

			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var tcp = new TCP_Client();
			tcp.Connect("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
			using (var peer = listener.AcceptTcpClient())
			{
				listener.Stop();
				for (int i = 0; i < 300 && tcp.CState != ClientConnectionState.cstConnected; i++)
					Thread.Sleep(10);
				var site = new RIOSSiteClient(new bradavan.rios.config.RIOSLiteSite { siteIP = "127.0.0.1" }, SiteCertProvider.CertStorageMode.StorageDisabled, BSCI_Application_Type.BSCIAT_RIOS_CLIENT);
				site.BSCIC.ClientConnection = tcp;
				MsgService.LogonSiteClient = site;
				var ptt = new PTTControl(false) { LogonSiteClient = site };
				MsgService.PTTCtrl = ptt;
				var stream = peer.GetStream();
				stream.ReadTimeout = 3000;
				var got = new List<uint[]>();
				System.Action read = () =>
				{
					var frame = new byte[20];
					for (int n = 0; n < 20; )
						n += stream.Read(frame, n, 20 - n);
					got.Add(Enumerable.Range(0, 5).Select(i => (uint)MarshalUtils.Int32FromBytes(frame, i * 4)).ToArray());
				};

				// No members: no one to tell.
				channels.PttDown(channels.Items.Single(c => c.Id == 0x00010911));
				Channel team = channels.Items.Single(c => c.Id == 0x00010912);
				channels.PttDown(team);
				read(); read();
				// While down, captured audio goes out as a mu-law block for the channel's net.
				ptt.CAC.OnAudio(new byte[] { 0, 0, 0x84, 0 }, 4);
				var block = new byte[19];
				for (int n = 0; n < 19; )
					n += stream.Read(block, n, 19 - n);
				Assert.Equal((int)BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX, MarshalUtils.Int32FromBytes(block, 4));
				Assert.Equal(0x00010912, MarshalUtils.Int32FromBytes(block, 9));
				Assert.Equal(new byte[] { 0xFF, 0xEF }, block.Skip(17));
				channels.PttUp(team);
				read(); read();

				uint code = (uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_ACTIVE;
				Assert.Equal(new[]
				{
					new uint[] { 20, code, 0x00010912, 0x00010002, 0 }, new uint[] { 20, code, 0x00010912, 0x00010003, 0 },
					new uint[] { 20, code, 0x00010912, 0x00010002, 1 }, new uint[] { 20, code, 0x00010912, 0x00010003, 1 },
				}, got);
				tcp.Disconnect("test");
			}
		}

		// Alice's AllChannels asks the site over her link (as App hands MsgService's module messages to its site);
		// Bob's link feeds AllNets as App's BSCI_NET_UPDATE case does, and his AllChannels follows.
		[Fact]
		public void ChannelMadeAndEditedOnOneClientLandsInTheOthersChannels()
		{
			using (var rig = new SiteRig())
			{
				RIOSSiteClient alice = rig.LogOn("alice", "secret", (m, d) => { });
				RIOSSiteClient bob = rig.LogOn("bob", "pw", (m, d) => { }, BSCI_Application_Type.BSCIA_CLIENT, SiteRig.NetUpdate);
				var assets = new AllAssets();
				assets.SetMyAsset(new AssetID(alice.MyAssetID));
				var mine = new AllChannels(new ChannelsPreferences(), assets);
				var bobs = new AllChannels(new ChannelsPreferences(), new AllAssets());
				MsgService.DOnSendModuleMessage send = (msg, site, module) => alice.SendModuleMessage(msg, module);
				MsgService.OnSendModuleMessage += send;
				try
				{
					string name = "Ops " + System.Guid.NewGuid().ToString("N").Substring(0, 8);
					var made = new Channel(assets) { Name = name, Enabled = true };
					made.Members.Add(new ChannelMember(made, assets.MyAssetID, assets));
					mine.Create(made);
					Channel got = null;
					Assert.True(rig.Ui.Pump(() => (got = bobs.Items.FirstOrDefault(c => c.Name == name)) != null), "no channel");
					Assert.Equal(1u, got.Id >> 16);
					Assert.Equal(alice.MyAssetID, got.Members.Single().NetMemberId.CPPID);

					// Alice, already a member, is not added twice.
					Channel ours = mine.Items.Single(c => c.Id == got.Id);
					mine.AddMembers(ours, new[] { bob.MyAssetID, alice.MyAssetID });
					Assert.True(rig.Ui.Pump(() => got.Members.Count == 2));
					mine.Rename(ours, name + " North");
					mine.RemoveMembers(ours, new[] { alice.MyAssetID });
					Assert.True(rig.Ui.Pump(() => got.Name == name + " North" && got.Members.Count == 1));
					Assert.Equal(bob.MyAssetID, got.Members.Single().NetMemberId.CPPID);

					mine.Delete(new[] { ours });
					Assert.True(rig.Ui.Pump(() => !bobs.Items.Contains(got) || !got.Enabled));
				}
				finally
				{
					MsgService.OnSendModuleMessage -= send;
				}
			}
		}

		[Fact]
		public void NetVolumeGoesToTheScreenThroughMsgService()
		{
			var rscp = new RSCPClient();
			byte[] sent = null;
			rscp.OnSendRSCPMessage += b => sent = b;
			MsgService.RscpClient = rscp;
			MsgService.SetNetVolume(0x00010912, 0.25);
			Assert.Equal(20, MarshalUtils.Int32FromBytes(sent, 0));
			Assert.Equal((int)RSCP_CODES.RSCP_SET_NET_VOLUME, MarshalUtils.Int32FromBytes(sent, 4));
			Assert.Equal(0x00010912, MarshalUtils.Int32FromBytes(sent, 8));
			Assert.Equal(0.25, System.BitConverter.ToDouble(sent, 12));
		}
	}
}
