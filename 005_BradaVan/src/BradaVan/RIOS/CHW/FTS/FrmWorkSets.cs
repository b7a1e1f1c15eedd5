using System;
using System.Windows.Forms;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// The mailbox: every request the manager holds; a double click opens the request, Delete asks the
    /// site to delete the selected one (the list drops it when the site reports it deleted).
    /// </summary>
    public class FrmWorkSets : Form
    {
        private FTSManager mFTSManager;
        private IAssetRepository mAllAssets;
        public ListView lvRequests = new ListView();
        public Button btnDelete = new Button();

        public FrmWorkSets(FTSManager ftsManager, IAssetRepository allAssets)
        {
            mFTSManager = ftsManager;
            mAllAssets = allAssets;
            Text = "File Transfer Mailbox";
            Width = 560;
            Height = 320;
            lvRequests.Dock = DockStyle.Fill;
            lvRequests.View = View.Details;
            lvRequests.FullRowSelect = true;
            lvRequests.Columns.Add("Name", 180);
            lvRequests.Columns.Add("Sender", 110);
            lvRequests.Columns.Add("Date/Time", 120);
            lvRequests.Columns.Add("State", 80);
            lvRequests.Columns.Add("Files", 50);
            lvRequests.DoubleClick += (s, e) =>
            {
                if (lvRequests.SelectedItems.Count > 0)
                {
                    mFTSManager.ShowRequestWindow((Guid)lvRequests.SelectedItems[0].Tag);
                }
            };
            btnDelete.Text = "Delete";
            btnDelete.Dock = DockStyle.Bottom;
            btnDelete.Click += (s, e) =>
            {
                if (lvRequests.SelectedItems.Count > 0)
                {
                    mFTSManager.sendDeleteWorksetRequest((Guid)lvRequests.SelectedItems[0].Tag);
                }
            };
            Controls.Add(lvRequests);
            Controls.Add(btnDelete);
        }

        public void InitViewData()
        {
            refreshGridDisplay();
        }

        public void refreshGridDisplay()
        {
            lvRequests.Items.Clear();
            foreach (IE_TransRequest ws in mFTSManager.WorkSets)
            {
                ListViewItem item = new ListViewItem(new string[] {
                    ws.Name, FTSUtils.getAssetDisplayName(ws.SenderID, mAllAssets), ws.Timestamp, ws.Status.ToString(), ws.FileCount.ToString() });
                item.Tag = ws.RequestID;
                lvRequests.Items.Add(item);
            }
        }
    }
}
