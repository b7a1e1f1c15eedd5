// The site's nets as the modules of the stand-in site server (see SiteServer.cs) change them: SwitchModule's
// channels and GisModule's map nets live beside the nets clients send as net updates.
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
	}
}
