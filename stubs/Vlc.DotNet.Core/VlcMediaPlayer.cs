// Stand-in for Vlc.DotNet.Core's VlcMediaPlayer and its event arguments, for the MJPEG-over-HTTP streams the
// site relays (HTTP or HTTPS, multipart/x-mixed-replace of JPEG parts); it plays no other format. Play opens the
// media URL on a thread of its own and reports Playing once the first frame is read; a stream that cannot be
// opened or read logs an Error and reports Stopped, one that ends reports Stopped, and so does Stop. With a
// ":sout=..." option naming a file (dst=...), the stream's body is written to that file as read, not transcoded.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

[assembly: InternalsVisibleTo("Vlc.DotNet.Forms")]

namespace Vlc.DotNet.Core
{
	public class VlcMediaPlayer : IDisposable
	{
		public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
		public event EventHandler<VlcMediaPlayerStoppedEventArgs> Stopped;
		public event EventHandler<VlcMediaPlayerLogEventArgs> Log;
		/// <summary>Each JPEG frame as read (the Forms control paints them).</summary>
		internal event Action<byte[]> FrameRead;

		private Run current;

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
			Match dst = Regex.Match(string.Join(" ", Options ?? new string[0]), @":sout=.*dst=(?:'([^']*)'|([^,}]*))");
			var run = new Run(Media, dst.Success ? dst.Groups[1].Value + dst.Groups[2].Value : null);
			lock (this)
			{
				current?.Cancel();
				current = run;
			}
			IsPlaying = false;
			new Thread(() => Read(run)) { IsBackground = true, Name = "VlcMediaPlayer" }.Start();
		}

		/// <summary>Ends the stream (its file, if any, is closed on return) and reports Stopped.</summary>
		public void Stop()
		{
			End(null);
		}

		/// <summary>Ends the stream, if any, without reporting it.</summary>
		public void Dispose()
		{
			lock (this)
			{
				current?.Cancel();
				current = null;
			}
		}

		/// <summary>Ends run if it is still current (null: whichever is): logs the error, if any, and reports Stopped.</summary>
		private void End(Run run, string error = null)
		{
			lock (this)
			{
				if (current == null || run != null && run != current)
					return;
				run = current;
				current = null;
			}
			run.Cancel();
			IsPlaying = false;
			if (error != null)
				Log?.Invoke(this, new VlcMediaPlayerLogEventArgs(Interops.Signatures.VlcLogLevel.Error, error));
			Stopped?.Invoke(this, new VlcMediaPlayerStoppedEventArgs());
		}

		/// <summary>GET of the media (HTTP/1.0, TLS for https), then its frames until the stream ends or the run is cancelled.</summary>
		private void Read(Run run)
		{
			string error = null;
			bool playing = false;
			try
			{
				if (run.Uri.Scheme != Uri.UriSchemeHttp && run.Uri.Scheme != Uri.UriSchemeHttps)
					throw new NotSupportedException("this player reads MJPEG over HTTP only");
				run.Tcp.Connect(run.Uri.Host, run.Uri.Port);
				Stream stream = run.Tcp.GetStream();
				if (run.Uri.Scheme == Uri.UriSchemeHttps)
				{
					var ssl = new SslStream(stream);
					ssl.AuthenticateAsClient(run.Uri.Host);
					stream = ssl;
				}
				byte[] get = Encoding.ASCII.GetBytes("GET " + run.Uri.PathAndQuery + " HTTP/1.0\r\nHost: " + run.Uri.Authority + "\r\n\r\n");
				stream.Write(get, 0, get.Length);
				var parts = new PartReader(stream);
				string status = parts.ReadLine() ?? "no answer", boundary = null;
				if (!Regex.IsMatch(status, @"^HTTP/\d\.\d 200 "))
					throw new IOException(status);
				for (string line; !string.IsNullOrEmpty(line = parts.ReadLine()); )
				{
					Match m = Regex.Match(line, @"^Content-Type:\s*multipart/x-mixed-replace;.*boundary=""?([^"";]+)", RegexOptions.IgnoreCase);
					if (m.Success)
						boundary = m.Groups[1].Value;
				}
				if (boundary == null)
					throw new IOException("not an MJPEG stream");
				parts.Boundary = boundary.StartsWith("--") ? boundary.Substring(2) : boundary;
				if (run.Dst != null)
					parts.CopyTo(run.Open());
				for (byte[] frame; (frame = parts.Next()) != null && !run.Cancelled; )
				{
					FrameRead?.Invoke(frame);
					if (!playing && !run.Cancelled)
					{
						playing = IsPlaying = true;
						Playing?.Invoke(this, new VlcMediaPlayerPlayingEventArgs());
					}
				}
				if (!playing)
					error = "no frame in the stream of " + run.Uri;
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is AuthenticationException
				|| e is NotSupportedException || e is UnauthorizedAccessException)
			{
				error = "cannot play " + run.Uri + ": " + e.Message;
			}
			if (!run.Cancelled)
				End(run, error);
		}

		/// <summary>One Play: its connection and the file it writes to.</summary>
		private class Run
		{
			public readonly Uri Uri;
			public readonly string Dst;
			public readonly TcpClient Tcp = new TcpClient();
			public volatile bool Cancelled;
			private Stream file;

			public Run(Uri uri, string dst)
			{
				Uri = uri;
				Dst = dst;
			}

			public Run Open()
			{
				lock (this)
					if (!Cancelled)
						file = new FileStream(Dst, FileMode.Create, FileAccess.Write, FileShare.Read);
				return this;
			}

			public void Write(byte[] data, int offset, int count)
			{
				lock (this)
					file?.Write(data, offset, count);
			}

			/// <summary>Closes the connection and the file; the reading thread then ends without a report.</summary>
			public void Cancel()
			{
				lock (this)
				{
					Cancelled = true;
					file?.Close();
					file = null;
				}
				Tcp.Close();
			}
		}

		/// <summary>Reads the lines and parts of an HTTP answer; from CopyTo on, every byte read is also written to the run's file.</summary>
		private class PartReader
		{
			private readonly Stream input;
			private readonly byte[] buffer = new byte[65536];
			private int pos, length;
			private bool atPart;
			private Run copy;

			public PartReader(Stream input)
			{
				this.input = input;
			}

			public string Boundary { get; set; }

			public void CopyTo(Run run)
			{
				copy = run;
				copy.Write(buffer, pos, length - pos);
			}

			private int ReadByte()
			{
				if (pos == length)
				{
					length = input.Read(buffer, 0, buffer.Length);
					pos = 0;
					if (length <= 0)
						return -1;
					copy?.Write(buffer, 0, length);
				}
				return buffer[pos++];
			}

			public string ReadLine()
			{
				var line = new StringBuilder();
				int b;
				while ((b = ReadByte()) >= 0 && b != '\n')
					line.Append((char)b);
				return b < 0 && line.Length == 0 ? null : line.ToString().TrimEnd('\r');
			}

			/// <summary>The next part's body (by its Content-Length, else up to the next boundary); null at the end.</summary>
			public byte[] Next()
			{
				string line;
				while (!atPart)
				{
					if ((line = ReadLine()) == null || line == "--" + Boundary + "--")
						return null;
					atPart = line == "--" + Boundary;
				}
				atPart = false;
				int size = -1;
				while (!string.IsNullOrEmpty(line = ReadLine()))
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase) && !int.TryParse(line.Substring(15).Trim(), out size))
						size = -1;
				if (line == null)
					return null;
				var part = new MemoryStream();
				byte[] end = Encoding.ASCII.GetBytes("\r\n--" + Boundary);
				for (int b; part.Length != size && (b = ReadByte()) >= 0; )
				{
					part.WriteByte((byte)b);
					if (size < 0 && part.Length >= end.Length && EndsWith(part, end))
					{
						part.SetLength(part.Length - end.Length);
						atPart = ReadLine() == "";
						return part.ToArray();
					}
				}
				return part.Length == size ? part.ToArray() : null;
			}

			private static bool EndsWith(MemoryStream s, byte[] end)
			{
				byte[] b = s.GetBuffer();
				for (int i = 0; i < end.Length; i++)
					if (b[s.Length - end.Length + i] != end[i])
						return false;
				return true;
			}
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
