/*
 * Backs a SIP phone control head: it mirrors the latest SIP session status as display strings,
 * keeps a list of SIP debug events, tracks the push-to-talk button colour and owns an optional
 * status window that binds to this same object. Setting the plain auto-properties directly
 * notifies nothing, so UpdateSipPortStatus, SetDisplayLine1, SetDisplayLine2 and PTTAsset set them
 * and raise the change notices a view needs. LastSessionInfo keeps the last status so a newly
 * opened window can be refilled at once.
 */
using System;
using bradavan.rios.skyterra;
using bradavan.rios.config;
using System.Windows;
using System.Windows.Media;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using System.Collections.ObjectModel;
using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.ControlHeads.SIPPhone
{
    public class SIPPhoneViewModel : ControlHeadViewModelBase
    {

        SIPAssetConfigWindow winSipLogs = null;
        internal SIPSessionInfo LastSessionInfo = null;

 

        ObservableCollection<SipDebugEvent> mSipEvents = new ObservableCollection<SipDebugEvent>();

        public SIPPhoneViewModel()
            : base()
        {
            // Display lines start empty rather than null so IsPhoneRinging can call Equals on
            // DisplayText2 before any status arrives.
            this.PTTButtonBackground = Brushes.LightGray;
            this.DisplayText1 = "";
            this.DisplayText2 = "";
        }
        public string DisplayText1 { get; set; }
        public string DisplayText2 { get; set; }

        public UInt32 SignalStrength { get; set; }
        public UInt32 MessageType { get; set; } 
        public string SIP_Username { get; set; } 
        public string SIP_HostIP { get; set; } 
        public string SIP_IsRegistered { get; set; }
        public string SIP_RegError { get; set; }
        public string SIP_LocalRTP { get; set; }
        public string SIP_RemoteRTP { get; set; }

        public string SIP_RTPSendCount { get; set; }
        public string SIP_RTPRecvCount { get; set; }
 

        public AssetID AssetID { get; set; }

        public string SIPLogWinTitle { get { return AssetID.ToString(); } }

        public ObservableCollection<SipDebugEvent> EventLog
        {
            get { return this.mSipEvents; }
        }
 

        /// <summary>
        /// Raises a change notice for each SIP status property plus SIPConfig and IsPhoneRinging;
        /// DisplayText1, DisplayText2 and PTTButtonBackground are raised instead by
        /// SetDisplayLine1, SetDisplayLine2 and PTTAsset.
        /// </summary>
        internal void RadioStateChanged()
        {
            this.OnPropertyChanged("SignalStrength");
            this.OnPropertyChanged("MessageType");
            this.OnPropertyChanged("SIP_Username");
            this.OnPropertyChanged("SIP_HostIP");
            this.OnPropertyChanged("SIP_IsRegistered");
            this.OnPropertyChanged("SIP_LocalRTP");
            this.OnPropertyChanged("SIP_RemoteRTP");
            this.OnPropertyChanged("SIP_RTPSendCount");
            this.OnPropertyChanged("SIP_RTPRecvCount");
            this.OnPropertyChanged("SIP_RegError");
            this.OnPropertyChanged("SIPConfig");
            this.OnPropertyChanged("IsPhoneRinging");
        }

        internal void AddEvent(SIPEventLog evt)
        {
            System.Console.WriteLine("SIP Event: " + evt.event_text);
            // Each event is wrapped for display and appended at the end, so the log keeps arrival
            // order; the text is also echoed to the console.
            this.mSipEvents.Add(new SipDebugEvent(evt));
            this.OnPropertyChanged("EventLog");
        }

        internal void ClearEvents()
        {
            this.mSipEvents.Clear();
            this.OnPropertyChanged("EventLog");
        }

        /// <summary>
        /// Turns session info into display strings: SIP_Registered true gives "Yes" and anything
        /// else "No", destination IP A with port 5004 gives "A:5004", and counts become plain
        /// numbers. The info is kept in LastSessionInfo and the notices are raised only after every
        /// field is set.
        /// </summary>
        internal void UpdateSipPortStatus(SIPSessionInfo sinfo)
        {
            this.LastSessionInfo = sinfo;
            this.SIP_Username = sinfo.SIP_User_ID;
            this.SIP_HostIP = sinfo.SIP_Host_IP;
            this.SIP_IsRegistered = (sinfo.SIP_Registered == true) ? "Yes" : "No";
            this.SIP_RegError = sinfo.SIP_RegError;

            this.SIP_RemoteRTP = String.Format("{0}:{1}", sinfo.RTP_Dest_IP, sinfo.RTP_Dest_Port);
            this.SIP_LocalRTP = String.Format("{0}:{1}", sinfo.RTP_Src_IP, sinfo.RTP_Src_Port);

            this.SIP_RTPRecvCount = String.Format("{0}", sinfo.RTP_RecvCount);
            this.SIP_RTPSendCount = String.Format("{0}", sinfo.RTP_SendCount);
            this.SIPConfig = sinfo.SIPConfig;


            this.RadioStateChanged();
        }

        internal void CopyToClipboard()
        {
            // Each event is preceded by CR LF, so the text begins with a line break; an empty log
            // puts an empty string on the clipboard.
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            foreach (SipDebugEvent log in mSipEvents)
            {
                strb.Append("\r\n");
                strb.Append(log.ToString());
            }
            Clipboard.SetText(strb.ToString());
        }

        /// <summary>
        /// Turns the button red while pressed and grey when released, notifies the view, then sends
        /// the press or release for this asset's CPPID through MsgService.
        /// </summary>
        public void PTTAsset(bool PttDown)
        {
            if (PttDown)
            {
                this.PTTButtonBackground = Brushes.Red;
            }
            else
            {
                this.PTTButtonBackground = Brushes.LightGray;
            }
            OnPropertyChanged("PTTButtonBackground");
            BradaVan.RIOS.CHWCommon.MsgService.AssetPtt(this.AssetID.CPPID, PttDown);
        }
    
        public SolidColorBrush PTTButtonBackground { get; set; }

        public ControlHeadCommon ActualWindow 
        {
            get;
            set;
        }



        #region sip logs window

        public void SetDisplayLine1(string statDisplayText1)
        {
            this.DisplayText1 = statDisplayText1;
            this.OnPropertyChanged("DisplayText1");
        }

        public void SetDisplayLine2(string statDisplayText2)
        {
            this.DisplayText2 = statDisplayText2;
            this.OnPropertyChanged("DisplayText2");
        }

        /// <summary>
        /// Any window already opened by this object is closed first, so at most one exists; the new
        /// one binds to this object and, if a status arrived earlier, is refilled by replaying
        /// LastSessionInfo.
        /// </summary>
        public void ShowEventWindow()
        {
 
            if (this.winSipLogs != null)
            {
                this.winSipLogs.Close();
                this.winSipLogs = null;
            }

             
            this.winSipLogs = new SIPAssetConfigWindow();
            this.winSipLogs.DataContext = this;
            this.winSipLogs.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.winSipLogs.Show();

            if (LastSessionInfo != null)
            {
                this.UpdateSipPortStatus(LastSessionInfo);
            }

 

        }

        public void CloseEventWindow()
        {
            if (this.winSipLogs != null)
            {
                this.winSipLogs.Close();
                this.winSipLogs = null;
            }
        }

        public ServerSIPConfig SIPConfig
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// This only asks bindings to re-read IsPhoneRinging, which is derived from DisplayText2
        /// rather than from the argument.
        /// </summary>
        public void setRinging(bool b)
        {
            this.OnPropertyChanged("IsPhoneRinging");
        }

        /// <summary>
        /// True only when the second display line is exactly "RINGING", compared case-sensitively.
        /// </summary>
        public bool IsPhoneRinging
        {
            get
            {
                return (this.DisplayText2.Equals("RINGING"));
            }
        }
    }
}
