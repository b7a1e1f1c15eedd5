// Stand-in for Vlc.DotNet.Core's VlcMediaPlayer and its event arguments: a player that renders and
// writes nothing. It keeps the media and options it is given (Media, Options); Play reports Playing
// and Stop reports Stopped, as libVLC does once a stream runs or ends.
using System;
using System.IO;

namespace Vlc.DotNet.Core
{
	public class VlcMediaPlayer
	{
		public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
		public event EventHandler<VlcMediaPlayerStoppedEventArgs> Stopped;
		public event EventHandler<VlcMediaPlayerLogEventArgs> Log;

		public VlcMediaPlayer(DirectoryInfo vlcLibDirectory) { }

		public Uri Media { get; private set; }
		public string[] Options { get; private set; }
		public bool IsPlaying { get; private set; }

		public void SetMedia(Uri uri, params string[] options)
		{
			Media = uri;
			Options = options;
		}

		public void Play()
		{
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

	public class VlcMediaPlayerPlayingEventArgs : EventArgs { }

	public class VlcMediaPlayerStoppedEventArgs : EventArgs { }

	public class VlcMediaPlayerLogEventArgs : EventArgs
	{
		public VlcMediaPlayerLogEventArgs(Interops.Signatures.VlcLogLevel level, string message)
		{
			Level = level;
			Message = message;
		}

		public Interops.Signatures.VlcLogLevel Level { get; }
		public string Message { get; }
	}
}

namespace Vlc.DotNet.Core.Interops.Signatures
{
	public enum VlcLogLevel
	{
		Debug = 0,
		Notice = 2,
		Warning = 3,
		Error = 4
	}
}
