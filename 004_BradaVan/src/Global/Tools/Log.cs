using System;
using System.Collections.Generic;
using System.IO;

namespace BradaVan.Global.Tools
{
	/// <summary>
	/// Writes time-stamped lines "level source: text" to a daily file in the log directory
	/// (once one is set) and to the trace listeners. Debug lines are written only for the
	/// sources added with AddDebugSource (a source matches when its name starts with one).
	/// </summary>
	public static class Log
	{
		private static readonly object _lock = new object();
		private static readonly List<string> _debugSources = new List<string>();
		private static string _directory;

		public static void SetLogDirectoryToAppData(string appName)
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BradaVan", appName, "Logs");
			Directory.CreateDirectory(dir);
			lock (_lock)
				_directory = dir;
		}

		public static void AddDebugSource(string source)
		{
			lock (_lock)
				_debugSources.Add(source);
		}

		public static bool IsDebugging(string source)
		{
			lock (_lock)
				return _debugSources.Exists(s => source.StartsWith(s, StringComparison.OrdinalIgnoreCase));
		}

		public static void Destroy()
		{
			lock (_lock)
			{
				_directory = null;
				_debugSources.Clear();
			}
		}

		public static void WriteDebug(string source, object text)
		{
			if (IsDebugging(source))
				Write("DEBUG", source, text);
		}

		public static void WriteNormal(string source, object text)
		{
			Write("INFO", source, text);
		}

		public static void WriteWarning(string source, object text)
		{
			Write("WARN", source, text);
		}

		public static void WriteError(string source, object text)
		{
			Write("ERROR", source, text);
		}

		public static void WriteException(string source, Exception ex)
		{
			Write("ERROR", source, ex);
		}

		private static void Write(string level, string source, object text)
		{
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, level, source, text);
			System.Diagnostics.Trace.WriteLine(line);
			lock (_lock)
			{
				if (_directory == null)
					return;
				try
				{
					File.AppendAllText(Path.Combine(_directory, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
				}
				catch (IOException)
				{
				}
			}
		}
	}
}
