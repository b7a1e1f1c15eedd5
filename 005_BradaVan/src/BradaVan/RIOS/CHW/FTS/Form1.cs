using System;
using System.Windows.Forms;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Log window of the file transfer manager: shows every line it logs. Closing only hides it.
    /// </summary>
    public class Form1 : Form
    {
        public TextBox txtLog = new TextBox();

        public Form1(FTSManager ftsManager)
        {
            Text = "File Transfer Log";
            Width = 600;
            Height = 400;
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Vertical;
            txtLog.Dock = DockStyle.Fill;
            Controls.Add(txtLog);
            ftsManager.OnLogMessage += AddLine;
            FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void AddLine(string s)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddLine), s);
                return;
            }
            txtLog.AppendText(DateTime.Now.ToString("HH:mm:ss ") + s + Environment.NewLine);
        }
    }
}
