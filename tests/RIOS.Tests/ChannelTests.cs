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
