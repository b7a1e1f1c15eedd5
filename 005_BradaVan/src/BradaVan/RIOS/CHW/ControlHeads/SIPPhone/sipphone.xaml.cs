using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PELDATRA.ControlHeads.SIPPhone;
using System.IO;
using bradavan.rios.skyterra;
using System.Windows.Media.Animation;
using PELDATRA;
using System.Windows.Threading;
using BradaVan.RIOS.CHWCommon.ControlHeads;


namespace BradaVan.RIOS.CHW.ControlHeads.SIPPhone
{
    public partial class CHSIPPhone : ControlHeadUserControlBase
    {
        Storyboard RingerAnimation;

        public CHSIPPhone()
        {
            InitializeComponent();
            VM  = new SIPPhoneViewModel();                        

            // Insert code required on object creation below this point.
        }

        public override LOID LOID
        {
            get { return LOID.LO0037_SIPPhone; }
        }

        public override void OnInitialize()
        {            
            // ActualWindow is only available by OnInitialize, not in the constructor, so the view
            // model's window, asset ID and DataContext are set here.
            VM.ActualWindow = this.ActualWindow;
            VM.AssetID      = this.ActualWindow.AssetID;

            this.DataContext = VM;

            // The storyboard targets a name, so it must be bound to tbDisplayLine2 here, before
            // the first Begin; starting it earlier has no target.
            RingerAnimation = (Storyboard)FindResource("RingerAnimation");

            Storyboard.SetTargetName(RingerAnimation.Children[0], tbDisplayLine2.Name);
        }

        public SIPPhoneViewModel VM
        {
            get;
            private set;
        }

        public override void OnProcessLOMessage(byte[] messageData)
        {
            SIPPhoneLOCommand cmdCode = (SIPPhoneLOCommand)GetCommandCode(messageData);

            switch (cmdCode)
            {                 
                case SIPPhoneLOCommand.LO_SIPPhone_STATE:
                    {
                        // This stream reads the payload in place from offset 4, skipping the
                        // 4-byte command code without copying; a message shorter than 4 bytes
                        // throws.
                        MemoryStream tempMem = new MemoryStream(messageData, 4, messageData.Length - 4);            
                        SIPPhoneState state = ProtoBuf.Serializer.Deserialize<bradavan.rios.skyterra.SIPPhoneState>(tempMem);

                        // Change notification is raised before the display lines are updated;
                        // bindings that depend on those lines rely on SetDisplayLine1 and
                        // SetDisplayLine2 to notify again.
                        VM.RadioStateChanged(); 

                        // Each display line is set only when its text differs, so repeated state
                        // messages with the same text raise no change for that line.
                        if(VM.DisplayText1 != state.displayText1)
                            VM.SetDisplayLine1(state.displayText1);

                        if(VM.DisplayText2 != state.displayText2)
                            VM.SetDisplayLine2(state.displayText2);

                        // Called on every state message, so the ringer animation is restarted or
                        // stopped to match the latest ringing flag each time.
                        this.StartFlashTitle(VM.IsPhoneRinging); 
                    }
                    break;
                case SIPPhoneLOCommand.LO_SIPPhone_EVENT:
                    {
                        MemoryStream tempMem = new MemoryStream(messageData, 4, messageData.Length - 4);
                        SIPEventLog sipEventLog = ProtoBuf.Serializer.Deserialize<bradavan.rios.skyterra.SIPEventLog>(tempMem);
                        VM.AddEvent(sipEventLog);
                        break;
                    }
                case SIPPhoneLOCommand.LO_SIPPhone_SESSION_INFO:
                    {
                        MemoryStream tempMem = new MemoryStream(messageData, 4, messageData.Length - 4);
                        SIPSessionInfo sipSessionInfo = ProtoBuf.Serializer.Deserialize<bradavan.rios.skyterra.SIPSessionInfo>(tempMem);
                        VM.UpdateSipPortStatus(sipSessionInfo);
                        break;
                    }
            }
        }
         
        void StartFlashTitle(bool animOn)
        {
            if(animOn)
            {
                // The animation starts from OrangeRed and cycles to yellow and back every half
                // second until stopped.
                tbDisplayLine2.Background = Brushes.OrangeRed;
                RingerAnimation.Begin(); 
            }
            else
            { 
                // Stopping the storyboard releases its hold on Background so the White assignment
                // after it takes effect.
                RingerAnimation.Stop();
                tbDisplayLine2.Background = Brushes.White; 
            }

            // Start flashing icon on main window
            this.ActualWindow.StartFlashTitle(animOn);
        }

        void ProcessNewState()
        {
            VM.RadioStateChanged();               
        }
 
        private void btnReset_MouseClick(object sender, MouseButtonEventArgs e)
        {
            SendLOBasicCommand((uint)LOCommonCmdCode.LO_BASIC_NOOP);
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
              
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        { 
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.ActualWindow.Close();
        }

        private void mulChannel_LeftClick(object sender, EventArgs e)
        {

        }

        private void mulChannel_RightClick(object sender, EventArgs e)
        {

        }

        private void Button_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Button_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The local ringing flag is set before the command is sent, so the panel reflects the
        /// request even before the device answers.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            VM.setRinging(true);
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_RINGER_ON);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            VM.setRinging(false);
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_RINGER_OFF);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_1);
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_2);
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_3);
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_4);
        }               

        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_5);
        }

        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_6);
        }

        private void Button_Click_10(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_7);
        }

        private void Button_Click_11(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_8);
        }

        private void Button_Click_12(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_9);
        }

        private void Button_Click_13(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_STAR);
        }

        private void Button_Click_14(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_0);
        }

        private void Button_Click_15(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_HASH);            
        }

        private void Button_Click_16(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_AT);
        }

        private void Button_Click_17(object sender, RoutedEventArgs e)
        {
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_DOT);
        }

        private void SIPPhoneCtrlHead_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        void TryToBackspace()
        {
            // The delete is sent only when the view model's MessageType equals 50; for any other
            // type this does nothing.
            if (VM.MessageType == 50)
            {
                SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_DELETE_SEND);
            }
        }

        private void BSButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        { 
            SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_DELETE_SEND);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.VM.ShowEventWindow();
        }

        private void SIPPhoneCtrlHead_PreviewKeyDown1(object sender, KeyEventArgs e)
        {
 
        }

        /// <summary>
        /// Keys are read in preview so the digits reach the phone before any focused child control
        /// handles them. Only the top-row digit keys, Back and the period are mapped; numeric
        /// keypad keys send nothing.
        /// </summary>
        private void SIPPhoneCtrlHead_PreviewKeyDown(object sender, KeyEventArgs e)
        {
             
            switch (e.Key)
            {
                case Key.Back:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_DELETE_SEND);
                    break;

                case Key.D0:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_0);
                    break;
                case Key.D1:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_1);
                    break;
                case Key.D2:
                    // Shift+2 sends "@", following the US keyboard layout; other shifted digits
                    // still send the plain digit.
                    if((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_AT);
                    else 
                        SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_2);
                    break;
                case Key.D3:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_3);
                    break;
                case Key.D4:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_4);
                    break;
                case Key.D5:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_5);
                    break;
                case Key.D6:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_6);
                    break;
                case Key.D7:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_7);
                    break;
                case Key.D8:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_8);
                    break;
                case Key.D9:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_9);
                    break;
                case Key.OemPeriod:
                    SendLOBasicCommand((uint)SIPPhoneLOCommand.LO_SIPPhone_PRESS_DOT);
                    break;
            }
        }

        private void BtnPTT_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Push-to-talk keys the asset on press and unkeys on release; if the release happens off
        /// the button the up event may not arrive and the asset stays keyed.
        /// </summary>
        private void BtnPTT_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            VM.PTTAsset(true);
        }
        
        private void BtnPTT_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            VM.PTTAsset(false);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Console.WriteLine(string.Format("DialString: {0}", VM.DisplayText1));
        }
    }

    // Declare an Event
    public class MyEllipse : Button
    {
        /// <summary>
        /// The routed event is registered with CHSIPPhone as owner type; a second registration of
        /// the same name and owner would throw at type initialisation.
        /// </summary>
        public static readonly RoutedEvent TapEvent = EventManager.RegisterRoutedEvent(
            "Tap",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(CHSIPPhone));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Tap
        {
            add { this.AddHandler(TapEvent, value); }
            remove { this.RemoveHandler(TapEvent, value); }
        }

        // This method raises the Tap event
        void RaiseTapEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(MyEllipse.TapEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
