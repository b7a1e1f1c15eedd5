/*
 * Holds the raw lines of one SDP section. GetValue returns the trimmed remainder after the first
 * case-insensitive prefix match, or an empty string.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp
{
	public class SdpDescription
	{
		private readonly string[] _records;

		public SdpDescription(string[] records)
		{
			_records = records;
		}

		public string GetValue(string key)
		{
			foreach (var row in _records)
			{
				if (row.ToUpper().Trim().StartsWith(key.ToUpper()))
				{
					return row.Trim().Substring(key.Length).Trim();
				}
			}

			return "";
		}
	}
}
