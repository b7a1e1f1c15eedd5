/*
 * Offers two static helpers: a modal text prompt that falls back to the given default when
 * cancelled, and an appender of timestamped lines to a fixed log file.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data.SqlTypes;
using System.IO;
using System.Windows.Forms;
using System.Windows.Markup;

namespace BradaVan.RIOS.CHW.VideoView
{
	public class Utils
	{
		public static string InputBox(string prompt, string title, string defaultValue)
		{
			InputBoxDialog ip = new InputBoxDialog();
			ip.FormPrompt = prompt;
			ip.FormCaption = title;
			ip.DefaultValue = defaultValue;
			string str;
			// On Cancel the default is returned, so callers cannot tell a cancel from an unchanged
			// entry.
			if (ip.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				str = defaultValue;
			}
			else
			{
				str = ip.InputResponse;
			}
			ip.Close();
			return str;
		}

		public static void LogFile(string pp)
		{
			StreamWriter sw;
			// The log file is created on first use and appended to afterwards, with each line
			// stamped with local time.
			if (!File.Exists(@"c:\logfile.txt"))
			{
				sw = new StreamWriter(@"c:\logfile.txt");
			}
			else
			{
				sw = File.AppendText(@"c:\logfile.txt");
			}
			sw.WriteLine(System.DateTime.Now.ToString() + ": " + pp);
			sw.Close();
		}
	}
}
