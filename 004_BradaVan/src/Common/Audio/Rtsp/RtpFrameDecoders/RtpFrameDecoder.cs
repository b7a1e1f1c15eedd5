/*
 * Base for video frame decoders. Subclasses implement ProcessRtp and call FrameReady when a frame
 * is assembled. FrameReady runs the OnFrameReady hook, raises FrameComplete and counts the frame,
 * and GetFps returns and resets that count. Subclasses set JpgFrame and TimeStamp for handlers to
 * read.
 */
using System;
using System.IO;

using BradaVan.Global.Tools;

namespace BradaVan.Common.Audio.Rtsp.RtpFrameDecoders
{
	public abstract class RtpFrameDecoder
	{
		public abstract void ProcessRtp(byte[] data);
		public event EventHandler FrameComplete;

		public virtual bool FireNewPacketEvent { get { return false;} }

		protected RtpFrameDecoder()
		{
			_fpsCnt = 0;
		}

		protected virtual void OnFrameReady()
		{
		}

		public void FrameReady()
		{
			OnFrameReady();
			FrameComplete?.Invoke(this, EventArgs.Empty);
			_fpsCnt++;
		}

		public MemoryStream JpgFrame { get; protected set; }
		public DateTime TimeStamp { get; protected set; }

		private int _fpsCnt;

		public int GetFps()
		{
			var value = _fpsCnt;
			_fpsCnt = 0;
			return value;
		}
	}
}
