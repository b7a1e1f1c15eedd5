/*
 * Keeps SIP, RTP, STUN and logging settings as properties and moves them to and from a
 * string-keyed parameter dictionary. LoadParams reads each known key. It fills defaults for some
 * values and leaves others as they were when a key is absent. SaveParams writes every property
 * back as text. The legacy LoadSIP flag is only read, so a load followed by a save replaces it
 * with an explicit SIP_Mode entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.ComponentModel;

namespace PELDATRA.Admin
{
    public class ServerSIPConfigModel : INotifyPropertyChanged
    {
        #region Constructor

        public ServerSIPConfigModel()
        {
            InitCommands();
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The auto-implemented properties below do not raise this event from their setters.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }
        #endregion

        private void InitCommands()
        { }

        // On Server Global Configuration Page
        #region SIP related definitions

        public int SIP_Mode { get; set; }   // enumerated value

        public string SIP_ServerPort { get; set; }  // "Port Number"

        public string RTP_MediaHost { get; set; } // "Media Host"

        public string RTP_MediaBasePort { get; set; } // "Base Media Port"

        public int STUN_Mode { get; set; }    // enumerated value

        public string STUN_ServerIP { get; set; } // "Public IP"

        public bool SIP_Log { get; set; } // "Enable Log"

        public string SIPError_Message { get; set; }
        #endregion


        public string SIP_ServerIP { get; set; }        
        #region methods
        // called by ViewModel from Server
        public void LoadParams(Dictionary<string, string> CFG)
        {
            // An exception, such as Int32.Parse failing on a non-numeric SIP_Mode or STUN_Mode,
            // jumps straight to the catch. Keys after the failing one are not read and keep their
            // earlier values, while properties already assigned stay changed.
            try
            {
                // SIP enable
                SIP_Mode = 0;  // default to None for most Study
                string strVal = "0";
                if (CFG.ContainsKey("LoadSIP"))
                {
                    strVal = CFG["LoadSIP"];
                }
                // Example: LoadSIP = "yes" with no SIP_Mode key gives SIP_Mode 2, but LoadSIP =
                // "true" gives 0, because only "yes" and "1" match.
                if (strVal == "yes" || strVal == "1")
                {   // default for backward compatible
                    SIP_Mode = 2; // WebSockets on
                }

                // A stored SIP_Mode replaces whatever LoadSIP gave.
                if (CFG.ContainsKey("SIP_Mode"))
                {
                    SIP_Mode = Int32.Parse(CFG["SIP_Mode"]);
                }

                SIP_ServerPort = "5960";
                if (CFG.ContainsKey("SIP_ServerPort"))
                { // not used for embedded 
                    SIP_ServerPort = CFG["SIP_ServerPort"];
                }

                // RTP
                if (CFG.ContainsKey("RTP_MediaHost"))
                { // not used for embedded 
                    // The RTP values and STUN_ServerIP get no default, so a missing key leaves the
                    // previous value, or null on a fresh model.
                    RTP_MediaHost = CFG["RTP_MediaHost"];
                }
                if (CFG.ContainsKey("RTP_MediaBasePort"))
                { // not used for embedded 
                    RTP_MediaBasePort = CFG["RTP_MediaBasePort"];
                }

                SIP_Log = false;
                if (CFG.ContainsKey("SIPLog"))
                {
                    // Any value other than exactly "1", including "yes" or "true", turns logging
                    // off.
                    SIP_Log = (CFG["SIPLog"] == "1");
                }

                if (CFG.ContainsKey("STUN_Mode"))
                {
                    STUN_Mode = Int32.Parse(CFG["STUN_Mode"]);
                }
                else STUN_Mode = 0; // off
                
                if (CFG.ContainsKey("STUN_ServerIP"))
                {
                    STUN_ServerIP = CFG["STUN_ServerIP"];
                }
            }
            catch (System.Exception )
            {
                System.Console.WriteLine("Error Reading Key");
            }
        }
        // called by ViewModel to save parameters
        public void SaveParams(Dictionary<string,string> managedParams)
        {
            // Null string properties are stored as null values, and SIP_Log is written in the
            // "1"/"0" form that LoadParams accepts.
            managedParams["SIP_Mode"] = SIP_Mode.ToString();
            managedParams["SIP_ServerPort"] = SIP_ServerPort;

            managedParams["RTP_MediaHost"] = RTP_MediaHost;
            managedParams["RTP_MediaBasePort"] = RTP_MediaBasePort;

            managedParams["SIPLog"] = SIP_Log ? "1" : "0";
            managedParams["STUN_Mode"] = STUN_Mode.ToString();
            managedParams["STUN_ServerIP"] = STUN_ServerIP;
        }
        #endregion
    }
}
