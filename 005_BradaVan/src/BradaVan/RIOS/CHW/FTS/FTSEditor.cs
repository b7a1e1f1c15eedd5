using System;
using System.Windows.Forms;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Editor of a new send-files request: the operator adds files and sends or cancels it.
    /// After the server's ack the files are uploaded and the editor closes.
    /// </summary>
    public class FTSEditor : Form
    {
        private FTSManager mFTSManager;
        private IE_TransRequest mWorkSet;
        public Label lblTo = new Label();
        public ListBox lstFiles = new ListBox();
        public Button btnAdd = new Button();
        public Button btnSend = new Button();
        public Button btnCancel = new Button();

        public event FormClosedEventHandler OnFTSEditorClosed;

        public FTSEditor(FTSManager ftsManager)
        {
            mFTSManager = ftsManager;
            Text = "Send Files";
            Width = 480;
            Height = 320;
            lblTo.Dock = DockStyle.Top;
            lstFiles.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            btnAdd.Text = "Add Files...";
            btnSend.Text = "Send";
            btnCancel.Text = "Cancel";
            btnAdd.Click += (s, e) => AddFiles();
            btnSend.Click += (s, e) => Send();
            btnCancel.Click += (s, e) => mFTSManager.UploadForm_OnFinishedEditing(this, false);
            buttons.Controls.AddRange(new Control[] { btnAdd, btnSend, btnCancel });
            Controls.Add(lstFiles);
            Controls.Add(lblTo);
            Controls.Add(buttons);
            FormClosed += (s, e) => { if (OnFTSEditorClosed != null) OnFTSEditorClosed(this, e); };
        }

        public IE_TransRequest WorkSet
        {
            get { return mWorkSet; }
            set
            {
                mWorkSet = value;
                string to = "To:";
                foreach (var a in mWorkSet.Destinations.Assets)
                {
                    to += " " + FTSUtils.getAssetDisplayName(a.AssetID.CPPID, mFTSManager.m_AllAssets);
                }
                lblTo.Text = to;
                lstFiles.Items.Clear();
                foreach (IE_File f in mWorkSet.Files)
                {
                    lstFiles.Items.Add(f.FileName);
                }
            }
        }

        private void AddFiles()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string fname in dlg.FileNames)
                    {
                        AddFile(fname);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a file with one transfer for each recipient; a file that cannot be read is reported.
        /// </summary>
        public void AddFile(string fname)
        {
            try
            {
                IE_File f = mWorkSet.AddFile(fname);
                mWorkSet.CreateTransfersForFile(f);
                lstFiles.Items.Add(f.FileName);
            }
            catch (Exception ex)
            {
                mFTSManager.LogMessage("Cannot add " + fname + ": " + ex.Message);
                MessageBox.Show(this, ex.Message, "Send Files");
            }
        }

        private void Send()
        {
            if (mWorkSet.Files.Count == 0)
            {
                return;
            }
            btnSend.Enabled = false;
            mFTSManager.UploadForm_OnFinishedEditing(this, true);
        }

        public void OnAckTransfer(Guid reqId)
        {
            if (mWorkSet == null || mWorkSet.RequestID != reqId)
            {
                return;
            }
            mFTSManager.TransferWorksetFiles(reqId);
            Close();
        }
    }
}
