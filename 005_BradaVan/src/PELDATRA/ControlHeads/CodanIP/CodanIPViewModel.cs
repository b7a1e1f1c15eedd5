/*
 * Backs a radio control-head window: it holds the channel, mute, scan and secure-voice display
 * state along with the contact list, call log and debug event list, and it turns user commands
 * into CodanPDU objects. Every outgoing request goes through SendPDUCommand and leaves only
 * through the OnSendPDU event, so nothing reaches the radio unless a subscriber is attached.
 * Incoming radio data arrives through the internal handlers (RadioStateChanged, OnCallevent,
 * OnCallLogData, OnMuteStateChanged, OnSecureStateChanged), which update the stored state and
 * raise PropertyChanged for derived properties. SelectedContactIndex is the shared state that
 * decides who is called, messaged or shown in the chat view. RadioState must be assigned before
 * RadioStateChanged runs, and CHWindow must be set before any dialog opens.
 */
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHW.ControlHeads.CodanIP;
using BradaVan.RIOS.CHWChat;
using BradaVan.RIOS.CHWChat.Model;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using bradavan.rios.chat;
using bradavan.rios.codan;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Device.Location;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FlowDirection = System.Windows.FlowDirection;

namespace PELDATRA.ControlHeads.CodanIP
{
    public partial class CodanIPViewModel : ControlHeadViewModelBase
    {
        /// <summary>
        /// Unix epoch in UTC, used by FromUnixTime; for example 86400 seconds after it is exactly
        /// one day later.
        /// </summary>
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        
        /// <summary>
        /// These display values have no change notification of their own; bound views see new
        /// values only when RadioStateChanged raises their names.
        /// </summary>
        public string DisplayText1 { get; set; }
        public string DisplayText2 { get; set; }
        public uint SignalStrength { get; set; }
        public uint MessageType { get; set; }

        public string Audio_LocalIP { get; set; }
        public string Audio_RemoteIP { get; set; }
        
        /// <summary>
        /// Owner window for every dialog this class opens (call log detail, secure config, chat);
        /// its ActualWindow is read before each dialog is shown, so it must be set first.
        /// </summary>
        public CodanEventViewer CHWindow { get; internal set; }
        public uint Audio_SendCount { get; set; }
        public uint Audio_RecvCount { get; set; }

        /// <summary>
        /// Backing index into mContacts; -1 or any out-of-range value means no contact is selected,
        /// and every caller checks the range before indexing.
        /// </summary>
        private int mSelectedContactIndex = 0;
        public int SelectedContactIndex
        {
            get { return mSelectedContactIndex; }
            // Resets every contact to light gray and then highlights only the selected one, so
            // exactly one row is dark blue when the index is valid and none otherwise; an
            // out-of-range value is still stored. The notification names "Contacts" so the list
            // redraws.
            set
            {
                mSelectedContactIndex = value;
                foreach( var c in Contacts )
                {
                    c.ContactItemColor = Brushes.LightGray;
                }

                if ((value > -1) && (value < mContacts.Count))
                    Contacts[value].ContactItemColor = Brushes.DarkBlue;

                OnPropertyChanged("Contacts");
            }
        }

        /// <summary>
        /// Backing index into mUserCallLog; -1 means no entry is selected.
        /// </summary>
        private int mSelectedCallLogIndex = 0;
        public int SelectedCallLogIndex
        {
            get { return mSelectedCallLogIndex; }
            // The value -1 clears all highlights; any other value is used directly as an index
            // into UserCallLog, so it must be below that collection's Count.
            set
            {
                mSelectedCallLogIndex = value;
                foreach (var c in UserCallLog)
                {
                    c.ContactItemColor = Brushes.LightGray;
                }

                if ((value > -1))
                    UserCallLog[value].ContactItemColor = Brushes.DarkBlue;

                OnPropertyChanged("UserCallLog");
            }
        }

        /// <summary>
        /// Holds the same CodanSecureState instance as CurrentSecureState, set in the constructor
        /// and relinked in SetSecureMode and OnSecureStateChanged, so changes through either
        /// reference are seen by both.
        /// </summary>
        public SecureStateIndicators SSI { get; set; }

        private Brush mPTTButtonBackground = Brushes.LightGray;
        private string mCurrentChannel = "";
        /// <summary>
        /// Backing lists for EventLog, UserCallLog and Contacts; they are cleared and refilled in
        /// place rather than replaced, so bindings to the collections stay attached.
        /// </summary>
        private ObservableCollection<CodanDebugEvent> mPortEvents = new ObservableCollection<CodanDebugEvent>();
        private ObservableCollection<CodanCallLog> mUserCallLog = new ObservableCollection<CodanCallLog>();
        private ObservableCollection<CodanContact> mContacts = new ObservableCollection<CodanContact>();

        /// <summary>
        /// Creates a fresh secure state and points SSI at that same object before InitCommands
        /// builds the command objects; no PDU is sent during construction.
        /// </summary>
        public CodanIPViewModel() : base()
        {
            mContacts = new ObservableCollection<CodanContact>();
            OnPropertyChanged("Contacts");

            CurrentSecureState = new CodanSecureState();
            SSI = new SecureStateIndicators();
            SSI.SecureState = CurrentSecureState;

            InitCommands();
        }

        /// <summary>
        /// Fills 10 sample contacts and 10 sample call log entries. For c = 3 the contact is
        /// "Alias-3" with address "103", and the log entry has source "3" and destination "103".
        /// The first four log entries are stamped now and the rest two days earlier.
        /// </summary>
        private void InitTestData()
        {
            for( int c=0; c < 10; c++ )
            {
                CodanContact contact = new CodanContact("Alias-"+c.ToString(), ContactCallType.Selective);
                contact.Contact.Address = (c+100).ToString();
                contact.Index = c;
                mContacts.Add(contact);
            }
            for (int c = 0; c < 10; c++)
            {
                bradavan.rios.codan.CallInfoType callinfo = new bradavan.rios.codan.CallInfoType();
                callinfo.Alias = "Alias="+c.ToString();
                callinfo.SrcAddress = (c).ToString();
                callinfo.DstAddress = (c + 100).ToString();
                callinfo.MsgItems.Add(new CallInfoMsgItem { Message = "This is a message " + c.ToString() });

                var cl = new CodanCallLog(callinfo);
                if (c < 4)
                {
                    cl.CallTimeStamp = DateTime.Now;
                }
                else
                {
                    cl.CallTimeStamp = DateTime.Now.AddDays(-2);
                    
                }
                UserCallLog.Add(cl);
            }
        }

        /// <summary>
        /// Returns null when no call log row is selected; otherwise it indexes the log directly, so
        /// the index must be in range.
        /// </summary>
        public CodanCallLog SelectedCallLogEntry
        {
            get 
            {
                if (SelectedCallLogIndex == -1)
                    return null;
                return mUserCallLog[SelectedCallLogIndex];
            }
        }
        /// <summary>
        /// Keeps the open detail dialog so CloseCallLogDetail can close it from a command.
        /// </summary>
        Window_CallLogDetail winDetail;
        /// <summary>
        /// The dialog's DataContext is this whole view model rather than cl. ShowDialog blocks
        /// until the dialog closes.
        /// </summary>
        internal void ShowCallLogDetail(CodanCallLog cl)
        {
            winDetail = new Window_CallLogDetail();
            winDetail.Owner = CHWindow.ActualWindow;
            winDetail.DataContext = this;

            winDetail.ShowDialog();
        }
        /// <summary>
        /// When no dialog is open, this only clears the field; when one is open, it closes the
        /// dialog and drops the reference.
        /// </summary>
        internal void CloseCallLogDetail()
        {
            if( winDetail != null )
            {
                winDetail.Close();
            }
            winDetail = null;
        }


        /// <summary>
        /// Clears the call text without raising PropertyChanged, so bound views update only on a
        /// later notification for CurrentCall.
        /// </summary>
        private void ClearDisplay(object o) { CurrentCall = ""; }

        /// <summary>
        /// Assigned from outside this class; while it is null, the derived properties below return
        /// fixed placeholder text or false.
        /// </summary>
        public bradavan.rios.codan.CodanRadioState RadioState { get; set; }

        /// <summary>
        /// Reports three states: "???" before any radio state exists, "Not Connected" when the
        /// radio reports no connection, and "CONNECTED" otherwise.
        /// </summary>
        public string CodanConnected
        {
            get
            {
                if (RadioState == null)
                    return "???";
                if (!RadioState.IsConnected)
                    return "Not Connected";
                return "CONNECTED";
            }
        }

        public GUIAction ScanOnCommand { get; private set; }
        public GUIAction ScanOffCommand { get; private set; }
        public GUIAction MuteOnCommand { get; private set; }
        public GUIAction MuteOffCommand { get; private set; }
        public GUIAction ChannelUpCommand { get; private set; }
        public GUIAction ChannelDownCommand { get; private set; }
        public GUIAction CallAnswerCommand { get; private set; }
        public GUIAction CallSelectiveCommand { get; private set; }
        public GUIAction HangupCallCommand { get; private set; }
        public GUIAction SendMessageCommand { get; private set; }
        public GUIAction LoadCallLogCommand { get; private set; }
        public GUIAction SaveCallLogCommand { get; private set; }
        public GUIAction SecureModeCommand { get; private set; }

        public GUIAction PTTAssetCommand { get; private set; }
        
        public GUIAction CloseCallLogDetailCommand { get; private set; }
        /// <summary>
        /// Nop and AlwaysEnabled are placeholders for commands that need no work or no enabling
        /// condition.
        /// </summary>
        private void Nop() { }
        private bool AlwaysEnabled() { return true; }
        /// <summary>
        /// Each GUIAction pairs an execute lambda with a can-execute lambda, a label and an empty
        /// string. Every command assigned here uses AlwaysEnabled except CallAnswerCommand, which
        /// is enabled only while a valid contact is selected.
        /// </summary>
        private void InitCommands()
        {
            CallSelectiveCommand = new GUIAction((param) =>
            {
                MakeCallContact();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Call Selective",
            "");

            HangupCallCommand = new GUIAction((param) =>
            {
                Hangup();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Hangup Call",
            "");

            SendMessageCommand = new GUIAction((param) =>
            {
                SendContactMessage();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Send Message",
            "");

            ScanOnCommand = new GUIAction((param) =>
            {
                ScanOnOff(true);
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Scan ON",
            "");

            ScanOffCommand = new GUIAction((param) =>
            {
                ScanOnOff(false);
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Scan OFF",
            "");

            // MuteOnCommand sends the next-state mute PDU, while MuteOffCommand sends an explicit
            // MuteOff.
            MuteOnCommand = new GUIAction((param) =>
            {
                MuteNextState();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Scan ON",
            "");

            MuteOffCommand = new GUIAction((param) =>
            {
                MuteOnOff(false);
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Scan OFF",
            "");

            SecureModeCommand = new GUIAction((param) =>
            {
                ShowSecureConfig();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "SeC",
            "");

            ChannelUpCommand = new GUIAction((param) =>
            {
                ChannelUpDown(true);
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Ch. UP",
            "");

            ChannelDownCommand = new GUIAction((param) =>
            {
                ChannelUpDown(false);
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Ch. DOWN",
            "");

            // Answering places an ordinary call to the selected contact, through CallAnswer and
            // then MakeCallContact.
            CallAnswerCommand = new GUIAction((param) =>
            {
                CallAnswer();
            },
            (param) =>
            {
                return CanCallContact();
            },
            "Answer",
            "");

            LoadCallLogCommand = new GUIAction((param) =>
            {
                LoadCallLog();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Load Call Log",
            "");

            SaveCallLogCommand = new GUIAction((param) =>
            {
                SaveCallLog();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Save Call Log",
            "");

            CloseCallLogDetailCommand = new GUIAction((param) =>
            {
                CloseCallLogDetail();
            },
            (param) =>
            {
                return AlwaysEnabled();
            },
            "Save Call Log",
            "");
        }

        /// <summary>
        /// Keeps the open secure-mode dialog.
        /// </summary>
        Window_SecureModeConfig winSecureCfg;
        /// <summary>
        /// Opens the secure-mode dialog modally and topmost, centred over CHWindow's window, with
        /// this view model as its DataContext; the call blocks until the dialog closes.
        /// </summary>
        private void ShowSecureConfig()
        {
            winSecureCfg = new Window_SecureModeConfig();
            winSecureCfg.Owner = CHWindow.ActualWindow;
            winSecureCfg.Topmost = true;
            winSecureCfg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            winSecureCfg.DataContext = this;
            winSecureCfg.ShowDialog();
        }

        /// <summary>
        /// Builds the mute text from the mode prefix, then "Mute ON" or "Mute OFF", then " (ro)"
        /// when the setting is read-only. For example, SelCall, enabled and read-only gives
        /// "SelCall Mute ON (ro)", and Voice, disabled gives "VoiceMute OFF" because that prefix
        /// has no trailing space. RadioState must already exist.
        /// </summary>
        internal void OnMuteStateChanged( CodanPDU pdu )
        {
            Console.WriteLine("Mute State Changed ");
            string sMuteText = "";
            switch( pdu.MuteState.MuteMode )
            {
                case MuteStateMode.Digital: sMuteText = "Digital "; break;
                case MuteStateMode.SelCall: sMuteText = "SelCall "; break;
                case MuteStateMode.Voice: sMuteText = "Voice";  break;
                default: sMuteText = "Unknown"; break;
            }
            sMuteText += pdu.MuteState.MuteEnabled ? "Mute ON" : "Mute OFF";
            if (pdu.MuteState.MuteReadOnly)
                sMuteText += " (ro)";
            // Stored on RadioState as well, because SetDisplayOptionsForMode copies
            // RadioState.MuteState back into CurrentMuteState on every radio state refresh.
            RadioState.MuteState = sMuteText;

            CurrentMuteState = sMuteText;
            OnPropertyChanged("CurrentMuteState");
        }

        public AssetID Asset { get; internal set; }

        /// <summary>
        /// Returns the asset's CPPID, or 0 when no asset is assigned; AssetPtt sends this value.
        /// </summary>
        public uint AssetID
        {
            get
            {
                if (Asset != null)
                    return Asset.CPPID;
                return 0;
            }
        }

        public Brush PTTButtonBackground
        {
            get { return mPTTButtonBackground; }
            set { mPTTButtonBackground = value; OnPropertyChanged("PTTButtonBackground"); }
        }

        /// <summary>
        /// Updates the local indicators first (red button and transmit state while PTT is held
        /// down, light gray on release), then forwards the PTT state for this asset through
        /// MsgService.
        /// </summary>
        public void AssetPtt(bool PttDown)
        {
            if (PttDown)
            {
                PTTButtonBackground = Brushes.Red;
            }
            else
            {
                PTTButtonBackground = Brushes.LightGray;
            }
            SSI.setTransmitState(PttDown);
            OnPropertyChanged("SSI");
            MsgService.AssetPtt(AssetID, PttDown);
        }

        /// <summary>
        /// Changes the shared secure state from a command string. The match is exact and
        /// case-sensitive, and "nrate" or an unknown string changes nothing but still refreshes the
        /// bindings. "toggle" and "aes256" flip IsSecureVoice, "standby" flips standby mode, the
        /// "rate" strings set TxRate, and "pke init"/"pke cancel" select PKE and turn secure voice
        /// on or off.
        /// </summary>
        public void SetSecureMode(string Param)
        {

            // Relinking first makes every change below modify CurrentSecureState itself; this
            // method sends no PDU and only changes the locally held state.
            SSI.SecureState = CurrentSecureState;

            Console.WriteLine("Set Secure: " + Param);
            if (Param == "toggle")
            {
                SSI.SecureState.IsSecureVoice = !SSI.SecureState.IsSecureVoice;
            }
            else if (Param == "standby")
            {
                SSI.SecureState.CESStandbyMode = !SSI.SecureState.CESStandbyMode;
            }
            else if (Param == "rate 600")
            {
                SSI.SecureState.TxRate = SecureRate_Type.csr_600;
            }
            else if (Param == "rate 1k2")
            {
                SSI.SecureState.TxRate = SecureRate_Type.csr_1200;
            }
            else if (Param == "rate 2k4")
            {
                SSI.SecureState.TxRate = SecureRate_Type.csr_2400;
            }
            else if (Param == "nrate")
            {
            }
            else if (Param == "pke init")
            {
                SSI.SecureState.VoiceEncryptor = SecureEncryptor_Type.pke;
                SSI.SecureState.IsSecureVoice = true;
            }
            else if (Param == "pke cancel")
            {
                SSI.SecureState.VoiceEncryptor = SecureEncryptor_Type.pke;
                SSI.SecureState.IsSecureVoice = false;
            }
            else if (Param == "aes256")
            {
                SSI.SecureState.VoiceEncryptor = SecureEncryptor_Type.aes;
                SSI.SecureState.IsSecureVoice = !SSI.SecureState.IsSecureVoice;
            }
            CurrentSecureState = SSI.SecureState;
            SSI.GetSecureStateImage(SSI.SecureState);

            OnPropertyChanged("CurrentSecureState");
            OnPropertyChanged("SecureStateImage");
            OnPropertyChanged("SSI");
        }

        /// <summary>
        /// Sends a bare SaveCallLog request; the PDU carries only its type.
        /// </summary>
        private void SaveCallLog()
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.SaveCallLog;
            SendPDUCommand(pdu);
        }

        /// <summary>
        /// Replaces the local secure state with the radio's reported object and relinks SSI to it,
        /// so the two stay the same instance.
        /// </summary>
        internal void OnSecureStateChanged(bradavan.rios.codan.CodanPDU pdu)
        {
            CurrentSecureState = pdu.SecureState;
            
            SSI.SecureState = CurrentSecureState;

            OnPropertyChanged("CurrentSecureState");
            OnPropertyChanged("SecureStateImage");
            OnPropertyChanged("SSI");
        }

        /// <summary>
        /// Sends a bare LoadCallLog request.
        /// </summary>
        private void LoadCallLog()
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.LoadCallLog;
            SendPDUCommand(pdu);
        }

        /// <summary>
        /// Answering is the same request as calling the selected contact.
        /// </summary>
        private void CallAnswer()
        {
            MakeCallContact();
        }

        /// <summary>
        /// true sends ChannelUp and false sends ChannelDown.
        /// </summary>
        private void ChannelUpDown( bool v )
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = v ? CodanPduType.ChannelUp : CodanPduType.ChannelDown;
            SendPDUCommand(pdu);
        }

        private void MuteNextState()
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.MuteNextState;
            SendPDUCommand(pdu);
        }
        private void MuteOnOff(bool v)
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = v ? CodanPduType.MuteOn : CodanPduType.MuteOff;
            SendPDUCommand(pdu);
        }

        /// <summary>
        /// Decides from IsScanning, so with no RadioState yet this always sends ScanOn.
        /// </summary>
        private void ToggleScan()
        {
            if( IsScanning )
            {
                ScanOnOff(false);
                return;
            }
            ScanOnOff(true);
        }

        private void ScanOnOff(bool v)
        {
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = v ? CodanPduType.ScanOn : CodanPduType.ScanOff;
            SendPDUCommand(pdu);
        }

        private void Hangup()
        {
            // Create a PDU
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.Hangup;
            SendPDUCommand(pdu);
        }

        /// <summary>
        /// Sends a call request command to the current contact
        /// </summary>
        private void MakeCallContact()
        {
            if (SelectedContactIndex >= 0 && SelectedContactIndex < mContacts.Count)
            {
                CodanContact contact = mContacts[SelectedContactIndex];
                MakeCall(contact, "Hello Test");
            }
        }

        /// <summary>
        /// Returns null when the index is out of range.
        /// </summary>
        public CodanContact SelectedContact
        {
            get
            {
                if (SelectedContactIndex >= 0 && SelectedContactIndex < mContacts.Count)
                {
                    return mContacts[SelectedContactIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Replaced each time SendContactMessage opens a chat; while it is null, LoadChatLines
        /// returns at once.
        /// </summary>
        public ChatroomVM ChatModel { get; set; } = null;

        /// <summary>
        /// sends a TextMessage Command
        /// </summary>
        private void SendContactMessage()
        {
            CodanContact cont = null;
            if (SelectedContactIndex >= 0 && SelectedContactIndex < mContacts.Count)
            {
                cont = mContacts[SelectedContactIndex];
            }
            else
                return;

            // Create room
            Chatroom r = new Chatroom();
            ChatroomMember chatroomMember= new ChatroomMember();
            chatroomMember.cmid = new Cmid("Me");
            r.chatroom_members.Add(chatroomMember);

            chatroomMember = new ChatroomMember();
            chatroomMember.cmid = new Cmid(cont.Name);
            r.chatroom_members.Add(chatroomMember);
            r.chatroom_name = $"Message Call with {cont.Name}";
            ChatModel = new ChatroomVM(r, null);
            
            ChatModel.TextMessageSubmissionRequested += ChatModel_TextMessageSubmissionRequested;
            LoadChatLines();

            Win_Chat = new Window_DetachedChat();
            Win_Chat.Owner = CHWindow.ActualWindow;
            Win_Chat.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            Win_Chat.DataContext = ChatModel;
            Win_Chat.Topmost = true;
            Win_Chat.ShowDialog();
        }
        /// <summary>
        /// Keeps the open chat window.
        /// </summary>
        Window_DetachedChat Win_Chat = null;

        /// <summary>
        /// Rebuilds the chat lines from the call log for the selected contact, walking the log from
        /// its last entry to its first. Only Message entries and position entries whose source or
        /// destination starts with the contact's Name are shown. Entries sent by this side are
        /// marked SenderError and received ones are marked response; incoming IncomingMessage
        /// events later set matching lines to SendOk.
        /// </summary>
        private void LoadChatLines()
        {
            if (ChatModel == null)
                return;

            CodanContact cont = null;
            if (SelectedContactIndex >= 0 && SelectedContactIndex < mContacts.Count)
            {
                cont = mContacts[SelectedContactIndex];
            }
            else
                return;

            ChatModel.ChatLines.Clear();

            for ( int i=mUserCallLog.Count-1;i>-1;i--)
            {
                CodanCallLog call = mUserCallLog[i];
                if( call.CallInfo.CallType == ContactCallType.Message )
                {
                    ChatMessage chatMessage = new ChatMessage();

                    // This is a prefix match, so a contact named "10" also matches entries
                    // addressed to "100" or "105".
                    if ( call.CallInfo.SrcAddress.StartsWith(cont.Name) || call.CallInfo.DstAddress.StartsWith(cont.Name))
                    {
                        chatMessage.senderCmid = new Cmid(call.CallInfo.SrcAddress);
                        // The log timestamp is narrowed to uint, which is the type the chat
                        // message uses for seconds.
                        chatMessage.timestamp = (uint)(call.CallInfo.Timestamp);
                        chatMessage.message_type = ChatMessageType.TEXT;
                        chatMessage.message_id = Guid.NewGuid().ToByteArray();
                        // The text is stored as ASCII bytes, so any non-ASCII character becomes
                        // '?'.
                        chatMessage.message_data = System.Text.Encoding.ASCII.GetBytes(call.MessageData);
                        var msg = new ChatMessageVM(chatMessage);
                        msg.SenderName = call.CallInfo.SrcAddress;
                        msg.ProgressBarVisible = false;
                        if( call.CallInfo.Direction == CallDirectionType.Sent )
                        {
                            msg.MessageProgress = ChatMessageProgress.SenderError;
                        }
                        else
                        {
                            msg.MessageProgress = ChatMessageProgress.response;
                        }
                        ChatModel.ChatLines.Add(msg);
                    }    
                }
                else if( call.CallInfo.CallType == ContactCallType.SendPosition || call.CallInfo.CallType == ContactCallType.GetPosition)
                {
                    ChatMessage chatMessage = new ChatMessage();

                    if (call.CallInfo.SrcAddress.StartsWith(cont.Name) || call.CallInfo.DstAddress.StartsWith(cont.Name))
                    {
                        chatMessage.senderCmid = new Cmid(call.CallInfo.SrcAddress);
                        chatMessage.timestamp = (uint)(call.CallInfo.Timestamp);
                        chatMessage.message_type = ChatMessageType.TEXT;
                        chatMessage.message_id = Guid.NewGuid().ToByteArray();
                        // The location field must be valid Base64, or Convert.FromBase64String
                        // throws FormatException and the rebuild stops at that entry.
                        chatMessage.message_data = Convert.FromBase64String(call.CallInfo.LocationURL);  
                        var msg = new ChatMessageVM(chatMessage);
                        msg.SenderName = call.CallInfo.SrcAddress;
                        msg.ProgressBarVisible = false;
                        if (call.CallInfo.Direction == CallDirectionType.Sent)
                        {
                            msg.MessageProgress = ChatMessageProgress.SenderError;
                        }
                        else
                        {
                            msg.MessageProgress = ChatMessageProgress.response;
                        }
                        ChatModel.ChatLines.Add(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the typed message to the chat at once, with a progress bar and a Unix-seconds
        /// timestamp, and then sends it to the selected contact as a MakeMessage PDU. The line's
        /// progress changes only when OnCallevent sees an IncomingMessage whose text equals it.
        /// </summary>
        private void ChatModel_TextMessageSubmissionRequested(object sender, TextMessageSubmissionRequestedEventArgs e)
        {
            System.Console.WriteLine("CodanChat", "Sending Message via Codan Radio");

            // The difference from the epoch ignores DateTimeKind, and the uint cast drops any
            // fractional seconds; for example, 90.7 seconds after the epoch becomes 90.
            var ep = (DateTime.UtcNow - new DateTime(1970, 1, 1));

            uint stamp = (uint) ep.TotalSeconds;

            var newMessage = new ChatMessageVM(new ChatMessage()
            {
                crid = e.Crid,
                timestamp = stamp,
                message_type = ChatMessageType.TEXT,
                message_id = Guid.NewGuid().ToByteArray(),
                message_data = Encoding.ASCII.GetBytes(e.Text)
            });
            newMessage.SenderName = "Me";
            newMessage.ProgressBarVisible = true;


            ChatModel.ChatLines.Add(newMessage);

            // SendMessage reads contact.Contact, so a contact must still be selected when the text
            // is submitted.
            SendMessage(SelectedContact, e.Text);
        }

        /// <summary>
        /// Identifies the callee to the radio by the contact and call indexes copied from its
        /// ContactItemType, not by address; contact must be non-null.
        /// </summary>
        private void MakeCall(CodanContact contact, string textmsg)
        {
            // Create a PDU
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.MakeCall;
            pdu.ContactIndex = contact.Contact.ContactIndex;
            pdu.CallIndex = contact.Contact.CallIndex;
            pdu.TextMessage = textmsg;
            SendPDUCommand(pdu);
        }

        /// <summary>
        /// Same PDU shape as MakeCall but with the MakeMessage type, so the text is sent as a
        /// message rather than with a call.
        /// </summary>
        private void SendMessage(CodanContact contact, string textmsg)
        {
            // Create a PDU
            CodanPDU pdu = new CodanPDU();
            pdu.PduType = CodanPduType.MakeMessage;
            pdu.ContactIndex = contact.Contact.ContactIndex;
            pdu.CallIndex = contact.Contact.CallIndex;
            pdu.TextMessage = textmsg;
            SendPDUCommand(pdu);
        }
        /// <summary>
        /// The only way out for outgoing PDUs; the owner of this view model subscribes to it to
        /// carry them to the radio.
        /// </summary>
        public delegate void DOnSendPDU(CodanPDU pdu);
        public event DOnSendPDU OnSendPDU;

        /// <summary>
        /// Set by OnMuteStateChanged and refreshed from RadioState in SetDisplayOptionsForMode.
        /// </summary>
        public string CurrentMuteState { get; private set; }
        public CodanSecureState CurrentSecureState { get; private set; }

        /// <summary>
        /// Reads the secure flag from RadioState, not from CurrentSecureState, so the text follows
        /// the radio's last full state update.
        /// </summary>
        public string SecureStateText
        {
            get 
            {
                if( RadioState != null )
                {
                    if (RadioState.IsSecureVoice)
                        return "[Secure]";
                }
                return "---";
            }
        }

        public string SecureStateTestImage
        {
            get
            {
                return "/RIOSClient;component/Resources/CodanIcons/Sec-CIVS-Clear.png";
            }
        }

        /// <summary>
        /// Returns null until a secure state exists; otherwise it builds a new BitmapImage on each
        /// get, and whatever the secure fields hold, it points at the same clear-state icon.
        /// </summary>
        public BitmapImage SecureStateImage
        {
            get
            {
                if (CurrentSecureState == null)
                    return null;

                var url = @"/RIOSClient;component/Resources/CodanIcons/";
                var fileName = @"Sec-CIVS-Clear.png";

                return new BitmapImage(new Uri($"pack://application:,,,{url}/{fileName}", UriKind.Absolute));
            }
        }

        public string CurrentCall { get; set; }

        /// <summary>
        /// In channel mode, or while scanning is paused, this returns the stored channel text; in
        /// any other mode it returns the TransceiverMode text. For example, unpaused scanning shows
        /// "Scanning" and free-tune shows "Free-tune mode". The setter does not notify;
        /// RadioStateChanged raises this name.
        /// </summary>
        public string CurrentChannel
        {
            get
            {
                if (RadioState == null)
                    return mCurrentChannel;
                switch( RadioState.TransceiverMode )
                {
                    case CodanTransceiverMode.Channel: return mCurrentChannel; 
                    case CodanTransceiverMode.Scanning:
                        if( (RadioState.ScanFlags & (uint)CodanScanFlags.ScanStatePaused ) != 0 )
                        {
                            return mCurrentChannel;
                        }
                        else
                        {
                            return TransceiverMode;
                        }
                }
                return TransceiverMode;
            }
            set
            {
                mCurrentChannel = value;
            }
        }

        /// <summary>
        /// The button shows the action it will perform: "Scan OFF" while scanning, and "Scan ON"
        /// otherwise, including before RadioState exists.
        /// </summary>
        public string ScanButtonText
        {
            get 
            {
                if (RadioState == null)
                    return "Scan ON";
                if (RadioState.TransceiverMode == CodanTransceiverMode.Scanning)
                    return "Scan OFF";
                else 
                    return "Scan ON";
            }
        }

        public bool IsScanning
        {
            get
            {
                if (RadioState == null)
                    return false;
                return RadioState.TransceiverMode == CodanTransceiverMode.Scanning;            
            }
        }

        /// <summary>
        /// The "CH: " prefix is hidden while scanning and before any radio state exists.
        /// </summary>
        public string ChannelStateLabel
        {
            get
            {
                if (RadioState == null)
                    return "";
                if( RadioState.TransceiverMode == CodanTransceiverMode.Scanning)
                    return "";
                return "CH: ";
            }
        }

        private int mSelectedSecureMode;

        /// <summary>
        /// Maps a selector position to secure settings. 0 turns secure voice off (through "toggle"
        /// when it is on) and clears the encryptor. 1, 2 and 3 turn it on when needed, apply the
        /// 600, 1200 or 2400 rate, and then assign on, rate and PKE directly. Other values are only
        /// stored. Only "SSI" is raised here; further notifications come from SetSecureMode when it
        /// runs.
        /// </summary>
        public int SelectedSecureMode
        {
            get { return mSelectedSecureMode; }
            set 
            { 
                mSelectedSecureMode = value;
                switch( mSelectedSecureMode )
                {
                    case 0:
                        {
                            if (CurrentSecureState.IsSecureVoice)
                            {
                                SetSecureMode("toggle");
                            }
                            CurrentSecureState.VoiceEncryptor = SecureEncryptor_Type.none;
                        }
                        break;

                    case 1:
                        { // 600 bps
                            if (!CurrentSecureState.IsSecureVoice)
                            {
                                SetSecureMode("toggle");
                            }
                            SetSecureMode("rate 600");
                            CurrentSecureState.IsSecureVoice = true;
                            CurrentSecureState.TxRate = SecureRate_Type.csr_600;
                            CurrentSecureState.VoiceEncryptor = SecureEncryptor_Type.pke;

                        }
                        break;
                    case 2:
                        { // 1.2kbit
                            if (!CurrentSecureState.IsSecureVoice)
                            {
                                SetSecureMode("toggle");
                            }
                            SetSecureMode("rate 1k2");
                            CurrentSecureState.IsSecureVoice = true;
                            CurrentSecureState.TxRate = SecureRate_Type.csr_1200;
                            CurrentSecureState.VoiceEncryptor = SecureEncryptor_Type.pke;
                        }
                        break;

                    case 3:
                        { // 2.4kbit
                            if (!CurrentSecureState.IsSecureVoice)
                            {
                                SetSecureMode("toggle");
                            }
                            SetSecureMode("rate 2k4");
                            CurrentSecureState.IsSecureVoice = true;
                            CurrentSecureState.TxRate = SecureRate_Type.csr_2400;
                            CurrentSecureState.VoiceEncryptor = SecureEncryptor_Type.pke;
                        }
                        break;
                }
                OnPropertyChanged("SSI");
            }
        }

        /// <summary>
        /// Waits the given delay and then runs action on the continuation; -1 waits forever, and
        /// any other negative value makes Task.Delay throw ArgumentOutOfRangeException.
        /// </summary>
        public async Task ExecuteTask(Action action, int timeoutInMilliseconds)
        {
            await Task.Delay(timeoutInMilliseconds);
           
            action();
        }

        public string CurrentCallerID { get; set; }

        /// <summary>
        /// Sets a flag for hangup, abort, success, user-abort and busy events, which clears
        /// CurrentCall. For other events it shows "EventCode: destination"; for example,
        /// Selective_NoAnswer with destination "105" gives "Selective_NoAnswer: 105". The message
        /// events either mark matching chat lines as sent or reload the chat.
        /// </summary>
        internal void OnCallevent( bradavan.rios.codan.CodanPDU pdu )
        {
            bool bRemoveCallerID = false;
            
            switch( pdu.CallEvent.EventCode )
            {
                case CallEventType.PhoneHangup:
                bRemoveCallerID = true; break;
                case CallEventType.Selective_Abort:
                    CurrentCallerID = "";
                    bRemoveCallerID = true;
                    break;

                case CallEventType.Selective_Incompatible:
                    CurrentCallerID = "";
                    break;
                case CallEventType.Selective_NoAnswer:
                    CurrentCallerID = "";
                    break;
                case CallEventType.Selective_Success:
                    CurrentCallerID = "";
                    bRemoveCallerID = true;
                    break;
                case CallEventType.Selective_UserAbort:
                    CurrentCallerID = "";
                    bRemoveCallerID = true;
                    break;
                case CallEventType.Selective_OutOfRange:
                    CurrentCallerID = "";
                    break;
                case CallEventType.IncomingMessage:
                    {
                        // Every chat line whose text exactly equals a received message item is
                        // marked SendOk, so repeated identical texts are all marked together.
                        foreach( var item in pdu.CallEvent.CallInfo.MsgItems )
                        {
                            Console.WriteLine("CallEvent Message: " + item.Message);
                            if (ChatModel != null)
                            {
                                foreach (var chatMsg in ChatModel.ChatLines)
                                {
                                    if (chatMsg.Text == item.Message)
                                    {
                                        chatMsg.MessageProgress = ChatMessageProgress.SendOk;
                                    }
                                }
                            }
                        }   
                    }
                    break;
                case CallEventType.Selective_BusyReject:
                    CurrentCallerID = "";
                    bRemoveCallerID = true;
                    break;
                // These codes only rebuild the chat from the current call log; the log itself is
                // not reloaded here.
                case CallEventType.MessageOneEventMin:
                case CallEventType.MessageOneEventMax:
                case CallEventType.MessageManyEventMin:
                case CallEventType.MessageManyEventMax:
                    LoadChatLines();
                    break;
                case CallEventType.IncomingCall:
                    break;
                case CallEventType.OutgoingCall:
                     break;
            }
            // Whatever the switch assigned, the caller ID ends as the event's destination address;
            // CallInfo must be non-null for every event code.
            CurrentCallerID = pdu.CallEvent.CallInfo.DstAddress;
            
            if ( bRemoveCallerID )
                 CurrentCall = "";
            else
                CurrentCall = pdu.CallEvent.EventCode.ToString() + ": " + CurrentCallerID;
            Console.WriteLine("CALL: " + CurrentCall);
            OnPropertyChanged("CurrentCall");
            OnPropertyChanged("CurrentCallerID");
        }

        /// <summary>
        /// Replaces the whole log with the radio's entries, converting each Unix timestamp to UTC,
        /// and then rebuilds the chat for the selected contact. SelectedCallLogIndex is left
        /// unchanged.
        /// </summary>
        internal void OnCallLogData(bradavan.rios.codan.CodanPDU pdu)
        {
            mUserCallLog.Clear();
            foreach (CallInfoType info in pdu.CallLog)
            {
                CodanCallLog ccl = new CodanCallLog(info);

                // Time / date stamp
                ccl.CallTimeStamp = FromUnixTime(info.Timestamp);
                mUserCallLog.Add(ccl);
            }
            LoadChatLines();
            OnPropertyChanged("UserCallLog");
        }
        /// <summary>
        /// With no subscriber, the PDU is dropped without any error.
        /// </summary>
        protected void SendPDUCommand(bradavan.rios.codan.CodanPDU pdu)
        {
            if (OnSendPDU != null)
                OnSendPDU(pdu);
        }

        /// <summary>
        /// Can-execute for answering: true only while SelectedContactIndex is within Contacts.
        /// </summary>
        private bool CanCallContact()
        {
            return (SelectedContactIndex >= 0) &&
                (SelectedContactIndex < Contacts.Count);
        }

        /// <summary>
        /// Gives the display name for a call type; any value not listed returns "Undefined.",
        /// including its trailing period.
        /// </summary>
        public static string GetCallTypeName(ContactCallType ct)
        {
            switch (ct)
            {
                case ContactCallType.Selective: return "Selective";
                case ContactCallType.ChannelTest: return "ChannelTest";
                case ContactCallType.Message: return "Message";
                case ContactCallType.GetPosition: return "GetPosition";
                case ContactCallType.SendPosition: return "SendPosition";
                case ContactCallType.Phone: return "Phone";
                case ContactCallType.Sms: return "Sms";
                case ContactCallType.Email: return "Email";
                case ContactCallType.GetStatus: return "GetStatus";
                case ContactCallType.Emergency: return "Emergency";
                case ContactCallType.RfdsEmergency: return "RfdsEmergency";
                case ContactCallType.MarineEmergency: return "MarineEmergency";
                case ContactCallType.AleSounding: return "AleSounding";
                case ContactCallType.PhoneHangup: return "PhoneHangup";
                case ContactCallType.SiteInfo: return "SiteInfo";
                case ContactCallType.WebMessage: return "WebMessage";
                case ContactCallType.GlobalMessage: return "GlobalMessage";
                case ContactCallType.TODBroadcast: return "TODBroadcast";
                case ContactCallType.TODRequest: return "TODRequest";
                case ContactCallType.HfSms: return "HfSms";
                case ContactCallType.VoiceMessage: return "VoiceMessage";
            }
            return "Undefined.";
        }

        /// <summary>
        /// Adds whole seconds to the UTC epoch; for example, 3600 gives one hour after it, with
        /// Kind Utc. Values outside DateTime's range throw ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            return epoch.AddSeconds(unixTime);
        }

        /// <summary>
        /// Debug events shown in the event viewer, appended by AddEvent and emptied by ClearEvents.
        /// </summary>
        public ObservableCollection<CodanDebugEvent> EventLog { get { return mPortEvents; } }

        internal void ClearEvents()
        {
            Console.WriteLine("ClearEvents button clicked");
            EventLog.Clear();
        }

        /// <summary>
        /// Appends the event to the debug list and raises EventLog; evt must be non-null.
        /// </summary>
        internal void AddEvent(string evt)
        {
            Console.WriteLine("Codan Event: " + evt.ToString());
            mPortEvents.Add(new CodanDebugEvent(evt));
            OnPropertyChanged("EventLog");
        }

        /// <summary>
        /// Recomputes the mode text and display flags from RadioState first, so that
        /// TransceiverMode, CurrentChannel and CurrentMuteState are current before their
        /// notifications go out. RadioState must be non-null.
        /// </summary>
        internal void RadioStateChanged()
        {
            SetDisplayOptionsForMode(RadioState.TransceiverMode);

            OnPropertyChanged("SecureStateImage");
            OnPropertyChanged("SecureStateText");

            OnPropertyChanged("DisplayText1");
            OnPropertyChanged("DisplayText2");
            OnPropertyChanged("SignalStrength");
            OnPropertyChanged("MessageType");

            OnPropertyChanged("RadioState");
            OnPropertyChanged("CodanConnected");
            OnPropertyChanged("TransceiverMode");
            OnPropertyChanged("CurrentChannel");
            OnPropertyChanged("CurrentMuteState");
            OnPropertyChanged("CurrentSecureState");
            OnPropertyChanged("ScanButtonText");
            OnPropertyChanged("ChannelStateLabel");
        }

        /// <summary>
        /// Set only by SetDisplayOptionsForMode, which resets all of them to false before choosing
        /// per mode.
        /// </summary>
        public bool DisplayCurrentChan { get; private set; } = false;
        public bool DisplayRxFreq { get; private set; } = false;
        public bool DisplayCurrentMode { get; private set; } = false;
        public bool DisplayOtherState { get; private set; } = false;
        public bool MuteReadOnly { get; private set; } = false;
        public string TransceiverMode { get; private set; }

        /// <summary>
        /// Builds the channel text and mode text and decides which parts of the display are
        /// visible. Frequencies are divided by one million and formatted with invariant grouping
        /// and three decimals; for example, 12345000 gives "12.345". Channel and free-tune modes
        /// show their details, while abandon, service and unknown modes leave every flag false.
        /// </summary>
        private void SetDisplayOptionsForMode(CodanTransceiverMode mode)
        {
            string txfreq = ((float)(RadioState.currentChannelRxFreq / 1000000.0f)).ToString("0,0.000", CultureInfo.InvariantCulture);
            string rxfreq = ((float)(RadioState.currentChannelRxFreq / 1000000.0f)).ToString("0,0.000", CultureInfo.InvariantCulture);
            CurrentChannel = $"{RadioState.currentChannelName} : Tx {txfreq} Rx {rxfreq} ";
            DisplayCurrentChan = false;
            DisplayRxFreq = false;
            DisplayCurrentMode = false;
            DisplayOtherState = false;
            MuteReadOnly = false;
            // Copies the mute text stored by OnMuteStateChanged, so it survives the reset of the
            // display.
            CurrentMuteState = RadioState.MuteState;

            switch (mode)
            {
                case CodanTransceiverMode.Channel:
                    TransceiverMode = "Channel mode";
                    DisplayCurrentChan = true;
                    DisplayCurrentMode = true;
                    DisplayOtherState  = true;

                    if (RadioState != null)
                    {
                        TransceiverMode = TransceiverMode + " ( " + RadioState.currentChannelName + " )";
                    }

                    break;
                case CodanTransceiverMode.FreeTune:
                    TransceiverMode = "Free-tune mode";
                    DisplayRxFreq = true;
                    DisplayCurrentMode = true;
                    DisplayOtherState = true;
                    break;
                case CodanTransceiverMode.Abandon:
                    TransceiverMode = "Abandon mode";
                    break;
                // Scanning hides the channel unless the paused flag is set; while unpaused, mute
                // is read-only. For example, flags with paused and voice detected give "Scanning -
                // Paused (Voice Detected)" and show the channel, and the service-provider flag
                // appends its own note first.
                case CodanTransceiverMode.Scanning:
                    TransceiverMode = "Scanning";
                    uint flgs = RadioState.ScanFlags;
                    if ((flgs & (uint)CodanScanFlags.ServiceProviderCall) != 0)
                    {
                        TransceiverMode = TransceiverMode + " - Call Service Provider activity detected";
                    }
                    DisplayCurrentChan = false;
                    DisplayCurrentMode = false;
                    DisplayOtherState = false;

                    if ((flgs & (uint)CodanScanFlags.ScanStatePaused ) == 0)
                    {
                        MuteReadOnly = true;
                    }
                    else
                    {
                        TransceiverMode = TransceiverMode + " - Paused";
                        if ((flgs & (uint)CodanScanFlags.CallInProgress ) != 0)
                        {
                            TransceiverMode = TransceiverMode + " (In call)";
                        }
                        if ((flgs & (uint)CodanScanFlags.VoiceDetected) != 0)
                        {
                            TransceiverMode = TransceiverMode + " (Voice Detected)";
                        }
                        DisplayCurrentChan = true;
                        DisplayCurrentMode = true;
                        
                    }
                    DisplayOtherState = true;
                    break;

                case CodanTransceiverMode.Service:
                    TransceiverMode = "Service mode";
                    break;
                case CodanTransceiverMode.noMode:
                    TransceiverMode = "(unknown)";
                    break;
            }
        }

        public ObservableCollection<CodanCallLog> UserCallLog
        {
            get { return mUserCallLog; }
        }
        public ObservableCollection<CodanContact> Contacts
        {
            get
            {
                return mContacts;
            }
        }

        /// <summary>
        /// Replaces all contacts with new wrappers that start light gray. Index is not assigned,
        /// and SelectedContactIndex is kept, so it may now point at a different contact or past the
        /// end.
        /// </summary>
        internal void SetContacts(List<ContactItemType> contactCalls)
        {
            mContacts.Clear();
            foreach (var a in contactCalls)
            {
                CodanContact contact = new CodanContact(a);
                mContacts.Add(contact);
            }
            OnPropertyChanged("Contacts");
        }

        /// <summary>
        /// Wraps a radio contact record with a highlight brush that the contact and call log lists
        /// bind to through ContactItemColor.
        /// </summary>
        public class CodanContact : ViewModelBase
        {
            public ContactItemType Contact;
            private Brush mContactItemColor;
            /// <summary>
            /// Builds a contact with only an alias and CallType set to Selective; its address stays
            /// unset until the caller assigns it.
            /// </summary>
            public CodanContact(string alias, ContactCallType type)
            {
                Contact = new ContactItemType();
                Contact.Alias = alias;
                Contact.CallType = ContactCallType.Selective;
                ContactItemColor = Brushes.LightGray;
            }

            public CodanContact(ContactItemType contcall)
            {
                Contact = contcall;
                ContactItemColor = Brushes.LightGray;
            }

            /// <summary>
            /// Returns the contact's address, not its alias; chat rooms and the chat prefix filter
            /// use this value as the contact's name.
            /// </summary>
            public string Name { 
                get 
                {
                    if (Contact == null)
                        return "Undefined";
                    return Contact.Address;
                } 
            }
            public string CallTypeName {
                get
                {
                    if (Contact == null)
                        return "Undefined";
                    return GetCallTypeName(Contact.CallType);
                }
            }
            public int Index { get; internal set; } 
            public Brush ContactItemColor
            {
                get { return mContactItemColor; }
                set { mContactItemColor = value; OnPropertyChanged("ContactItemColor"); }
            }
        }

        /// <summary>
        /// Wraps one debug line; ToString returns the raw text, which is what a list shows for each
        /// item.
        /// </summary>
        public class CodanDebugEvent
        {
            private string msg;
            public CodanDebugEvent(string s) { msg = s; }

            public override string ToString()
            {
                return msg;
            }
        }
    }
}
