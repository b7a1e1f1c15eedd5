using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using BradaVan.RIOS.CHW.ControlHeads;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon;
using System.Windows.Interop;
using System.IO;
using System.Threading;


namespace BradaVan.RIOS.CHW.ControlHeads.RIOSLite
{
    public partial class RIOSLite : ControlHeadUserControlBase
    {

        public IAssetRepository m_allAssets
        {
            get;
            internal set;
        } 


        public RIOSLite()
        {
            InitializeComponent();

            // Insert code required on object creation below this point.
            RIOSLiteVM = new RIOSLiteViewModel();
            // AlertState starts false so the alert label and red marker stay hidden until a state
            // message sets it.
            RIOSLiteVM.AlertState = false; 

            // Setting DataContext to null first forces bindings to re-evaluate even if the same
            // object were assigned again.
            DataContext = null;
            DataContext = RIOSLiteVM;
            
        }

        public override void OnInitialize()
        {
        }

        public override LOID LOID
        {
            get { return LOID.LO0032_RIOSLite; }
        }

        public RIOSLiteViewModel RIOSLiteVM
        {
            get;
            private set;
        }

        public override void OnProcessLOMessage(byte[] messageData)
        {
            RIOSLiteLOCommand cmdCode = (RIOSLiteLOCommand)GetCommandCode(messageData);

            switch (cmdCode)
            {
                case RIOSLiteLOCommand.LO_RIOSLite_STATE:
                    {
                        // The first 4 bytes of every LO message carry the command code read by
                        // GetCommandCode; only the rest is the protobuf payload, so a message
                        // shorter than 4 bytes makes this length negative and throws.
                        byte[] msgDataBuffer = new byte[messageData.Length - 4];
                        Array.Copy(messageData, 4, msgDataBuffer, 0, messageData.Length - 4);

                        MemoryStream tempMem = new MemoryStream(msgDataBuffer);

                        var rlStateUpdate = ProtoBuf.Serializer.Deserialize<bradavan.rios.rioslite.RIOSLiteStats>(tempMem);

                        // Only network_type 1 is shown as WiFi; every other value, including 0
                        // from an empty message, is shown as Mobile.
                        lblNetworkType.Content = rlStateUpdate.network_type == 1 ? "WiFi" : "Mobile";
                        lblBatteryLevel.Content = string.Format("{0:F2} %", rlStateUpdate.battery_power);
                        // signal_strength is shown plus one, so a reported 0 reads as "1 bars" and
                        // 3 reads as "4 bars".
                        lblSignalStrength.Content = string.Format("{0} bars", rlStateUpdate.signal_strength + 1); 
                        lblRoundtripTime.Content = string.Format("{0} ms", rlStateUpdate.roundtrip_time);


                        // The labels above are set directly, but the view model must also be
                        // refreshed so the bound round trip, battery and alert visibility follow
                        // the same update.
                        RIOSLiteVM.RLStatus = rlStateUpdate;
                        RIOSLiteVM.AlertState = rlStateUpdate.alert_state;
                        RIOSLiteVM.RadioStateChanged();

                        

                    }
                    break;

                case RIOSLiteLOCommand.LO_RIOSLite_FCM_RESPONSE:
                    {
                        byte[] msgDataBuffer = new byte[messageData.Length - 4];
                        Array.Copy(messageData, 4, msgDataBuffer, 0, messageData.Length - 4);

                        
                        MemoryStream tempMem = new MemoryStream(msgDataBuffer);

                        var rlPNResponse = ProtoBuf.Serializer.Deserialize<bradavan.rios.rioslite.AppPushNotification>(tempMem);

                        // The reply text to a sent alert is shown in a blocking dialog, so this
                        // handler does not return until the operator dismisses it.
                        MessageBox.Show(rlPNResponse.response);

                    }
                    break;
            }
        }
        
        private void ProcessNewState(bradavan.rios.rioslite.RIOSLiteStats st)
        {
            RIOSLiteVM.RLStatus = st;
            RIOSLiteVM.AlertState = st.alert_state;
            RIOSLiteVM.RadioStateChanged();
            
        }
        
        private void btnReset_MouseClick(object sender, MouseButtonEventArgs e)
        {
            // An all-default stats object blanks the shown state and clears the alert before the
            // no-op command is sent.
            ProcessNewState(new bradavan.rios.rioslite.RIOSLiteStats());
            SendLOBasicCommand((uint)LOCommonCmdCode.LO_BASIC_NOOP);
        }


        private void button3_Click(object sender, RoutedEventArgs e)
        { 
            if (MessageBox.Show("Are you sure you want to send a Remote Wipe Request?", "Confirm Factory Reset", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The PIN is sent as plain text after the command word, so "1234" gives "!.wipe
                // 1234"; an empty PIN box still sends "!.wipe ".
                string cmdStr = string.Format("!.wipe {0}", txtAccessPIN.Text);

                SendLOTextMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_REMOTE_WIPE, cmdStr); 
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Send Text notification
            string pnMsg = string.Format("!.alert {0}", txtGCMessage.Text);

            bradavan.rios.rioslite.AppPushNotification pn = new bradavan.rios.rioslite.AppPushNotification();
            pn.message = pnMsg;
            pn.sender_id = this.ActualWindow.allAssets.MyAssetID.CPPID; 
            // RLStatus is null until the first state message arrives, so sending an alert before
            // then throws here, outside the try block.
            pn.asset_id = RIOSLiteVM.RLStatus.assetID;
            pn.device_id = RIOSLiteVM.RLStatus.device_pn_id;
            pn.device_type = (uint)RIOSLiteVM.RLStatus.device_type; 

            try
            {
                MemoryStream m = new MemoryStream();
                ProtoBuf.Serializer.Serialize(m, pn);
                byte[] bytes = m.ToArray();
                                
                SendLOBinMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_FCM_SEND, bytes);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.ActualWindow.Close();
        }

        private void btnStopTX_Click(object sender, RoutedEventArgs e)
        {
            // Show messagebox
            if (MessageBox.Show("Are you sure you want to suppress Transmissions from this Asset?", "Confirm TX Suppression", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                string toGCM = string.Format("Stop Transmission Now.");
                SendLOTextMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_SUPPRESS_TX, toGCM);
            } 
        }

        private void btnLogoffUser_Click(object sender, RoutedEventArgs e)
        {
            // Show messagebox
            if (MessageBox.Show("Are you sure you want to force logout this user ?", "Confirm Log Out Request", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                string toGCM = string.Format("Log off request from Operator.");
                SendLOTextMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_FORCE_LOGOUT, toGCM);
            }
        }

        private void btnResetConn_Click(object sender, RoutedEventArgs e)
        {
            // Reset connection
            string cmdStr = string.Format("!.resetc", txtAccessPIN.Text);

            SendLOTextMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_GENERIC_CMD, cmdStr);
        }

        private void btnAutoLogon_Click(object sender, RoutedEventArgs e)
        {
            string cmdStr = string.Format("!.autologon", txtAccessPIN.Text);

            SendLOTextMessage((uint)RIOSLiteLOCommand.LO_RIOSLite_GENERIC_CMD, cmdStr);
        }

        private void label19_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Threading.Timer timer = null;

            // The alert is cleared only 3 seconds after the press; the period of -1 ms makes the
            // timer fire once. The callback runs on a thread-pool thread, not the UI thread, and
            // disposes its own timer, so the local must be assigned before it can fire.
            timer = new System.Threading.Timer((object state) =>
            {
                ClearAlert();

                timer.Dispose();
            }, null, TimeSpan.FromSeconds(3), TimeSpan.FromMilliseconds(-1));
 
        }

        private void label19_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void ClearAlert()
        {
            SendLOBasicCommand((uint)RIOSLiteLOCommand.LO_RIOSLite_CLEAR_ALERT);
        }
    }

    // Declare an Event
    public class MyEllipse : Button
    {
        /// <summary>
        /// The routed event is registered with RIOSLite as owner type; a second registration of the
        /// same name and owner would throw at type initialisation.
        /// </summary>
        public static readonly RoutedEvent TapEvent = EventManager.RegisterRoutedEvent(
            "Tap",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(RIOSLite));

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
