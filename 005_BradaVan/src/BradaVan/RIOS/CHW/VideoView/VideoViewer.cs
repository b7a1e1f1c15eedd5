/*
 * Hosts one video view per asset id in a scrolling flow panel and lets callers add, remove, list,
 * record and resize those views by asset id. Every operation finds views by scanning the panel's
 * children in order and treating each child as a VLC view. ShowCamera creates a view, hooks its
 * log event, adds it to the panel and connects it. Log lines from the views get an asset header
 * and go to a separate log window on the UI thread. Recording and delete handlers send media
 * session commands for the session given at construction.
 */
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.RSCP;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vlc.DotNet.Forms;

namespace BradaVan.RIOS.CHW.VideoView
{
    public partial class VideoViewer : UserControl
    {
        /// <summary>
        /// Log window created once per viewer; ToggleLog shows or hides it and RemoveCameras hides
        /// it.
        /// </summary>
        FormLiveVideoLog _formLog;

        /// <summary>
        /// Folder passed to every view's Connect call.
        /// </summary>
        string _videoFolder;
        IDBVideoBase mDBVideo;
        /// <summary>
        /// Construccion e inicializacion
        /// </summary>
        public VideoViewer( RSCPClient rscpClient, Guid sessionGuid, IAssetRepository allAssets, string videoFolder, IDBVideoBase dbVideo )
        {
            // Must run first, because the panel every other method scans is created here.
            InitializeComponent();
            mDBVideo = dbVideo;
            m_allAssets = allAssets;
            _videoFolder = videoFolder;

            m_rscpClient = rscpClient;
            m_sessionGuid = sessionGuid;
            _formLog = new FormLiveVideoLog();
        }

        /// <summary>
        /// Shared with every view ShowCamera creates.
        /// </summary>
        private readonly IAssetRepository m_allAssets;

        /// <summary>
        /// Session and client are used only by the handlers that send media session commands.
        /// </summary>
        private Guid m_sessionGuid;
        private RSCPClient m_rscpClient;

        private void AddLog( string message )
        {
            // Log events can arrive off the UI thread; Invoke runs the call on the control's
            // thread and waits for it to finish.
            if ( InvokeRequired == true )
            {
                Invoke(new Action(() =>
                {
                    _formLog.AddLog( message );
                }));
            }
            else
            {
                _formLog.AddLog( message );
            }

        }

        /// <summary>
        /// Returns false as soon as any view is recording; an empty panel returns true.
        /// </summary>
        public bool CanClose()
        {
            for ( int i = flowLayoutPanelViewer.Controls.Count - 1; i >= 0; --i )
            {
                VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;

                if ( vg.IsRecording == true )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnects every view but leaves all of them in the panel, undisposed. An exception
        /// stops the loop and is shown as a warning.
        /// </summary>
        public void RemoveCameras( )
        {
            try
            {
                _formLog.Hide();
                for ( int i = flowLayoutPanelViewer.Controls.Count-1; i >= 0; --i )
                {
                    VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;

                    vg.Disconnect();
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        public void RemoveCamera( uint assetID )
        {
            try
            {
                // Only the first view showing the asset is disconnected and taken out of the panel.
                // An unknown asset does nothing.
                for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
                {
                    VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                    if ( vg.AssetID == assetID )
                    {
                        // The view is disconnected before it leaves the panel and is disposed only
                        // after removal.
                        vg.Disconnect();
                        flowLayoutPanelViewer.Controls.Remove( vg );
                        vg.Dispose();
                        return;
                    }
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        
        /// <summary>
        /// Asset ids come back in panel order, one per view; an empty panel gives an empty list.
        /// </summary>
        public List<uint> GetCameraList()
        {
            List<uint> ret = new List<uint>();
            for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
            {
                VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                ret.Add( vg.AssetID );
            }
            return ret;
        }
        
        public bool ExistCamera( uint assetId )
        {
            for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
            {
                VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                if ( vg.AssetID == assetId  )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when the asset is already shown or when an exception is caught, and true
        /// once Connect returns.
        /// </summary>
        public bool ShowCamera( uint assetId,
            string camurl,
            string videolabel,
            int videoReconnect,
            string orientation = "none" )
        {
            try
            {
                for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
                {
                    VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                    if ( vg.AssetID == assetId )
                    {
                        return false;
                    }
                }

                // The view gets its orientation and reconnect setting here, while the stream URL,
                // folder and label are passed in at Connect.
                VLC vlc_cam = new VLC( assetId, m_allAssets, orientation, videoReconnect, mDBVideo );


                // Hooked before Connect, so log events raised while connecting reach the log
                // window.
                vlc_cam.OnLogEvent += Vg_OnLogEvent;
                flowLayoutPanelViewer.Controls.Add( vlc_cam );

                // If Connect throws, the view stays in the panel and the method returns false.
                vlc_cam.Connect( camurl, _videoFolder, videolabel );
                return true;
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            return false;
        }

        private void Vg_OnLogEvent( VLC sender, string message )
        {
            string header;
            // For example, asset "Van1" with source "Front" gives "[Van1-Front] msg"; an empty
            // source gives "[Van1] msg".
            if ( sender.SourceName != "" )
            {
                header = "[" + sender.AssetName + "-" + sender.SourceName + "]";
            }
            else
            {
                header = "[" + sender.AssetName + "]";
            }

            AddLog( header + " " + message );
        }

        public void ToggleLog()
        {
            _formLog.Visible = !_formLog.Visible;
        }

        private void vg_StartRecordingRequested( object sender, EventArgs e )
        {

            // The sender must be a VLC view; its asset id goes with command code 5 under this
            // viewer's session.
            m_rscpClient.Send_MediaSessionCommand( m_sessionGuid, 5, (sender as VLC ).AssetID );
        }

        private void vg_StopRecordingRequested( object sender, EventArgs e )
        {
            // Same as the start handler, but with command code 6.
            m_rscpClient.Send_MediaSessionCommand( m_sessionGuid, 6, (sender as VLC).AssetID );
        }

        /// <summary>
        /// Returns false when a view for the asset was found and told to stop, and true when no
        /// view shows that asset.
        /// </summary>
        public bool StopRecording( uint assetId )
        {
            for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
            {
                VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                if ( vg.AssetID == assetId )
                {
                    vg.StopRecording();
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Same return convention as StopRecording: false means the view was found and started.
        /// </summary>
        public bool StartRecording( uint assetId )
        {
            for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
            {
                VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                if ( vg.AssetID == assetId )
                {
                    vg.StartRecording();
                    return false;
                }
            }
            return true;
        }

        private void vg_OnDeleteCameraEvent( uint assetId )
        {

            // Asks the server side, using command code 3, to delete the camera; the view itself is
            // not touched here.
            m_rscpClient.Send_MediaSessionCommand( m_sessionGuid, 3, assetId );
        }

      
        private void vg_OnSetAudioEvent( VLC sender, bool enable )
        {
            try
            {
                for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
                {
                    VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// Applies the same width and height to every view in panel order; an exception stops at
        /// the failing view and is shown as a warning.
        /// </summary>
        public void SetLayout( int width, int height )
        {
            try
            {
                for ( int i = 0; i < flowLayoutPanelViewer.Controls.Count; ++i )
                {
                    VLC vg = flowLayoutPanelViewer.Controls[i] as VLC;
                    vg.SetLayout( width, height );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }


        }

    }
}
