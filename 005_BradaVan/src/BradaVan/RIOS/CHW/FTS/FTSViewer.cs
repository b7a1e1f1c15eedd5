using System;
using System.Windows.Forms;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Shows one request: sender, files and the state of each transfer; Download fetches the
    /// files addressed to this client.
    /// </summary>
    public class FTSViewer : Form
    {
        private FTSManager mFTSManager;
        private IAssetRepository mAllAssets;
        private IE_TransRequest mWorkSet;
        public Label lblFrom = new Label();
        public ListView lvTransfers = new ListView();
        public Button btnDownload = new Button();

        public delegate void DOnFTSViewerClosed(FTSViewer v);
        public event DOnFTSViewerClosed OnFTSViewerClosed;

        public FTSViewer(FTSManager ftsManager, IAssetRepository allAssets)
        {
            mFTSManager = ftsManager;
            mAllAssets = allAssets;
            Text = "File Transfer";
            Width = 560;
            Height = 320;
            lblFrom.Dock = DockStyle.Top;
            lvTransfers.Dock = DockStyle.Fill;
            lvTransfers.View = View.Details;
            lvTransfers.Columns.Add("File", 200);
            lvTransfers.Columns.Add("Recipient", 120);
            lvTransfers.Columns.Add("State", 90);
            lvTransfers.Columns.Add("Bytes", 110);
            btnDownload.Text = "Download";
            btnDownload.Dock = DockStyle.Bottom;
            btnDownload.Click += (s, e) => mFTSManager.TransferWorksetFiles(mWorkSet.RequestID);
            Controls.Add(lvTransfers);
            Controls.Add(lblFrom);
            Controls.Add(btnDownload);
            FormClosed += (s, e) => { if (OnFTSViewerClosed != null) OnFTSViewerClosed(this); };
        }

        public IE_TransRequest WorkSet
        {
            get { return mWorkSet; }
            set { mWorkSet = value; RefreshDisplay(); }
        }

        public void RefreshDisplay()
        {
            Text = mWorkSet.Name;
            lblFrom.Text = "From: " + FTSUtils.getAssetDisplayName(mWorkSet.SenderID, mAllAssets) + "   " + mWorkSet.Timestamp + "   " + mWorkSet.Status;
            lvTransfers.Items.Clear();
            foreach (IE_Transfer t in mWorkSet.Transfers)
            {
                lvTransfers.Items.Add(new ListViewItem(new string[] {
                    t.FileName, FTSUtils.getAssetDisplayName(t.RecipientID, mAllAssets), t.TranState.ToString(), t.ByteCounts }));
            }
        }
    }
}
