/*
 * Implements the video recording database interface by sending command messages to the video
 * recording applet module instead of opening a database. Each recording operation builds a
 * VideoRecorderCommand with a command code and, where needed, a recording entry or query filter,
 * then sends it through MsgService. The operations return false, and the two list methods hand
 * back empty lists, straight after sending. OnDBCommandResult passes incoming commands on to
 * OnQueryCommandResult subscribers. The connection methods do no work and report success.
 */
using System.Collections.Generic;
using BradaVan.RIOS.CHW.VideoView;

namespace PELDATRA.VideoView
{
	public class DBVideoRecorderClient : IDBVideoBase
	{
		/// <summary>
		/// Module id that every command from this class is sent to.
		/// </summary>
		private const uint kCMsgVideoToDBRelay = (uint)BradaVan.RIOS.CHWCommon.BSCI.ENumBSCIModule.VideoRecordingApplet;

		/// <summary>
		/// Nothing here assigns it, so GetLastError returns an empty string.
		/// </summary>
		private string mLastError = "";

		public delegate void DOnQueryCommandResult(bradavan.video.relay.VideoRecorderCommand cmd);
		public event DOnQueryCommandResult OnQueryCommandResult;

		#region IDBVideoBase Members

		/// <summary>
		/// The database arguments are ignored and the call returns true.
		/// </summary>
		public bool Connect(string dbip, string dbname, string dbuser, string dbpass)
		{
			return true;
		}

		public bool CreateRecording(string fileName, string cameraName, System.DateTime startDate)
		{
			bradavan.video.relay.VideoRecorderCommand createCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.CREATE_VIDEO_RECORDING
			};

			bradavan.video.relay.VideoRecordingEntry entry = new bradavan.video.relay.VideoRecordingEntry();
			// A new GUID per call gives each created recording its own id, even for the same file
			// name.
			entry.id = System.Guid.NewGuid().ToString();
			entry.camera_name = cameraName;
			entry.filename = fileName;
			// Dates are sent as UTC Windows file time (100-nanosecond ticks since 1601) cast to
			// ulong; ToFileTimeUtc throws for dates before 1601.
			entry.start_date = (ulong)startDate.ToFileTimeUtc();
			entry.comments = "";
			createCmd.Recording_Entry.Add(entry);

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(createCmd, kCMsgVideoToDBRelay);

			// The send outcome is not reported back to the caller.
			return false;
		}

		public bool DeleteRecording(System.Guid id)
		{
			bradavan.video.relay.VideoRecorderCommand deleteCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.DELETE_VIDEO_RECORDING,
				Recording_Id = id.ToString()
			};

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(deleteCmd, kCMsgVideoToDBRelay);

			return false;
		}

		public bool Disconnect()
		{
			return true;
		}

		public bool EndRecording(string fileName, System.DateTime endDate)
		{
			bradavan.video.relay.VideoRecorderCommand endCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.END_VIDEO_RECORDING
			};

			// Only the file name and end date are set on this entry; no id is sent.
			bradavan.video.relay.VideoRecordingEntry entry = new bradavan.video.relay.VideoRecordingEntry();
			entry.filename = fileName;
			entry.end_date = (ulong)endDate.ToFileTimeUtc();
			endCmd.Recording_Entry.Add(entry);

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(endCmd, kCMsgVideoToDBRelay);

			return false;
		}

		public bool GetCameraNames(out System.Collections.Generic.List<string> list)
		{
			bradavan.video.relay.VideoRecorderCommand getCameraCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.GET_CAMERA_LIST
			};

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(getCameraCmd, kCMsgVideoToDBRelay);

			// The list is always empty on return; no camera names are gathered here.
			list = new List<string>();
			return false;
		}

		public int GetConnectionAttempts()
		{
			return 0;
		}

		public string GetLastError()
		{
			return mLastError;
		}

		public bool IsConnected()
		{
			return true;
		}

		public bool PurgeRecordings(string videoFolder)
		{
			// The videoFolder argument is not put into the command; only the purge code is sent.
			bradavan.video.relay.VideoRecorderCommand purgeCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.PURGE_VIDEO_RECORDING,
			};

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(purgeCmd, kCMsgVideoToDBRelay);
			return false;
		}

		public bool SearchRecordings(string cameraName, System.Nullable<System.DateTime> startDate, 
			System.Nullable<System.DateTime> endDate, string comments, out System.Collections.Generic.List<string> list)
		{
			bradavan.video.relay.VideoRecorderCommand searchCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.SEARCH_VIDEO_RECORDING
			};

			bradavan.video.relay.VideoRecordingFilter filter = new bradavan.video.relay.VideoRecordingFilter();
			filter.camera_name = cameraName;
			// A bound is set on the filter only when a date is given, so a null start or end date
			// leaves that field unset.
			if (startDate.HasValue)
				filter.start_date = (ulong)startDate.Value.ToFileTimeUtc();
			if (endDate.HasValue)
				filter.end_date = (ulong)endDate.Value.ToFileTimeUtc();
			// Camera name and comments are copied as given, null included.
			filter.comments = comments;
			searchCmd.Query_Filter = filter;

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(searchCmd, kCMsgVideoToDBRelay);

			list = new List<string>();
			return false;
		}

		public bool UpdateComment(System.Guid id, string comments)
		{
			bradavan.video.relay.VideoRecorderCommand updateCmd = new bradavan.video.relay.VideoRecorderCommand()
			{
				Command = bradavan.video.relay.VideoRecorderCommandCodes.UPDATE_VIDEO_RECORDING
			};

			bradavan.video.relay.VideoRecordingEntry entry = new bradavan.video.relay.VideoRecordingEntry();
			// The id and the new comment text are the only fields set on this entry.
			entry.id = id.ToString();
			entry.comments = comments;
			updateCmd.Recording_Entry.Add(entry);

			BradaVan.RIOS.CHWCommon.MsgService.SendModuleMessage(updateCmd, kCMsgVideoToDBRelay);
			return false;
		}

		public void OnDBCommandResult(bradavan.video.relay.VideoRecorderCommand cmd)
		{
			// The check avoids a NullReferenceException when no handler is attached; the command
			// is then dropped.
			if (OnQueryCommandResult != null)
				OnQueryCommandResult(cmd);
		}
		#endregion
	}
}
