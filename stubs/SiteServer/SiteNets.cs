// The site's nets as the modules of the stand-in site server (see SiteServer.cs) change them: SwitchModule's
// channels and GisModule's map nets live beside the nets clients send as net updates; a talker's audio goes to the net's other members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.sw;

namespace RIOS.SiteServer
{
	public partial class SiteServer
	{
		/// <summary>The site's nets by id; lock it while changing them.</summary>
		internal Dictionary<uint, Net> Nets
		{
			get { return nets; }
		}

		internal uint NewNetID()
		{
			return (uint)(SiteID << 16) | (uint)Interlocked.Increment(ref lastNet);
		}

		/// <summary>Every logged-on client hears of the net as it now is.</summary>
		internal void Publish(Net net, NET_ACTION action)
		{
			byte[] update = NetUpdateFrame(net, action);
			foreach (SiteSession s in Sessions.Where(x => x.LoggedOn))
				s.Send(update);
		}

		/// <summary>
		/// A talker's audio (AUDIO_BLOCK_EX: stream byte, net at 9, source asset at 13, audio from 17): the other
		/// logged-on members of the net get it as the AUDIO_BLOCK that App plays. No mixing.
		/// </summary>
		internal void Audio(SiteSession from, byte[] frame)
		{
			if (frame.Length < 17)
				return;
			HashSet<uint> members;
			lock (nets)
			{
				Net net;
				if (!nets.TryGetValue(BitConverter.ToUInt32(frame, 9), out net))
					return;
				members = new HashSet<uint>(net.net_members.Select(m => m.CPPID));
			}
			byte[] block = (byte[])frame.Clone();
			BitConverter.GetBytes((uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK).CopyTo(block, 4);
			foreach (SiteSession s in Sessions.Where(x => x.LoggedOn && x != from && members.Contains(x.AssetID)))
				s.Send(block);
		}

		/// <summary>AUDIO_ACTIVE (net, destination asset, start or end) goes to the session holding the asset it names.</summary>
		internal void AudioActive(byte[] frame)
		{
			if (frame.Length < 20)
				return;
			uint dest = BitConverter.ToUInt32(frame, 12);
			foreach (SiteSession s in Sessions.Where(x => x.LoggedOn && dest != 0 && x.AssetID == dest))
				s.Send(frame);
		}
	}
}
