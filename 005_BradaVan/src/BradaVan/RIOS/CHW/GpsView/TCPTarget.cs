using System;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

using BradaVan.Global.TCPIP;

using BradaVan.ZenleMex;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>
    /// Object that can take a string port and listen for data from one or more TCP ports
    /// 
    /// </summary>
    class TCPTarget : GPSTarget
	{
        /// <summary>
        /// Tracks one tcp server at a time.  The m_timer allows
        /// us to check every so often that the server is still
        /// listening--this check is necessary
        /// because the listen methods is async
        /// </summary>
        
        TCP_NoneThreadedServer<ServerClientBase> m_gpsTCPServer;
		Timer m_timer;
		
		/// <summary>
		/// In some cases, we aren't getting heading data, but having to calculate
		/// the heading as its changing over time. 
		/// </summary>
		double m_lastAngle;
		DateTime m_lastTime;
		
		//this var just keeps track of what's left over from the last
		//read from the socket.  Like a port, messages can and do get
		//split up over multiple readings.  Unlike the serial
		//code, we are reading constantly, so a global var will keep track of the previous
		//read
		private string m_syncString = "";
		
		//longest unterminated remainder kept between reads; only the newest
		//characters are kept, so a sentence in progress is never cut
		private const int MaxPendingLength = 4096;
		
		public TCPTarget(TargetInfo targetInfo) : base(targetInfo)
		{
			//-----Setup TCP Server (TCP Client initialized on
			//-----	as-needed basis
			m_gpsTCPServer = new TCP_NoneThreadedServer<ServerClientBase>();
            m_gpsTCPServer.TCP_ServerEvent += new TCP_Server<ServerClientBase>.TCP_ServerEventDelegate(m_gpsTCPServer_TCP_ServerEvent);
			
			//--Setup timer that checks the current port
			//should be ShutDown or the current port listening
			m_timer = new Timer();
			m_timer.Tick += new EventHandler(m_timer_Tick);
			// Milliseconds: a closed listener is reopened within about 10 seconds.
			m_timer.Interval = 10000;
			m_timer.Start();
			
			// The first Tick only comes after the full interval, so listening starts here without
			// waiting 10 seconds.
			m_timer_Tick(null,null);//manually call one time do to delay from timer event.
		}

        /// <summary>
        /// Overridden Dispose turns off the timer and Shuts Down
        /// the tcp port
        /// </summary>
        public override void Dispose()
        {
            if (m_timer != null) 
			{ 
				m_timer.Stop(); 
				m_timer.Dispose();
			}

			if(m_gpsTCPServer != null) { m_gpsTCPServer.Shutdown(); }

            base.Dispose();
        }

		/// <summary>
		/// The timer is perhaps our best access
		/// to making sure that we don't have a half
		/// opened server lingering out there.
		/// </summary>
		void m_timer_Tick(object sender, EventArgs e)
		{
			if(m_gpsTCPServer == null) { return; }
            if (m_gpsTCPServer.Listening == false)
            {
                //check to see if something is blocked...
                try
                {
                    // Port must be a decimal number; values above 65535 wrap when cast to ushort,
                    // e.g. 65536 becomes 0.
                    m_gpsTCPServer.Listen((ushort)Convert.ToInt32(TargetInfo.Port));
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so the next tick tries again.
                    Log.WriteNormal(ls, "Error in opening port (TargetID=" + TargetInfo.TargetID + ")::" + ex.Message);
                }
            }
		}

		//Update to a new port 
		//currently called when the port window updates
		//one of the targets we are tracking
		//needs to catch TCP vs COM port designator
		public override void UpdatePort(string port)
		{
			// The same port string is ignored, so an open listener is not restarted needlessly.
			if(TargetInfo.Port != port)
			{
				// The base call must run first because the Listen calls below read
				// TargetInfo.Port.
				base.UpdatePort(port);

				//-----Setup the Listening for the new port-----
				if(m_gpsTCPServer.Listening)
				{
					m_gpsTCPServer.Shutdown();
					m_gpsTCPServer.Listen((ushort)Convert.ToInt32(TargetInfo.Port));
				}
				else
				{
					m_gpsTCPServer.Listen((ushort)Convert.ToInt32(TargetInfo.Port));
				}
			}
		}		

        void m_gpsTCPServer_TCP_ServerEvent(TCP_Server<ServerClientBase> sender, TCP_Server<ServerClientBase>.TCP_ServerEventArgs e)
		{
			try
			{             
            
	            if (e.Code == TCP_ServerEventCode.Data)
	            {
	                m_syncString += Encoding.Default.GetString(e.Client.GetData());
	                // Only text up to the last CRLF is processed; a sentence split across reads
	                // waits in m_syncString for its ending.
	                int end = m_syncString.LastIndexOf("\r\n", StringComparison.Ordinal);
	                if (end >= 0)
	                {
	                    // end + 2 keeps the CRLF with the complete part and leaves only the
	                    // unterminated tail.
	                    string complete = m_syncString.Substring(0, end + 2);
	                    m_syncString = m_syncString.Substring(end + 2);
	                    ProcessData(complete);
	                }
	                // The tail is cut to its last 4096 characters, so data without line endings
	                // cannot grow it without bound.
	                if (m_syncString.Length > MaxPendingLength)
	                {
	                    m_syncString = m_syncString.Substring(m_syncString.Length - MaxPendingLength);
	                }
	            }
			}
			catch(Exception ex)
			{
                Log.WriteNormal(ls, "Error in processing data (TargetID=" + TargetInfo.TargetID + ")::" + ex.Message);
			}
		}

		
        /// <summary>
        /// When data is received, this is where the 
        /// sentences are processed and the data
        /// is tracked on the map. 
        /// </summary>
        /// <param name="line"></param>
        protected override void ProcessData(string line)
		{
			double la = 0;
			double lo = 0;
			double angle = m_lastAngle;
			
			if(line.Contains("$GPRMC"))
			{
				// Splitting on both CR and LF leaves empty entries, which fail the GPRMC check and
				// are skipped.
				string[] lines = line.Split("\r\n".ToCharArray());
				foreach(string s in lines)
				{
					// Splitting on '$' also separates several sentences that share one line.
					string[] words = s.Split(new char[]{'$'});
					foreach(string q in words)
					{
						bool bUseReceived = false;
						string m = q;
						if(m.StartsWith("GPRMC"))
						{
							string[] vals = m.Split(new char[]{','});
							
							// At least 11 fields are needed because index 9 (date) and index 8
							// (course) are read.
							if(vals.Length > 10)
							{
								if(vals[3].Trim() != "" && vals[4].Trim() != "" && 
								   vals[5].Trim() != "" && vals[6].Trim() != "" &&
								   vals[1].Trim() != "" && vals[9].Trim() != "")
								{
									DateTime timestamp = GetTime(vals[1].Trim(), vals[9].Trim());
									
									la = ConvertDegrees(vals[3].Trim(), vals[4].Trim());
									lo = ConvertDegrees(vals[5].Trim(), vals[6].Trim());
									// An empty course keeps the previous angle, so the heading
									// holds steady while stationary.
									if(vals[8] != "")
									{
										angle = Double.Parse(vals[8].Trim(), CultureInfo.InvariantCulture);
									}
									m_lastAngle = angle;
									m_lastTime = timestamp;
									//---Track this item in the Trackmap---
									TrackInfo(TargetInfo.TargetID.ToString(), la, lo, angle, true, -1, false, timestamp);
									
									bUseReceived = true;						
								}
							}
						}
					}
				}
			}
		}
		
		private DateTime GetTime(string timeInfo, string dateInfo)
		{
			//get rid of delimiter
			if(timeInfo.Length > 6) { timeInfo = timeInfo.Remove(timeInfo.IndexOf(".")); }
			if(dateInfo.Length > 6) 
			{ 
				if(dateInfo.Contains("."))
				{
					dateInfo = dateInfo.Remove(dateInfo.IndexOf(".")); 
				}
				// Only the last six characters are kept, in ddMMyy form.
				dateInfo = dateInfo.Substring(dateInfo.Length - 6);
			}
			
			// Two-digit years follow the invariant calendar's century rule; a bad value throws and
			// the sentence is dropped by the caller's catch.
			DateTime t = DateTime.ParseExact(dateInfo + " " + timeInfo, "ddMMyy HHmmss", null);
			return t;
		}
		
		private double ConvertDegrees(string x, string dir)
		{
			double r = Double.Parse(x, CultureInfo.InvariantCulture);
			// ddmm.mmmm to decimal degrees, e.g. 4807.038 gives 48 + 7.038/60 = 48.1173.
			double deg = (int)(r / 100) + (r - ((int)(r / 100)) * 100)/60;
			// South and west give negative values; any other letter leaves the value positive.
			if(dir == "S" || dir == "W")
			{
				deg = deg * -1.0;
			}
			return deg;
		}
		static string ls = "RIOS/TCPTarget";
	}
}
