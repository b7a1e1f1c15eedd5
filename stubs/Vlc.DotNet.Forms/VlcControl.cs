// Stand-in for Vlc.DotNet.Forms' VlcControl: a plain control that draws no video. Play keeps the
// media and options it is given (Media, Options) and reports Playing, Stop reports Stopped, as the
// real control does once a stream runs or ends.
using System;
using System.ComponentModel;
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

		public int Spu { get; set; }
		public DirectoryInfo VlcLibDirectory { get; set; }
		public string[] VlcMediaplayerOptions { get; set; }
		public Uri Media { get; private set; }
		public string[] Options { get; private set; }
		public bool IsPlaying { get; private set; }

		public void BeginInit() { }

		public void EndInit() { }

		public void Play(Uri uri, params string[] options)
		{
			Media = uri;
			Options = options;
			IsPlaying = true;
			Playing?.Invoke(this, new VlcMediaPlayerPlayingEventArgs());
		}

		public void Stop()
		{
			if (!IsPlaying)
				return;
			IsPlaying = false;
			Stopped?.Invoke(this, new VlcMediaPlayerStoppedEventArgs());
		}
	}

	public class VlcLibDirectoryNeededEventArgs : EventArgs
	{
		public DirectoryInfo VlcLibDirectory { get; set; }
	}
}
