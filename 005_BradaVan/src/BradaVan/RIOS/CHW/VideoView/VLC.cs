/*
 * Shows one camera stream in a Windows Forms control built on the Vlc.DotNet player, and can
 * record it through a separate Recorder. The constructor reads a per-asset orientation from an INI
 * file and builds the child controls, and the three-argument Connect stores the URL, creates the
 * Recorder once and starts playback. After that, the player's Playing, Stopped and Log events
 * drive a reconnect loop through a timer. The _connected and _disconnecting flags are shared
 * between player, timer and UI threads, and together they decide whether a stop schedules a
 * reconnect.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.IO.Compression;
using BradaVan.Global.Tools;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;
using Timer = System.Timers.Timer;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHW.VideoView
{

    public class VLC : UserControl
    {
        private static readonly LogSource LS = LogSource.CreateDefault();
        public delegate void LogEventDelegate(VLC sender, string message);
        public event LogEventDelegate OnLogEvent;

        public SynchronizationContext MainContext { get; private set; }
        private Recorder _recorder;
        private string _libvlcFolder = @".\libvlc\win-x86";

        private uint _assetId;
        public uint AssetID { get { return _assetId; } }
        private string _assetName;
        public string AssetName { get { return _assetName; } }
        private string _orientation;

        private bool _connected;
        private bool _disconnecting;
        private int _videoReconnect;
        private Timer _timerReconnect;


        private string _videoLabel;
        public string SourceName { get { return _videoLabel; } }
        private string _url;
        public string URL { get { return _url; } }
        private string ls = "VLCModule";

        private IDBVideoBase mDBVideo;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStripControls;
        private ToolStripButton toolStripButtonRecord;
        private VlcControl vlcControl;
        private Label labelSource;
        private ComboBox comboBoxOrientation;
        private Label labelOrientation;

        /// <summary>
        /// _recorder stays null until the first three-argument Connect, so reading this property
        /// before then throws a NullReferenceException.
        /// </summary>
        public bool IsRecording
        {
            get { return _recorder.IsRecording; }
        }

        public VLC(uint assetId, IAssetRepository allAssets, string orientation, int videoReconnect, IDBVideoBase dbVideo)
        {

            // A missing file or key yields an empty string and keeps the orientation passed in,
            // and any exception is swallowed with the same result.
            try
            {
                mDBVideo = dbVideo;
                IniFile ini = new IniFile("videoviewer.ini");
                string theOrientation = ini.Read("orientation", assetId.ToString());
                if (theOrientation != "")
                    orientation = theOrientation;
            }
            catch(Exception) { }
            // _orientation must be set before InitializeComponent, because that method picks the
            // player's transform options from it.
            _orientation = orientation;
            InitializeComponent();
            
            _assetId = assetId;
            comboBoxOrientation.Text = _orientation;
            
            // Captured so that Recorder events, raised on other threads, can update the toolbar
            // synchronously. The control must therefore be constructed on the UI thread.
            MainContext = SynchronizationContext.Current;
            _recorder = null;

            allAssets.TryGetAsset(new AssetID(assetId), out var a);
            _assetName = a.AssetName;

            vlcControl.Dock = DockStyle.Fill;

            _connected = false;
            _disconnecting = false;
            _timerReconnect = new Timer();
            _timerReconnect.Elapsed += _timerReconnect_Elapsed;
            // The setting is in seconds and the timer uses milliseconds, so 5 becomes 5000. A
            // value of 0 or less makes the Interval setter throw ArgumentException.
            _timerReconnect.Interval = videoReconnect * 1000;
            _videoReconnect = videoReconnect;
        }

        public void Connect(string camurl, string videoFolder, string videolabel)
        {
            _url = camurl;
            _videoLabel = videolabel;
            labelSource.Text = videolabel;
            // The Recorder is created only once. Later calls update _url and the label, but the
            // Recorder keeps its first URL, folder and orientation.
            if (_recorder == null)
            {
                _recorder = new Recorder(_url, videoFolder, _videoReconnect, _orientation);
                _recorder.OnActionEvent += _recorder_OnActionEvent;
                _recorder.OnLogEvent += _recorder_OnLogEvent;
            }
            Connect();
        }

        private void _recorder_OnLogEvent(string message)
        {
            AddLog(message);
        }

        private void _recorder_OnActionEvent(Recorder.ActionEventCode code, string param)
        {
            switch (code)
            {
                case Recorder.ActionEventCode.RECORDINGSTARTED:
                    // Send blocks the recorder's thread until the button is re-enabled, which
                    // releases the lock set in toolStripButtonRecord_Click. Only the file name
                    // part of param, the recording path, is passed to the database.
                    MainContext.Send(x =>
                    {
                        toolStripButtonRecord.Enabled = true;
                        toolStripButtonRecord.Image = global::PELDATRA.Properties.Resources.record;
                    }, null);
                    if (mDBVideo.CreateRecording(System.IO.Path.GetFileName(param), _videoLabel, DateTime.Now) == true)
                    {
                        MainContext.Send(x =>
                        {
                            System.Windows.Forms.MessageBox.Show("Unable to create new recording entry in database. Error: " + mDBVideo.GetLastError(), "Video", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }, null);
                    }

                    break;
                case Recorder.ActionEventCode.RECORDINGSTOPPED:
                    MainContext.Send(x =>
                    {
                        toolStripButtonRecord.Enabled = true;
                        toolStripButtonRecord.Image = global::PELDATRA.Properties.Resources.recordgray;
                    }, null);
                    if (mDBVideo.EndRecording(System.IO.Path.GetFileName(param), DateTime.Now) == true)
                    {
                        MainContext.Send(x =>
                        {
                            System.Windows.Forms.MessageBox.Show("Unable to update recording entry in database. Error: " + mDBVideo.GetLastError(), "Video", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reuses the URL stored by the three-argument overload, so calling this first fails when
        /// parsing a null URL. It is also what the reconnect timer calls.
        /// </summary>
        public void Connect()
        {
            Uri uri = new Uri(_url);
            AddLog("Connecting to " + uri.Scheme + Uri.SchemeDelimiter + uri.Host + ":" + uri.Port + uri.AbsolutePath);
            
            string[] mPlayerOptions = null;
            if (uri.Scheme.ToLower() == "rtsp" && uri.Port != 554)
            {
                //If a non standard port is used in standard rtsp protocol scheme, Use tcp as a transport protocol.
                mPlayerOptions = new[] { "rtsp-tcp", "network-caching=0" };
            }
            else
            {
                mPlayerOptions = new[] { "network-caching=0" };
            }

            try
            {
                vlcControl.Play(new Uri(_url), mPlayerOptions);
            }
            catch (Exception ex)
            {
                // A failure to start is only logged under the "VLCModule" source.
                Log.WriteException(ls, ex);
            }
        }

        public void Disconnect()
        {
            // Does nothing until Playing has fired. Setting _disconnecting makes the following
            // Stopped event skip the reconnect timer.
            if (!_connected)
                return;

            AddLog("Disconnecting...");
            _disconnecting = true;
            vlcControl.Stop();
        }

        private void vlcControl_VlcLibDirectoryNeeded(object sender, VlcLibDirectoryNeededEventArgs e)
        {
            // If the user declines the download, the folder is still handed to the player, and
            // loading then depends on it existing.
            if (!Directory.Exists(_libvlcFolder))
            {
                if (MessageBox.Show("VLC Libraries not found - Please unpack the VLC DLL Package in RIOSClient App Folder\nWould you like to download them now?", "Video", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    DownloadVLCLib();
            }

            e.VlcLibDirectory = new DirectoryInfo(_libvlcFolder);
        }

        private void DownloadVLCLib()
        {
            string siteUrl = "https://downloads.example/a/libvlc.zip";
            string downloadTargetFile = BradaVanFolders.AppDataRiosClientFileName("libvlc.zip");
            string err = "";
            string msg = "";
            try
            {
                // File.Delete does not throw when the file is absent, so a stale archive is
                // cleared without a separate check.
                File.Delete(downloadTargetFile);
                WebClient client = new WebClient();
                client.DownloadFile(siteUrl, downloadTargetFile);
            }
            catch (Exception ex)
            {
                Log.WriteException("Video", ex);
                err = ex.Message;
            }
            // Extraction runs only after a clean download into the application base folder. The
            // archive is deleted only if extraction succeeds.
            if (File.Exists(downloadTargetFile) && err.Length == 0)
            {
                try
                {
                    string targetFolder = AppDomain.CurrentDomain.BaseDirectory;
                    ZipFile.ExtractToDirectory(downloadTargetFile, targetFolder);
                    File.Delete(downloadTargetFile);
                }
                catch (Exception ex)
                {
                    Log.WriteException("Video", ex);
                    err = ex.Message;
                }
            }

            // An error from either step ends in a single dialog showing the source and the
            // message.
            if (err.Length != 0)
            {
                err = string.Format("[ {0} ]\n\n{1}", siteUrl, err);
                MessageBox.Show(err, "VLC Download Error", MessageBoxButtons.OK);
                return;
            }

            err = "";
            msg = string.Format("[ {0} ]\n\nDownload Complete.", siteUrl);
            MessageBox.Show(msg, "VLC Download", MessageBoxButtons.OK);
        }
        /// <summary>
        /// Wraps the Win32 private-profile calls. Keys live in sections, and the section defaults
        /// to the executing assembly's name.
        /// </summary>
        private class IniFile
        {
            string Path;
            string EXE = Assembly.GetExecutingAssembly().GetName().Name;

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

            public IniFile(string IniPath = null)
            {
                // A null path becomes the assembly name plus ".ini". A relative path is resolved
                // against the current directory at construction time.
                Path = new FileInfo(IniPath ?? EXE + ".ini").FullName;
            }

            public string Read(string Key, string Section = null)
            {
                StringBuilder RetVal = new StringBuilder(255);
                // A missing key returns the empty default. Values longer than 254 characters are
                // cut off, because the 255-character buffer includes the terminator.
                GetPrivateProfileString(Section ?? EXE, Key, "", RetVal, 255, Path);
                return RetVal.ToString();
            }

            public void Write(string Key, string Value, string Section = null)
            {
                WritePrivateProfileString(Section ?? EXE, Key, Value, Path);
            }

            public void DeleteKey(string Key, string Section = null)
            {
                // Writing a null value removes the key from the section.
                Write(Key, null, Section ?? EXE);
            }

            public void DeleteSection(string Section = null)
            {
                // Writing a null key removes the whole section.
                Write(null, null, Section ?? EXE);
            }

            public bool KeyExists(string Key, string Section = null)
            {
                // A key holding an empty string reads the same as a missing key, so it is reported
                // as absent.
                return Read(Key, Section).Length > 0;
            }
        }

        private void vlcControl_Log(object sender, VlcMediaPlayerLogEventArgs e)
        {
            // Only error-level player messages are forwarded; everything below that is dropped.
            if (e.Level != Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Error)
                return;

            AddLog("(VLC) " + e.Message);

            // These two messages end the stream. Stop runs on a pool thread instead of inside the
            // log callback, and because _disconnecting is false, the Stopped event that follows
            // schedules a reconnect.
            if (e.Message.Contains("more than 5 seconds") || e.Message.Contains("cannot continue streaming"))
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    if (vlcControl != null)
                        vlcControl.Stop();
                });
            }
        }

        /// <summary>
        /// It can be raised from player, timer or recorder threads, so subscribers must marshal to
        /// the UI themselves.
        /// </summary>
        private void AddLog(string message)
        {
            if (OnLogEvent != null)
            {
                OnLogEvent(this, message);
            }
        }

        private void vlcControl_Playing(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            _connected = true;
            AddLog("Connected.");
            // Invoke blocks the player's thread until the UI thread has shown the video surface.
            if (InvokeRequired)
            {
                Invoke((Action)(() =>
                {
                    DisplayVLC(true);
                }));
                return;
            }

            DisplayVLC(true);
        }

        private void vlcControl_Stopped(object sender, VlcMediaPlayerStoppedEventArgs e)
        {
            _connected = false;
            AddLog("Disconnected.");
            // An unrequested stop hides the video surface and starts the timer. A stop requested
            // through Disconnect does neither.
            if (!_disconnecting)
            {
                if (InvokeRequired)
                {
                    Invoke((Action)(() =>
                        {
                            DisplayVLC(false);
                        })
                    );
                }
                else
                {
                    DisplayVLC(false);
                }

                // Interval is in milliseconds, so 5000 is reported as 5 seconds.
                AddLog("Client will try to reconnect in " + (_timerReconnect.Interval / 1000) + " seconds.");
                _timerReconnect.Start();
            }
            // Reset on every stop, so that the next unexpected stop reconnects again.
            _disconnecting = false;
        }

        private void DisplayVLC(bool visible)
        {
            vlcControl.Visible = visible;
        }

        /// <summary>
        /// Elapsed runs on a pool thread. Stopping the timer first makes each stop lead to a single
        /// reconnect attempt.
        /// </summary>
        private void _timerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timerReconnect.Stop();
            Connect();
        }

        public void SetLayout(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void StartRecording()
        {
            if (_recorder != null)
                _recorder.StartRecording();
        }

        public void StopRecording()
        {
            if (_recorder != null)
                _recorder.StopRecording();
        }

        private void toolStripButtonRecord_Click(object sender, EventArgs e)
        {
            if (_recorder == null)
                return;
            // The button stays disabled until the Recorder raises RECORDINGSTARTED or
            // RECORDINGSTOPPED, which prevents a second click while the change is pending.
            toolStripButtonRecord.Enabled = false;
            if (!_recorder.IsRecording)
                StartRecording();
            else
                StopRecording();
        }

        /// <summary>
        /// Only saves the choice under this asset's section. The player's transform options and the
        /// Recorder's orientation were fixed at construction and first Connect. The saved value is
        /// read again only when a new control is constructed.
        /// </summary>
        private void comboBoxOrientation_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                IniFile ini = new IniFile("videoviewer.ini");
                ini.Write("orientation", comboBoxOrientation.Text, AssetID.ToString());

                MessageBox.Show("Please reconnect to apply orientation changes", "VideoViewer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception)
            {

            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires the player events. An orientation of "none" sets no
        /// player options, while any other value, such as "90", adds the transform video filter
        /// with --transform-type=90.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripControls = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRecord = new System.Windows.Forms.ToolStripButton();
            this.vlcControl = new Vlc.DotNet.Forms.VlcControl();
            this.labelSource = new System.Windows.Forms.Label();
            this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.labelOrientation = new System.Windows.Forms.Label();
            this.toolStripControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vlcControl)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripControls
            // 
            this.toolStripControls.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.toolStripControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripControls.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.toolStripControls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRecord});
            this.toolStripControls.Location = new System.Drawing.Point(0, 306);
            this.toolStripControls.Name = "toolStripControls";
            this.toolStripControls.Size = new System.Drawing.Size(372, 47);
            this.toolStripControls.TabIndex = 1;
            this.toolStripControls.Text = "toolStrip1";
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecord.Image = global::PELDATRA.Properties.Resources.recordgray;
            this.toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(44, 44);
            this.toolStripButtonRecord.Text = "Start/Stop Recording";
            this.toolStripButtonRecord.Click += new System.EventHandler(this.toolStripButtonRecord_Click);
            // 
            // vlcControl
            // 
            this.vlcControl.BackColor = System.Drawing.Color.Black;
            this.vlcControl.Location = new System.Drawing.Point(56, 23);
            this.vlcControl.Name = "vlcControl";
            this.vlcControl.Size = new System.Drawing.Size(251, 233);
            this.vlcControl.Spu = -1;
            this.vlcControl.TabIndex = 2;
            this.vlcControl.Text = "vlcControl1";
            this.vlcControl.VlcLibDirectory = null;
            if (_orientation == "none")
                this.vlcControl.VlcMediaplayerOptions = null;
            else
                this.vlcControl.VlcMediaplayerOptions = new string[] { "--video-filter=transform", "--transform-type=" + _orientation };
            this.vlcControl.VlcLibDirectoryNeeded += new System.EventHandler<Vlc.DotNet.Forms.VlcLibDirectoryNeededEventArgs>(this.vlcControl_VlcLibDirectoryNeeded);
            this.vlcControl.Log += new System.EventHandler<Vlc.DotNet.Core.VlcMediaPlayerLogEventArgs>(this.vlcControl_Log);
            this.vlcControl.Playing += new System.EventHandler<Vlc.DotNet.Core.VlcMediaPlayerPlayingEventArgs>(this.vlcControl_Playing);
            this.vlcControl.Stopped += new System.EventHandler<Vlc.DotNet.Core.VlcMediaPlayerStoppedEventArgs>(this.vlcControl_Stopped);
            // 
            // labelSource
            // 
            this.labelSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSource.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.labelSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSource.Location = new System.Drawing.Point(212, 331);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(156, 21);
            this.labelSource.TabIndex = 3;
            this.labelSource.Text = "labelSource";
            this.labelSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxOrientation
            // 
            this.comboBoxOrientation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrientation.FormattingEnabled = true;
            this.comboBoxOrientation.Items.AddRange(new object[] {
            "none",
            "90",
            "180",
            "270",
            "hflip",
            "vflip",
            "transpose",
            "antitranspose"});
            this.comboBoxOrientation.Location = new System.Drawing.Point(286, 313);
            this.comboBoxOrientation.Name = "comboBoxOrientation";
            this.comboBoxOrientation.Size = new System.Drawing.Size(81, 21);
            this.comboBoxOrientation.TabIndex = 4;
            this.comboBoxOrientation.DropDownClosed += new System.EventHandler(this.comboBoxOrientation_DropDownClosed);
            // 
            // labelOrientation
            // 
            this.labelOrientation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelOrientation.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.labelOrientation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOrientation.Location = new System.Drawing.Point(123, 314);
            this.labelOrientation.Name = "labelOrientation";
            this.labelOrientation.Size = new System.Drawing.Size(156, 21);
            this.labelOrientation.TabIndex = 5;
            this.labelOrientation.Text = "Orientation:";
            this.labelOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // VLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.labelOrientation);
            this.Controls.Add(this.comboBoxOrientation);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.vlcControl);
            this.Controls.Add(this.toolStripControls);
            this.Name = "VLC";
            this.Size = new System.Drawing.Size(372, 353);
            this.toolStripControls.ResumeLayout(false);
            this.toolStripControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vlcControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
