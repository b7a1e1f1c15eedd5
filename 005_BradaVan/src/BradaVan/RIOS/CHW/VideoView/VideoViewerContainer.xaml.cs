/*
 * Hosts a WinForms VideoViewer inside a WPF window and keeps its cameras in step with the asset
 * lists and commands that arrive for one media session. UpdateCameras shows each listed asset and
 * drops cameras no longer listed. MediaSessionCommand and UpdateCameras share mPendingRecordings,
 * so a recording can be set up on one path and started on the other. Closing the window is refused
 * while a camera records; otherwise it sends Disconnect and removes all cameras. The buttons start
 * further session commands, open playback search, change layout, toggle the log and open the video
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BradaVan.RIOS.CHWCommon.RSCP;
using System.IO;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.VideoView
{
    public partial class VideoViewerContainer : Window
    {
        private VideoViewer mVideoViewer = null;
        private RSCPClient mRscpClient = null;
        private Guid mSessionGuid;
        private int mVideoReconnect = 0;
        private string mVideoFolder = null;
        private IAssetRepository m_allAssets;
        private bool SSLMode;
        private IDBVideoBase mDBVideo;

        public Guid SessionGuid
        {
            get { return mSessionGuid; }
        }

        public uint MaxFrameRate { get; set; }

        /// <summary>
        /// If the video folder cannot be created, a message is shown but construction goes on, so
        /// the viewer is still built with that folder path.
        /// </summary>
        public VideoViewerContainer(Guid sessionGuid, RSCPClient rscpClient, string videoFolder, int videoReconnect, IAssetRepository allAssets,  bool useSSL, IDBVideoBase dbVideo)
        {
            InitializeComponent();

            mDBVideo = dbVideo;

            m_allAssets = allAssets;
            SSLMode = useSSL;
            mVideoReconnect = videoReconnect;
            mSessionGuid = sessionGuid;
            mRscpClient = rscpClient;
            mVideoFolder = videoFolder;

            try
            {
                if (!Directory.Exists(mVideoFolder))
                    Directory.CreateDirectory(mVideoFolder);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to create video folder (" + e.Message + ")");
            }

            // The WinForms VideoViewer is placed in a WindowsFormsHost so it can sit in the WPF
            // gridMain, with a 40-unit strip left free at the top.
            System.Windows.Forms.Integration.WindowsFormsHost videoViewer = new System.Windows.Forms.Integration.WindowsFormsHost();

            mVideoViewer = new VideoViewer(rscpClient, mSessionGuid, allAssets, mVideoFolder, mDBVideo);

            videoViewer.Child = mVideoViewer;
            videoViewer.Margin = new Thickness(0, 40, 0, 0);


            gridMain.Children.Add(videoViewer);
        }

        private string ls = "VideoViewerContainer";
        public bool ExistCamera(uint assetId)
        {
            return mVideoViewer.ExistCamera(assetId);
        }

        /// <summary>
        /// Picks the URL by the asset's video format and returns an empty string for any other
        /// format. Adding "s" gives https or rtsps in SSL mode. The path segment uses only the low
        /// 16 bits of this client's own CPPID, so CPPID 0x12345 gives port9029. Only the MJPEG URL
        /// carries the session guid and camera id; the H264 format string uses just the scheme,
        /// host and port segment.
        /// </summary>
        private string buildAssetCamUrl(Guid sessionGuid, Asset a)
        {
            string camUrl = "";

            CHWCommon.Sites.Site site = CHWCommon.Sites.AllSites.LogonSite;
            string sslMode = "";
            if (SSLMode)
                sslMode = "s";

            switch (a.GetVideoFormat())
            {
                case ENumMediaBlockType.VideoMjpeg:
                    camUrl = string.Format("http{0}://{1}:5916/port{2}/mjpegserver/{3}/{4}", sslMode, site.ResolveIP(), m_allAssets.MyAssetID.CPPID & 0xFFFF, sessionGuid.ToString(), a.AssetID.CPPID);
                    break;
                case ENumMediaBlockType.VideoH264:
                    camUrl = string.Format("rtsp{0}://{1}:5916/port{2}/rtspserver/{3}/h264", sslMode, site.ResolveIP(), m_allAssets.MyAssetID.CPPID & 0xFFFF, a.AssetID.CPPID , MaxFrameRate);
                    break;
            }

            return camUrl;
        }

        /// <summary>
        /// Whatever is left in oldList after the loop was on screen but not in assetList, so it is
        /// removed at the end. A duplicate id finds nothing left in oldList the second time and is
        /// shown again.
        /// </summary>
        public void UpdateCameras(Guid sessionGuid, uint[] assetList)
        {
            List<uint> newList = new List<uint>();
            List<uint> oldList = mVideoViewer.GetCameraList();

            for (int i = 0; i < assetList.Length; i++)
            {
                // An exception for one asset is logged and the loop goes on to the next. Its id
                // has already been taken out of oldList by then, so an old camera that fails here
                // is not removed either.
                try
                {
                    uint assetID = assetList[i];

                    newList.Add(assetID);

                    AssetID aID = new AssetID(assetID);
                    Asset a;
                    m_allAssets.TryGetAsset(aID, out a);

                    for (int j = 0; j < oldList.Count; j++)
                    {
                        if (oldList[j] == assetID)
                        {
                            oldList.RemoveAt(j);
                            break;
                        }
                    }

                    string camUrl;
                    string camName;

					string decoder = "none";

                    camUrl = buildAssetCamUrl(sessionGuid, a);
                    camName = a.GetVideoSourceName();

                    // A recording asked for before the camera was shown starts once it is shown.
                    bool pending = false;
                    // The pending entry is removed before ShowCamera, so a later UpdateCameras
                    // with the same asset does not start the recording again.
                    for (int j = 0; j < mPendingRecordings.Count; j++)
                        if (mPendingRecordings[j] == assetID)
                        {
                            mPendingRecordings.RemoveAt(j);
                            pending = true;
                            break;
                        }

                    mVideoViewer.ShowCamera(assetID, camUrl, camName, mVideoReconnect, decoder);
                    if (pending)
                        mVideoViewer.StartRecording(assetID);
                    // Lets the WinForms message loop run between cameras so the window keeps
                    // drawing while a long list is shown.
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception e)
                {
                    Global.Tools.Log.WriteException(ls, e);
                }
            }

            for (int i = 0; i < oldList.Count; i++)
            {
                mVideoViewer.RemoveCamera(oldList[i]);
            }
        }

        public void MediaSessionCommand(uint commandCode, uint assetID)
        {
            switch ((VideoViewerRemoteCommand)commandCode)
            {
                case VideoViewerRemoteCommand.StartRecording:
                    // An asset with no view yet is remembered as pending until UpdateCameras shows it.
                    if (mVideoViewer.StartRecording(assetID))
                    {
                        mPendingRecordings.Add(assetID);
                    }
                    break;

                case VideoViewerRemoteCommand.StopRecording:
                    mVideoViewer.StopRecording(assetID);
                    break;
            }
        }

        /// <summary>
        /// Drops every double quote, finds "/key:", takes the text after it and cuts that text at
        /// the next " /". For data `/a:1 /b:"x y"` and key b, the quote-free text is "/a:1 /b:x y"
        /// and the result is "x y". An absent key gives "".
        /// </summary>
        private string ReadParam(string data, string key)
        {
            data = data.Replace("\"", "");
            string v = "";

            int i = data.IndexOf("/" + key + ":");
            int j = 0;
            if (i >= 0)
            {
                v = data.Substring(i + key.Length + 2, data.Length - i - key.Length - 2);
                j = v.IndexOf(" /");
                if (j >= 0)
                    v = v.Substring(0, j);
            }
            return v;
        }

        private void btnAddAsset_Click(object sender, RoutedEventArgs e)
        {
            mRscpClient.Send_MediaSessionCommand(mSessionGuid, (uint)VideoViewerRemoteCommand.AddAsset, 0);
        }

        /// <summary>
        /// Setting e.Cancel keeps the window open. The Disconnect and camera removal run only on a
        /// close that is allowed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!mVideoViewer.CanClose())
            {
                MessageBox.Show("You can't close this window while you have cameras that are currently recording.", "VideoViewer", MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
                return;
            }

            mRscpClient.Send_MediaSessionCommand(mSessionGuid, (uint)VideoViewerRemoteCommand.Disconnect, 0);

            mVideoViewer.RemoveCameras();
        }

        private void buttonPlayback_Click(object sender, RoutedEventArgs e)
        {
            if (!mDBVideo.IsConnected())
            {
                MessageBox.Show("You are not connected to a database.", "Video", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The relative path is checked against the process's current directory, not the
            // application folder.
            if (!File.Exists(".\\WPFToolkit.Extended.dll"))
            {
                MessageBox.Show("File WPFToolkit.Extended.dll not found.", "Video",MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            Search s = new Search(mVideoFolder, mDBVideo);
            s.Show();
        }

        private void buttonLayout_Click(object sender, RoutedEventArgs e)
        {
            mVideoViewer.SetLayout( 400 , 300);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Hidden rather than Collapsed, so the button keeps its space in the layout.
            if(mDBVideo.IsConnected())
                buttonPlayback.Visibility = System.Windows.Visibility.Visible;
            else
                buttonPlayback.Visibility = System.Windows.Visibility.Hidden;

        }

        private void ButtonToggleLog_Click(object sender, RoutedEventArgs e)
        {
            mVideoViewer.ToggleLog();
        }

        private void ButtonVideoFolder_Click(object sender, RoutedEventArgs e)
        {
            if(Directory.Exists( mVideoFolder))
            {
                // Opens the folder through the shell.
                System.Diagnostics.Process.Start(mVideoFolder);
            }
            else
            {
                MessageBox.Show( "Directory Does Not Exist");
            }
        }

        /// <summary>
        /// Asset ids that MediaSessionCommand stored for UpdateCameras to start recording once they
        /// are shown; each id is removed when it is used.
        /// </summary>
        private List<uint> mPendingRecordings = new List<uint>();
    }
}
