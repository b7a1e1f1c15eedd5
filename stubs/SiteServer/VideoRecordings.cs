// The video recording catalogue (module VideoRecordingApplet) of the stand-in site server (see SiteServer.cs),
// standing in for the site's recording database: the recordings clients report (DBVideoRecorderClient), kept
// by id, and the camera lists and searches answered from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using bradavan.video.relay;

namespace RIOS.SiteServer
{
	public class VideoRecordings
	{
		private readonly List<VideoRecordingEntry> entries = new List<VideoRecordingEntry>();

		/// <summary>The folder that holds the recorded files; a purge drops the entries whose file is not there.</summary>
		public string Folder { get; set; } = ".";

		/// <summary>Carries out one command and gives the answer to send back, or null.</summary>
		public VideoRecorderCommand Handle(VideoRecorderCommand cmd)
		{
			lock (entries)
			{
				switch (cmd.Command)
				{
					case VideoRecorderCommandCodes.CREATE_VIDEO_RECORDING:
						foreach (VideoRecordingEntry e in cmd.Recording_Entry)
						{
							entries.RemoveAll(x => x.id == e.id);
							entries.Add(e);
						}
						break;
					case VideoRecorderCommandCodes.END_VIDEO_RECORDING:
						foreach (VideoRecordingEntry e in cmd.Recording_Entry)
							foreach (VideoRecordingEntry x in entries.Where(x => x.filename == e.filename))
								x.end_date = e.end_date;
						break;
					case VideoRecorderCommandCodes.UPDATE_VIDEO_RECORDING:
						foreach (VideoRecordingEntry e in cmd.Recording_Entry)
							foreach (VideoRecordingEntry x in entries.Where(x => x.id == e.id))
								x.comments = e.comments;
						break;
					case VideoRecorderCommandCodes.DELETE_VIDEO_RECORDING:
						entries.RemoveAll(x => x.id == cmd.Recording_Id);
						break;
					case VideoRecorderCommandCodes.PURGE_VIDEO_RECORDING:
						entries.RemoveAll(x => !File.Exists(Path.Combine(Folder, x.filename ?? "")));
						break;
					case VideoRecorderCommandCodes.GET_CAMERA_LIST:
						var names = new VideoRecorderCommand { Command = VideoRecorderCommandCodes.GET_CAMERA_NAMES_RESULT };
						names.camera_names.AddRange(entries.Select(x => x.camera_name).Where(n => !string.IsNullOrEmpty(n)).Distinct());
						return names;
					case VideoRecorderCommandCodes.SEARCH_VIDEO_RECORDING:
						// As the database search: <Any> camera, open dates (0) and comments matched anywhere; newest first.
						VideoRecordingFilter f = cmd.Query_Filter ?? new VideoRecordingFilter();
						var found = new VideoRecorderCommand { Command = VideoRecorderCommandCodes.GET_VIDEO_INFO_RESULT };
						found.Recording_Entry.AddRange(entries
							.Where(x => string.IsNullOrEmpty(f.camera_name) || f.camera_name == "<Any>" || x.camera_name == f.camera_name)
							.Where(x => f.start_date == 0 || x.start_date >= f.start_date)
							.Where(x => f.end_date == 0 || x.end_date != 0 && x.end_date <= f.end_date)
							.Where(x => string.IsNullOrEmpty(f.comments) || (x.comments ?? "").IndexOf(f.comments, StringComparison.OrdinalIgnoreCase) >= 0)
							.OrderByDescending(x => x.start_date));
						return found;
				}
			}
			return null;
		}
	}
}
