using System;
using System.Collections.Generic;

namespace BradaVan.RIOS.CHW.VideoView
{
    /// <summary>
    /// Invalid is 0, so an unset command is never taken as start or stop.
    /// </summary>
    internal enum VideoViewerRemoteCommand
    {
        Invalid,
        StartRecording,
        StopRecording,
        // Sent to the screen: the media-session codes (AddAsset as the GPS viewer's AddAssets;
        // Disconnect takes 7, a code no other sender in the tree uses: 0-6 and 8 are taken).
        AddAsset = (int)BradaVan.RIOS.CHWCommon.RSCP.MediaSessionCommands.AddAssets,
        Disconnect = 7
    }

    /// <summary>
    /// Each operation reports success as a bool. On false, GetLastError is the place to look for a
    /// reason. Query results come back through out lists.
    /// </summary>
    public interface IDBVideoBase
    {
        int GetConnectionAttempts();
        string GetLastError();
        bool IsConnected();
        bool Connect(string dbip, string dbname, string dbuser, string dbpass);
        bool Disconnect();
        bool CreateRecording(string fileName, string cameraName, DateTime startDate);
        bool EndRecording(string fileName, DateTime endDate);
        bool DeleteRecording(Guid id);
        bool UpdateComment(Guid id, string comments);
        bool GetCameraNames(out List<string> list);
        bool PurgeRecordings(string videoFolder);
        /// <summary>
        /// Null dates leave that side of the date range open.
        /// </summary>
        bool SearchRecordings(string cameraName, DateTime? startDate, DateTime? endDate, string comments, out List<string> list);
    }
}
