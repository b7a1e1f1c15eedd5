using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Moves the files of one request over HTTP: the sender uploads each file once, a recipient
    /// downloads the transfers addressed to it into the user's transfer folder. Every transfer
    /// handled is reported to the server with its new state.
    /// </summary>
    public class FTS_Task2
    {
        private FTSManager mFTSManager;
        private IE_TransRequest mWorkSet;

        public FTS_Task2(FTSManager ftsManager, IE_TransRequest ws)
        {
            mFTSManager = ftsManager;
            mWorkSet = ws;
        }

        public void Run()
        {
            List<Guid> uploaded = new List<Guid>();
            foreach (IE_Transfer t in mWorkSet.Transfers)
            {
                if (mWorkSet.SenderID == mFTSManager.MyAssetID)
                {
                    if (uploaded.Contains(t.FileId))
                    {
                        continue;
                    }
                    uploaded.Add(t.FileId);
                    Move(t, true);
                }
                else if (t.RecipientID == mFTSManager.MyAssetID)
                {
                    Move(t, false);
                }
            }
        }

        private void Move(IE_Transfer t, bool upload)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    if (upload)
                    {
                        wc.UploadData(mFTSManager.GetFileUploadURL(t), "POST", File.ReadAllBytes(t.File.FileName));
                        t.TranState = FTS_TRANS_STATUS.READY;
                    }
                    else
                    {
                        string dir = mFTSManager.GetUserHomeDir();
                        Directory.CreateDirectory(dir);
                        wc.DownloadFile(mFTSManager.GetFileDownloadURL(t), Path.Combine(dir, t.FileName));
                        t.TranState = FTS_TRANS_STATUS.DELIVERED;
                        t.BytesTransfered = t.File.FileSize;
                    }
                }
                mFTSManager.LogMessage(String.Format("{0} {1} done", upload ? "Upload" : "Download", t.FileName));
            }
            catch (Exception ex)
            {
                t.TranState = FTS_TRANS_STATUS.ERROR;
                mFTSManager.LogMessage(String.Format("{0} {1} failed: {2}", upload ? "Upload" : "Download", t.FileName, ex.Message));
            }
            mFTSManager.NotifyStatusChanged(t);
        }
    }
}
