// Stand-in for Vlc.DotNet.Forms' VlcControl: a control that plays its media through the stand-in VlcMediaPlayer
// (MJPEG over HTTP only, see there) and paints each frame, scaled to fit, on black. It keeps the media and options
// it is given (Media, Options) and passes on the player's Playing (first frame), Log (errors) and Stopped (the
// stream failed or ended, or Stop). It needs no libVLC, so it never raises VlcLibDirectoryNeeded, and it applies
// no video filter (VlcMediaplayerOptions).
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Vlc.DotNet.Core;

namespace Vlc.DotNet.Forms
{
	public class VlcControl : Control, ISupportInitialize
	{
		public event EventHandler<VlcLibDirectoryNeededEventArgs> VlcLibDirectoryNeeded;
		public event EventHandler<VlcMediaPlayerLogEventArgs> Log;
		public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
		public event EventHandler<VlcMediaPlayerStoppedEventArgs> Stopped;

		private readonly VlcMediaPlayer player = new VlcMediaPlayer(null);
		private Image frame;

		public VlcControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			player.Playing += (s, e) => Playing?.Invoke(this, e);
			player.Stopped += (s, e) => Stopped?.Invoke(this, e);
			player.Log += (s, e) => Log?.Invoke(this, e);
			player.FrameRead += Show;
		}

		public int Spu { get; set; }
		public DirectoryInfo VlcLibDirectory { get; set; }
		public string[] VlcMediaplayerOptions { get; set; }
		public Uri Media { get { return player.Media; } }
		public string[] Options { get { return player.Options; } }
		public bool IsPlaying { get { return player.IsPlaying; } }

		public void BeginInit() { }

		public void EndInit() { }

		public void Play(Uri uri, params string[] options)
		{
			if (IsDisposed)
				throw new ObjectDisposedException(Name);
			player.SetMedia(uri, options);
			player.Play();
		}

		public void Stop()
		{
			player.Stop();
			Show(null);
		}

		/// <summary>Takes a frame (null: none) and has it painted; a part that is no image is dropped.</summary>
		private void Show(byte[] jpeg)
		{
			Image next = null;
			try
			{
				if (jpeg != null)
					using (var decoded = Image.FromStream(new MemoryStream(jpeg)))
						next = new Bitmap(decoded);
			}
			catch (ArgumentException)
			{
				return;
			}
			lock (player)
			{
				frame?.Dispose();
				frame = next;
			}
			try
			{
				if (IsHandleCreated)
					BeginInvoke((Action)Invalidate);
			}
			catch (InvalidOperationException)
			{
				// The window went while the frame came.
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.Black);
			lock (player)
			{
				if (frame == null || frame.Width == 0 || frame.Height == 0)
					return;
				float scale = Math.Min((float)Width / frame.Width, (float)Height / frame.Height);
				int w = (int)(frame.Width * scale), h = (int)(frame.Height * scale);
				e.Graphics.DrawImage(frame, (Width - w) / 2, (Height - h) / 2, w, h);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A disposed control ends its stream without reporting it.
				Playing = null;
				Stopped = null;
				Log = null;
				player.Stop();
			}
			base.Dispose(disposing);
		}
	}

	public class VlcLibDirectoryNeededEventArgs : EventArgs
	{
		public DirectoryInfo VlcLibDirectory { get; set; }
	}
}
