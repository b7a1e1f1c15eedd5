using System.Text;
using System.Windows.Controls;
using BradaVan.RIOS.CHWCommon.RSCP;

namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>
    /// The panel of one kind of control head. LO messages to and from the device start with a
    /// 4-byte command code.
    /// </summary>
    public abstract class ControlHeadUserControlBase : UserControl
    {
        public abstract LOID LOID { get; }

        /// <summary>The window hosting this panel; set before OnInitialize.</summary>
        public ControlHeadCommon ActualWindow { get; internal set; }

        public virtual void OnInitialize()
        {
        }

        public virtual void OnProcessLOMessage(byte[] messageData)
        {
        }

        protected int GetCommandCode(byte[] messageData)
        {
            return CommonConversion.Int32FromBytes(messageData, 0);
        }

        protected void SendLOMessage(byte[] data)
        {
            MsgService.SendLOMessage(data, ActualWindow.AssetID, LOID);
        }

        protected void SendLOBasicCommand(uint commandCode)
        {
            SendLOMessage(CommonConversion.Int32ToBytes(commandCode));
        }

        /// <summary>The command code, then the text in ASCII, NUL-terminated.</summary>
        protected void SendLOTextMessage(uint commandCode, string text)
        {
            byte[] data = new byte[4 + text.Length + 1];
            CommonConversion.Int32ToBytes(commandCode, data, 0);
            Encoding.ASCII.GetBytes(text, 0, text.Length, data, 4);
            SendLOMessage(data);
        }

        /// <summary>The command code, then the bytes as they are (e.g. an encoded protobuf).</summary>
        protected void SendLOBinMessage(uint commandCode, byte[] bytes)
        {
            byte[] data = new byte[4 + bytes.Length];
            CommonConversion.Int32ToBytes(commandCode, data, 0);
            System.Array.Copy(bytes, 0, data, 4, bytes.Length);
            SendLOMessage(data);
        }
    }
}
