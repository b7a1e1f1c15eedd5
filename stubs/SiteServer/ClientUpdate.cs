// The client update of the stand-in site server (see SiteServer.cs). With no update offered the site reports the
// client's own version, so no client asks for one (an update request is still answered: size 0). An offered file
// (SiteServer -update FILE) makes the site report a version one build higher; a client that asks for it gets
// BSCI_UPDATE_ANS with the file's size, then the file in blocks, the next one each time it acknowledges the last
// (BSCI_UPDATE_ACK), and an empty block at the end.
using System;
using System.Runtime.CompilerServices;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace RIOS.SiteServer
{
	public class ClientUpdate
	{
		public const int BlockSize = 4096;

		private readonly ConditionalWeakTable<SiteSession, StrongBox<int>> sent = new ConditionalWeakTable<SiteSession, StrongBox<int>>();

		/// <summary>The update offered, or null.</summary>
		public byte[] File { get; private set; }

		public void Offer(byte[] file)
		{
			File = file;
		}

		/// <summary>The version to report: one build above the site's own when an update is offered.</summary>
		public int Version(int own)
		{
			return File != null ? own + 1 : own;
		}

		/// <summary>BSCI_UPDATE_REQ: the file's size (0 when there is none or the client has this version), then the first block.</summary>
		public void Request(SiteSession s, byte[] frame, int version)
		{
			object o = new TBSCI_UpdateReq();
			MarshalUtils.ByteArrayToStructure(frame, ref o);
			byte[] file = File;
			if (file != null && ((TBSCI_UpdateReq)o).ClientVersion >= (uint)version)
				file = null;
			s.Send(MarshalUtils.StructureToByteArray(new TBSCI_UpdateAns { MsgSize = 12, Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_ANS, Result = file != null ? (uint)file.Length : 0 }));
			if (file == null)
				return;
			sent.Remove(s);
			sent.Add(s, new StrongBox<int>(0));
			Acknowledged(s);
		}

		/// <summary>The next block of the file for this client (BSCI_UPDATE_ACK), or the empty block once it has it all.</summary>
		public void Acknowledged(SiteSession s)
		{
			StrongBox<int> pos;
			byte[] file = File;
			if (file == null || !sent.TryGetValue(s, out pos))
				return;
			int n = Math.Min(BlockSize, file.Length - pos.Value);
			byte[] block = new byte[8 + n];
			MarshalUtils.StructureToByteArray(new TBSCI_UpdateBlock { MsgSize = (uint)block.Length, Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_BLOCK }, block, 0);
			Buffer.BlockCopy(file, pos.Value, block, 8, n);
			pos.Value += n;
			if (n == 0)
				sent.Remove(s);
			s.Send(block);
		}
	}
}
