using System;
using System.Text;
using System.IO;
using System.Reflection;
namespace BradaVan.Global.DBAccess
{
	public class Utility
	{



		private static string rootWebApplicationPath = String.Empty;
		/// <summary>
		/// Removes a single trailing comma, if there is one, changing the builder in place. A null
		/// or empty builder is returned unchanged.
		/// </summary>
		public static System.Text.StringBuilder RemoveLastComma(ref StringBuilder str)
		{
			if (str != null && str.Length > 0)
			{
				int i = str.Length - 1;
				if (str[i] == ',')
					str.Remove(i, 1);
			}
			return str;
		}


		public static string RemoveLastComma(string str)
		{
			return EndWithout(str, ",");
		}

		/// <summary>
		/// Removes only one trailing occurrence, e.g. "a,," with "," gives "a,". Null arguments
		/// return the original string.
		/// </summary>
		public static string EndWithout(string originalString, string toBeRemoved)
		{
			string result = originalString;
			if (originalString != null && toBeRemoved != null && originalString.EndsWith(toBeRemoved))
			{
				int remain = originalString.Length - toBeRemoved.Length;
				result = originalString.Remove(remain, toBeRemoved.Length);
			}

			return result;
		}


		public static string DumpArrayIntoString(int[] intArray)
		{
			// Returns "" for a null or empty array. For example, {1,2,3} gives "1,2,3".
			StringBuilder ret = new StringBuilder("", intArray == null ? 0 : intArray.Length);
			if(intArray == null)
				return ret.ToString();

			for(int i=0; i < intArray.Length; i++)
				ret.Append(intArray[i].ToString()+",");

			RemoveLastComma(ref ret);

			return ret.ToString();
		}


		/// <summary>
		/// Ensure a string ends in either a back slash or a forward slash - but not more than one.
		/// this helps make sure we don't have problems when trying open files when path is just off
		/// on the slashes.
		/// </summary>
		/// <param name="str">a string we want to make sure has a slash, but not 2</param>
		/// <returns>string</returns>
		public static string EndWithSlash(string str)
		{
			string s = null;
			// Uses a forward slash if the string already contains one, otherwise a backslash. An
			// empty string stays empty. A null input throws on EndsWith.
			if(str == "" || str.EndsWith("\\") || str.EndsWith("/"))
				s = str;
			else if (str.IndexOf("/") >=0)
				s = str + "/";
			else
				s = str + "\\";

			return s;
		}


		public static string AppPath()
		{
			// CodeBase is a file URI, so AbsolutePath gives a forward-slash path with escaped
			// characters such as %20.
			Uri codebase = new Uri(Path.GetDirectoryName(
				Assembly.GetExecutingAssembly().CodeBase));

			return Utility.EndWithSlash(Uri.UnescapeDataString(codebase.AbsolutePath));
		}




		public static string AppPath(string relativePath)
		{
			string ret = Utility.AppPath();

			if(relativePath != null && relativePath != "")
				ret = Path.Combine(ret, relativePath);

			// GetFullPath normalises the separators and resolves ".." segments.
			return Path.GetFullPath(ret);
		}


		/// <summary>
		/// Writes the file outputted by XSLT transformation to the filesystem
		/// </summary>
		/// <param name="path">the path of the existing directory to write to</param>
		/// <param name="text">the content of the file to write out</param>
		/// <returns>bool returns true on success, false otherwise</returns>
		public static bool WriteFile(string path, string text )
		{
			bool ret = false;
			try
			{
				// Any exception, such as a missing directory or access denied, results in false.
				// The writer is not closed if Write throws.
				StreamWriter s  = File.CreateText(path);
				if(s != null)
				{
					s.Write(text);
					s.Close();
					ret = true;
				}
			}
			catch(System.Exception )
			{
				ret = false;
			}
		
			return ret;
		}

		/// <summary>
		/// A helper function for rounding up to nearest whole number
		/// </summary>
		/// <param name="d">d as fractional number</param>
		/// <returns>integer, rounded up to nearest whole number</returns>
		public static int RoundUp(double d)
		{
			// Math.Round uses banker's rounding, and any leftover positive fraction is bumped up.
			// For example, 2.1 gives 3, while 2.5 rounds to 2 and then goes to 3.
			double d2 = Math.Round(d);
			
			if((d - d2) > 0) {
				d2++;
			}

			return Convert.ToInt32(d2);
		}

		
		public static string ConnStr
		{
			get 
			{
				return "";
			}
		}







		public Utility()
		{
		}

		/// <summary>
		/// Get or Set the RootWebApplicationPath of the site so that subsequent calls to
		/// validate the Path parameters for Stored Procedures may be called with simple path names.
		/// If ending backslash is provided the User Interface will be called correctly but we will make sure to 
		/// remove this from the value we keep to our own use.
		/// This function will throw an exception if trying to set the parameter and the value provided is not valid.
		/// </summary>
		public static string RootWebApplicationPath
		{
			get { return rootWebApplicationPath; }
			set 
			{
				string v = value;
				// Only one trailing backslash is stripped. A null value makes IsMatch throw
				// ArgumentNullException.
				if (System.Text.RegularExpressions.Regex.IsMatch(value,@"\\$"))
				{
					v = v.Substring(0,v.Length-1);
				}
				// The old value is kept when the directory does not exist.
				if (!Directory.Exists(v))
				{
					throw new DirectoryNotFoundException();
				}
				rootWebApplicationPath = v;
			}
		}
	}
}
