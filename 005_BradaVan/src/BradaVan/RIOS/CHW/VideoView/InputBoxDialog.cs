using System.Windows.Forms;

namespace BradaVan.RIOS.CHW.VideoView
{
    /// <summary>
    /// A prompt with one text line and OK/Cancel, as Utils.InputBox shows it.
    /// </summary>
    public class InputBoxDialog : Form
    {
        private readonly Label labelPrompt = new Label { Left = 10, Top = 10, Width = 300 };
        private readonly TextBox textBoxInput = new TextBox { Left = 10, Top = 35, Width = 300 };

        public InputBoxDialog()
        {
            Button ok = new Button { Text = "OK", Left = 150, Top = 65, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 235, Top = 65, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { labelPrompt, textBoxInput, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 100);
        }

        public string FormPrompt { get { return labelPrompt.Text; } set { labelPrompt.Text = value; } }
        public string FormCaption { get { return Text; } set { Text = value; } }
        public string DefaultValue { get { return textBoxInput.Text; } set { textBoxInput.Text = value; } }
        public string InputResponse { get { return textBoxInput.Text; } }
    }
}
