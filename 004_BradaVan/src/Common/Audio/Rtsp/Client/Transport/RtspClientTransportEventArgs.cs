/*
 * Holds either a progress message or a parsed RTSP response. The second constructor splits the
 * response on CRLF, requires a status line starting with RTSP/1.0, and parses the numeric code and
 * reason text. The remaining lines are kept as raw headers for GetValue.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
    public class RtspClientTransportEventArgs : EventArgs
	{
		public readonly string SessionProgressText;
		public readonly int ResponseCode;
		public readonly string ResponseText;
		public readonly string Payload;
		public string[] Headers = null;
		
		public RtspClientTransportEventArgs(string sessionProgressText)
		{
			SessionProgressText = sessionProgressText;
		}

		public RtspClientTransportEventArgs(string response, string payload)
		{
			Payload = payload;
			var lines = response.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

			if (lines.Length < 1)
			{
				throw new Exception("no RTSP response status line found");
			}

			var nextSpace = lines[0].IndexOf(' ');
			if (nextSpace == -1)
			{
				throw new Exception("Error parsing RTSP response status line");
			}

			var protocolVersion = lines[0].Substring(0, nextSpace);
			if (protocolVersion != "RTSP/1.0")
			{ 
				throw new Exception("invalid RTSP version: " + protocolVersion);
			}

			// Example: 'RTSP/1.0 200 OK' gives code 200 and text 'OK'. A status line with no
			// reason phrase throws, and a non-numeric code throws from int.Parse.
			var serverStatus = lines[0].Substring(nextSpace).Trim();
			nextSpace = serverStatus.IndexOf(' ');
			if (nextSpace == -1)
			{
				throw new Exception("Error parsing RTSP response status line");
			}
			var responseCodeStr = serverStatus.Substring(0, nextSpace);
			ResponseCode = int.Parse(responseCodeStr);

			ResponseText = serverStatus.Substring(nextSpace).Trim();


			Headers = new string[lines.Length - 1];
			for (var i = 1; i < lines.Length; i++)
			{
				Headers[i - 1] = lines[i];							
			}			
		}

		public string GetValue(string header)
		{
			foreach (var row in Headers)
			{ 
				// The match is a case-insensitive prefix on 'name:', so GetValue("Session") finds
				// 'session: 1234'. The first match wins, and a missing header gives an empty
				// string.
				if (row.ToUpper().StartsWith(header.ToUpper() + ":") && row.Length >= header.Length + 1)
				{
					return row.Substring(header.Length+1).Trim();
				}
			}
			return "";
		}
	}
}
