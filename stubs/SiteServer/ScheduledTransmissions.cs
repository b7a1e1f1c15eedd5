// Scheduled transmissions (module ScheduledTransmissionSA) of the stand-in site server (see SiteServer.cs),
// standing in for the site's transmission service: the STs and playlists clients add, change and delete in
// STP PDUs (as 003's windows encode them). Every client that has spoken STP and not deregistered hears of
// each change as the ST, STDeleted, TI and DeleteTI notices the window reads. The alert file picker's TIPAGE is
// answered with the .wav files in its folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace RIOS.SiteServer
{
	public class ScheduledTransmissions
	{
		private readonly Dictionary<Guid, ST> sts = new Dictionary<Guid, ST>();
		private readonly Dictionary<Guid, TI> tis = new Dictionary<Guid, TI>();
		private readonly List<SiteSession> clients = new List<SiteSession>();

		/// <summary>The folder whose .wav files are the site's alert files (TIPAGE); the working folder unless set.</summary>
		public string Folder { get; set; } = ".";

		internal void Handle(SiteSession s, byte[] payload)
		{
			var req = new STPPDU();
			if (!req.Decode(IE.STMS, payload))
				return;
			STPPDU notice = null;
			lock (sts)
			{
				clients.RemoveAll(c => !c.LoggedOn || c == s);
				if (req.Code != STPPDUCODE.DeregisterClient)
					clients.Add(s);
				switch (req.Code)
				{
					case STPPDUCODE.GetAllSTs:
						Send(s, new STPPDU(STPPDUCODE.STs) { STs = sts.Values.ToArray(), TIs = tis.Values.ToArray() });
						return;
					case STPPDUCODE.TIPAGE:
						Send(s, new STPPDU(STPPDUCODE.GetAlerts) { Files = new DirectoryInfo(Folder).GetFiles().Where(f => f.Extension.Equals(".wav", StringComparison.OrdinalIgnoreCase))
							.Select(f => new STPFILE { Name = f.Name, Size = f.Length, LastModified = f.LastWriteTime }).ToArray() });
						return;
					case STPPDUCODE.AddST:
					case STPPDUCODE.ModifyST:
						sts[req.ST.ID] = req.ST;
						notice = new STPPDU(STPPDUCODE.ST) { ST = req.ST };
						break;
					case STPPDUCODE.ActivateST:
					case STPPDUCODE.DeactivateST:
						if (!sts.TryGetValue(req.ID.Value, out ST st))
							return;
						st.STState = req.Code == STPPDUCODE.ActivateST ? STSTATE.ON : STSTATE.OFF;
						notice = new STPPDU(STPPDUCODE.ST) { ST = st };
						break;
					case STPPDUCODE.DeleteST:
						if (sts.Remove(req.ID.Value))
							notice = new STPPDU(STPPDUCODE.STDeleted) { ID = req.ID };
						break;
					case STPPDUCODE.CREATE_PLAYLIST_REQ:
					case STPPDUCODE.MODIFY_PLAYLIST_REQ:
						tis[req.TI.ID] = req.TI;
						notice = new STPPDU(STPPDUCODE.TI) { TI = req.TI };
						break;
					case STPPDUCODE.DELETE_TI_REQ:
						if (tis.Remove(req.ID.Value))
							notice = new STPPDU(STPPDUCODE.DeleteTI) { ID = req.ID };
						break;
				}
				if (notice != null)
					foreach (SiteSession c in clients)
						Send(c, notice);
			}
		}

		private static void Send(SiteSession s, STPPDU pdu)
		{
			s.SendModule(RIOSConst.MODULE_STRAN, pdu.Encode(IE.STMS).ToArray());
		}
	}
}
