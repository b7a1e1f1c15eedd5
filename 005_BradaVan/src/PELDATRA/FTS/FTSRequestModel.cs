using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon.Assets;
using bradavan.rios.fts;
using Microsoft.Win32;

namespace PELDATRA.FTS
{
    /// <summary>
    /// One bundle in its own window: its files and recipients; a new bundle gets files added and
    /// is sent to the server over the file transfer connection.
    /// </summary>
    public class FTSRequestModel : FTSv2BaseModel
    {
        private IAssetRepository m_allAssets;
        private Window mWin;

        public PB_TransRequest Request { get; private set; }
        public Notification_Message Notification { get; private set; }
        public ObservableCollection<string> Files { get; private set; }
        public string Recipients { get; private set; }

        public GUIAction AddFileCommand { get; private set; }
        public GUIAction SendCommand { get; private set; }
        public GUIAction CloseCommand { get; private set; }

        public FTSRequestModel(FTSManager ftm, IAssetRepository allAssets) : base(ftm)
        {
            m_allAssets = allAssets;
            Files = new ObservableCollection<string>();
            AddFileCommand = new GUIAction(p => AddFile(), p => IsNew, " Add Files ", "");
            SendCommand = new GUIAction(p => Send(), p => IsNew && Request.Files.Count > 0 && mFTC != null, " Send ", "");
            CloseCommand = new GUIAction(p => mWin.Close(), p => true, " Close ", "");
        }

        private bool IsNew
        {
            get { return Request.Status == PB_REQUEST_STATUS.NEW || Request.Status == PB_REQUEST_STATUS.PB_UNCONFIRMED; }
        }

        public void ShowWorkset(PB_TransRequest req, Notification_Message nm)
        {
            Request = req;
            Notification = nm;
            Files.Clear();
            foreach (PB_File f in req.Files)
            {
                Files.Add(f.FileName);
            }
            Recipients = "To:";
            foreach (var a in req.Destinations.Assets)
            {
                Recipients += " " + FTSUtils.getAssetDisplayName(a.AssetID.CPPID, m_allAssets);
            }
            mWin = new Window { Title = req.Name, Width = 480, Height = 320, DataContext = this, Content = BuildView() };
            mWin.Closed += (s, e) => Stop();
            mWin.Show();
            if (mFTSManager.LogonSite != null)
            {
                Start(mWin, mFTSManager.LogonSite.Site);
            }
        }

        private UIElement BuildView()
        {
            DockPanel dp = new DockPanel();
            TextBlock to = new TextBlock();
            to.SetBinding(TextBlock.TextProperty, "Recipients");
            DockPanel.SetDock(to, Dock.Top);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            DockPanel.SetDock(buttons, Dock.Bottom);
            foreach (string cmd in new[] { "AddFileCommand", "SendCommand", "CloseCommand" })
            {
                Button b = new Button();
                b.SetBinding(Button.CommandProperty, cmd);
                b.SetBinding(Button.ContentProperty, cmd + ".Text");
                buttons.Children.Add(b);
            }
            ListBox files = new ListBox();
            files.SetBinding(ItemsControl.ItemsSourceProperty, "Files");
            dp.Children.Add(to);
            dp.Children.Add(buttons);
            dp.Children.Add(files);
            return dp;
        }

        private void AddFile()
        {
            OpenFileDialog dlg = new OpenFileDialog { Multiselect = true };
            if (dlg.ShowDialog() == true)
            {
                foreach (string fname in dlg.FileNames)
                {
                    PB_File f = Request.AddFile(fname);
                    Request.CreateTransfersForFile(f);
                    Files.Add(f.FileName);
                }
            }
        }

        private void Send()
        {
            FTS_Message msg = new FTS_Message();
            msg.OpCode = FTS_Command.FTC_TRANSFER_REQUEST;
            msg.SenderID = MyAssetId;
            msg.RequestID = Request.RequestID.ToByteArray();
            Request.Status = PB_REQUEST_STATUS.PENDING;
            msg.Bundles.Add(Request.ToPB());
            mFTC.SendFTSMessage(msg);
        }
    }
}
