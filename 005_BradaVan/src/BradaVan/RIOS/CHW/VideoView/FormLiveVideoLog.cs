using System;
using System.Windows.Forms;

namespace BradaVan.RIOS.CHW.VideoView
{
    /// <summary>
    /// The live video log: one line per message from the viewer's cameras. Closing it only hides
    /// it, so the viewer's Log button can show it again.
    /// </summary>
    public class FormLiveVideoLog : Form
    {
        private readonly TextBox textBoxLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public FormLiveVideoLog()
        {
            Text = "Live Video Log";
            Width = 600;
            Height = 300;
            Controls.Add(textBoxLog);
        }

        public void AddLog(string message)
        {
            textBoxLog.AppendText(DateTime.Now.ToString("HH:mm:ss") + " " + message + Environment.NewLine);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
