using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BradaVan.Global.Tools
{
	/// <summary>A named writer into Log.</summary>
	public class LogSource
	{
		public string Name { get; private set; }

		private LogSource(string name)
		{
			Name = name;
		}

		public static LogSource CreateNamed(string name)
		{
			return new LogSource(name);
		}

		/// <summary>Names the source after the class whose static field calls this.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogSource CreateDefault()
		{
			Type t = new StackFrame(1).GetMethod().DeclaringType;
			return new LogSource(t != null ? t.FullName : "Default");
		}

		public bool IsDebugging()
		{
			return Log.IsDebugging(Name);
		}

		public void WriteDebug(object text)
		{
			Log.WriteDebug(Name, text);
		}

		public void WriteNormal(object text)
		{
			Log.WriteNormal(Name, text);
		}

		public void WriteWarning(object text)
		{
			Log.WriteWarning(Name, text);
		}

		public void WriteError(object text)
		{
			Log.WriteError(Name, text);
		}

		public void WriteException(Exception ex)
		{
			Log.WriteException(Name, ex);
		}
	}
}
