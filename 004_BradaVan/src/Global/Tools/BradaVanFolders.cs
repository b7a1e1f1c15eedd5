using System;
using System.IO;

namespace BradaVan.Global.Tools
{
	/// <summary>
	/// File paths under %AppData%\BradaVan\&lt;app&gt; and My Documents\BradaVan\&lt;app&gt;.
	/// The folder of the returned file is created.
	/// </summary>
	public static class BradaVanFolders
	{
		public static string AppDataRiosClientFileName(string fileName)
		{
			return FileIn(Environment.SpecialFolder.ApplicationData, "RIOSClient", fileName);
		}

		public static string MyDocsRiosClientFileName(string fileName)
		{
			return MyDocsFileName("RIOSClient", fileName);
		}

		public static string MyDocsFileName(string appName, string fileName)
		{
			return FileIn(Environment.SpecialFolder.MyDocuments, appName, fileName);
		}

		private static string FileIn(Environment.SpecialFolder root, string appName, string fileName)
		{
			string path = Path.Combine(Environment.GetFolderPath(root), "BradaVan", appName, fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}
	}
}
