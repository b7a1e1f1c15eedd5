/*
 * Records a network stream to MP4 files through libVLC. StartRecording builds a transcode-and-save
 * option and starts playback, and libVLC later raises Playing and Stopped. Those handlers log the
 * change and report RECORDINGSTARTED and RECORDINGSTOPPED with the file path. When a stop was not
 * requested through StopRecording, the Stopped handler starts a timer that calls StartRecording
 * again into a new file, so a lost stream reconnects until StopRecording is called. Recording
 * state lives entirely in _vlcRecorder: it is non-null from StartRecording until the Stopped
 * handler clears it.
 */
using System;
using System.IO;
using System.Threading;
using System.Timers;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;

namespace BradaVan.RIOS.CHW.VideoView
{
    class Recorder
    {
        /// <summary>
        /// This relative path is resolved against the process's current directory, not the
        /// executable's folder.
        /// </summary>
        string _libvlcFolder = @".\libvlc\win-x86";

        public enum ActionEventCode { RECORDINGSTARTED, RECORDINGSTOPPED };
        public delegate void ActionEventDelegate(ActionEventCode code, String param);
        /// <summary>
        /// Holds the SynchronizationContext of the thread that built the recorder, which is null on
        /// a thread without one. Events here are raised directly on the thread that triggers them.
        /// </summary>
        public SynchronizationContext MainContext { get; }
        public event ActionEventDelegate OnActionEvent;

        public delegate void LogEventDelegate(String message);
        public event LogEventDelegate OnLogEvent;

        VlcMediaPlayer _vlcRecorder;
        String _recordingFilename;
        Boolean _disconnecting;
        String _videoFolder;
        String _url;
        String _orientation;
        System.Timers.Timer _timerReconnect;
        /// <summary>
        /// Already true while the stream is still connecting, before Playing arrives.
        /// </summary>
        public bool IsRecording { get { return _vlcRecorder != null; } }

        public Recorder(string url, String videoFolder, int videoReconnect, String orientation = "none")
        {
            MainContext = SynchronizationContext.Current;
            _vlcRecorder = null;
            _url = url;
            _videoFolder = videoFolder;
            _orientation = orientation;
            _timerReconnect = new System.Timers.Timer();
            _timerReconnect.Elapsed += _timerReconnect_Elapsed;
            // Seconds become milliseconds, so 10 gives 10000. Timer rejects an interval of zero or
            // less, so videoReconnect must be at least 1.
            _timerReconnect.Interval = videoReconnect * 1000;
        }

        public void StartRecording()
        {
            if(_vlcRecorder != null)
            {
                AddLog("Recording has already been initiated");
                return;
            }

            // Cancels a pending reconnect so the timer cannot start a second recording on top of
            // this one.
            _timerReconnect.Enabled = false;

            DirectoryInfo videoFolder = new DirectoryInfo(_libvlcFolder);
            _vlcRecorder = new VlcMediaPlayer(videoFolder);
            _vlcRecorder.Stopped += VlcRecorder_Stopped;
            _vlcRecorder.Playing += VlcRecorder_Playing;
            _vlcRecorder.Log += _vlcRecorder_Log;
            // Cleared so that any stop not requested by StopRecording leads to a reconnect.
            _disconnecting = false;
            _recordingFilename = GetRecordingFilename("mp4");
            AddLog("Starting recording " + _recordingFilename + "...");

            String[] param = new String[1];

            // none adds no video filter, 180 uses the rotate filter, and any other value is passed
            // as the transform filter type. For example, 90 gives transform{type=90}. Every branch
            // writes H.264 video with MPEG audio at 128 kbit/s, stereo, 44100 Hz, into the MP4
            // file, overwriting it if it exists.
            if (_orientation == "none")
            {
                param[0] = ":sout=#transcode{vcodec=h264,acodec=mpga,ab=128,channels=2,samplerate=44100,scodec=none}" +
                    ":std{access=file{overwrite},mux=mp4,dst='" + _recordingFilename + "'}";
            }
            else if (_orientation == "180")
            {
                param[0] = ":sout=#transcode{vcodec=h264,acodec=mpga,ab=128,channels=2,samplerate=44100,vfilter=rotate{angle=180},scodec=none}" +
                ":std{access=file{overwrite},mux=mp4,dst='" + _recordingFilename + "'}";
            }
            else
            {
                param[0] = ":sout=#transcode{vcodec=h264,acodec=mpga,ab=128,channels=2,samplerate=44100,vfilter=transform{type="+ _orientation + "},scodec=none}" +
                ":std{access=file{overwrite},mux=mp4,dst='" + _recordingFilename + "'}";
            }
            // Uri throws on a malformed URL. By then the player and its handlers already exist.
            _vlcRecorder.SetMedia(new Uri(_url), param);
            // Play does not wait for the stream. Success shows up later through
            // VlcRecorder_Playing.
            _vlcRecorder.Play();
        }

        public void StopRecording()
        {
            // With no player, this still disables the timer, so it also cancels a reconnect that
            // is waiting.
            if (_vlcRecorder == null)
            {
                _timerReconnect.Enabled = false;
                AddLog("Recording has not been initiated");
                return;
            }

            AddLog("Stopping recording...");
            // Tells the Stopped handler that this stop was requested, so it must not schedule a
            // reconnect.
            _disconnecting = true;
            _vlcRecorder.Stop();
        }

        /// <summary>
        /// Forwards only error-level libVLC messages to the log.
        /// </summary>
        private void _vlcRecorder_Log(object sender, VlcMediaPlayerLogEventArgs e)
        {
            if (e.Level != Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Error)
                return;

            AddLog(e.Message);

            // These two messages stop the player while _disconnecting is false, so the resulting
            // Stopped event schedules a reconnect.
            if (e.Message.Contains("more than 5 seconds") ||
                e.Message.Contains("cannot continue streaming"))
            {
                // Stop is queued to a pool thread instead of being called on the libVLC log
                // callback thread, so the Stopped handler can reach the captured context.
                ThreadPool.QueueUserWorkItem(x =>
                {
                    if (_vlcRecorder != null)
                    {
                        _vlcRecorder.Stop();
                    }
                });
            }
        }

        private void VlcRecorder_Playing(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            AddLog("Recording...");

            if (OnActionEvent != null)
            {
                OnActionEvent(ActionEventCode.RECORDINGSTARTED, _recordingFilename);
            }
        }

        /// <summary>
        /// Runs for both requested and unexpected stops. It decides on reconnecting, detaches the
        /// player, then reports RECORDINGSTOPPED.
        /// </summary>
        private void VlcRecorder_Stopped(object sender, VlcMediaPlayerStoppedEventArgs e)
        {
            AddLog("Recording stopped");

            if (!_disconnecting)
            {
                AddLog("Recorder will try to reconnect in " + (_timerReconnect.Interval / 1000).ToString() + " seconds.");
                _timerReconnect.Start();
            }

            _disconnecting = false;
            // The field is cleared before the event fires, so subscribers see IsRecording as false
            // and a timer-driven StartRecording can create a new player.
            VlcMediaPlayer player = _vlcRecorder;
            _vlcRecorder = null;
            if (player != null)
            {
                // The old player is unsubscribed so any late events from it cannot act on the
                // state of a newer player.
                player.Stopped -= VlcRecorder_Stopped;
                player.Playing -= VlcRecorder_Playing;
                player.Log -= _vlcRecorder_Log;
                // Disposal runs later on a pool thread rather than inside the player's own Stopped
                // callback.
                ThreadPool.QueueUserWorkItem(x => player.Dispose());
            }

            if (OnActionEvent != null)
            {
                OnActionEvent(ActionEventCode.RECORDINGSTOPPED, _recordingFilename);
            }
        }

        private void _timerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer repeats by default, so it is stopped first to make each Stopped event
            // cause only one StartRecording.
            _timerReconnect.Stop();
            StartRecording();
        }

        private String GetRecordingFilename(String ext)
        {
            String fileName;
            do
            {
                fileName = Path.GetRandomFileName();
                // GetRandomFileName gives names like abcdefgh.ijk. The dot is at index 8, so
                // Substring(0, 7) keeps abcdefg and the result is abcdefg.mp4.
                fileName = fileName.Substring(0, fileName.LastIndexOf(".") - 1) + "." + ext;
                fileName = _videoFolder + "\\" + fileName;
            } while (File.Exists(fileName));

            return fileName;
        }

        private void AddLog(String message)
        {
            if (OnLogEvent != null)
            {
                // Nothing is logged when there is no subscriber.
                OnLogEvent("[Recorder] " + message);
            }
        }
    }
}
