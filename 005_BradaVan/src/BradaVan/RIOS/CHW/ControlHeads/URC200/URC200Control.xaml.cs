/*
 * Drives a URC 200 control head. An incoming state message is decoded into a URC200State, which
 * replaces the view model's state. A change notification for RadioState then lets the bound view
 * refresh. Button and dial handlers send outgoing messages; each carries a URC200PDU code as four
 * bytes, and the frequency handlers send a code plus text. Reset clears the shown state before it
 * asks for a reboot.
 */
using System;
using System.Windows.Controls;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using System.Windows.Input;
using BradaVan.RIOS.CHWCommon.RSCP;
using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.URC200
{
	/// <summary>
	/// Interaction logic for URC200Control.xaml
	/// </summary>
	public partial class URC200 : ControlHeadUserControlBase
	{
        /// <summary>
        /// Constant providing the LOID value of the URC 200.
        /// </summary>
        public override LOID LOID { get { return LOID.T801; } }

		/// <summary>
		/// The View Model for this radio.
		/// </summary>
		public URC200ViewModel VM
		{ get; private set; }

		/// <summary>
		/// Creates an instance of the dispatcher UI
		/// </summary>
		public URC200()
		{
			InitializeComponent();
            // The view model is created after InitializeComponent and then assigned as
            // DataContext, so the XAML bindings resolve against it.
            VM = new URC200ViewModel();
            this.DataContext = null;
            this.DataContext = VM;
		}
        public override void OnProcessLOMessage(byte[] messageData)
        {
            // Only the state command is handled; any other command code falls through and the
            // message is ignored.
            switch (GetCommandCode(messageData))
            {
                case (int)URC200LOCommand.URC200_STATE: URC200State radioState = new URC200State(); 
                    // The payload is decoded from offset 4 onward, so the first four bytes of
                    // messageData are skipped and the length is reduced by the same four.
                    radioState.Decode(URC200PDU.State, messageData, 4, messageData.Length-4);
                    ProcessNewState(radioState);
                        break;
            }
        }
        private void btnModulation_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each button sends only the PDU code, converted to four bytes, with no further
            // payload.
            SendLOMessage(CommonConversion.Int32ToBytes((int)URC200PDU.SwitchModulation));
        }
        private void btnRFOutputPower_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SendLOMessage(CommonConversion.Int32ToBytes((int)URC200PDU.SwitchRFOutput));
        }
        private void btnEncryption_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SendLOMessage(CommonConversion.Int32ToBytes((int)URC200PDU.SwitchTEK));
        }
        private void mulChannel_LeftClick(object sender, EventArgs e)
        {
            SendLOMessage(CommonConversion.Int32ToBytes((int)URC200PDU.SwitchChannelUp));
        }
        private void mulChannel_RightClick(object sender, EventArgs e)
        {
           SendLOMessage(CommonConversion.Int32ToBytes((int)URC200PDU.SwitchChannelDown));              
        }
        private void btnRXFreq_DoneEditing(object sender, EventArgs e)
        {
            // Dots are stripped before sending, so a field reading 30.025 goes out as the text
            // 30025.
            SendLOTextMessage((UInt32)URC200PDU.ChangeRxFrequency, btnRXFreq.Text.Replace(".",""));
        }
        private void btnTXFreq_DoneEditing(object sender, EventArgs e)
        {
            SendLOTextMessage((UInt32)URC200PDU.ChangeTxFrequency, btnTXFreq.Text.Replace(".",""));
        }
        private void ProcessNewState(URC200State st)
        {
            // Assigning the property raises nothing by itself; RadioStateChanged must follow so
            // the bindings re-read RadioState.
            VM.RadioState = st;
            VM.RadioStateChanged();
        }

        private void btnReset_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The display is reset to a default state locally before the reboot command goes out,
            // without waiting for any reply.
            ProcessNewState(new URC200State()); 
            SendLOBasicCommand((int)BasicLOPDU.LO_BASIC_COMMAND_LO_REBOOT);
        }
    }
}
