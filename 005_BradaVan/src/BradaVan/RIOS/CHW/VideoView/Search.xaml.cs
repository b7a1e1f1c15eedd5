/*
 * Lets the user look up recordings in a video database by camera, date range and comment, and list
 * them. The user can then open a recording's file, purge entries whose files are gone, or edit a
 * comment. Results arrive by one of two paths. A DBVideo fills the out lists synchronously, and
 * the list is passed straight to OnCameraNamesResult or OnVideoSearchResult. A
 * DBVideoRecorderClient delivers results later through its OnQueryCommandResult event, where they
 * are rebuilt into the same strings. Search records are "id|camera|start|end|filename|comments",
 * and mVideoFolder is the root for opening, purging and browsing files.
 */
using PELDATRA.VideoView;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using bradavan.video.relay;

namespace BradaVan.RIOS.CHW.VideoView
{
	public partial class Search : Window
	{
		private string mVideoFolder;

		private IDBVideoBase mDBVideo;

		public Search(string videoFolder, IDBVideoBase dbVideo)
		{
			InitializeComponent();
			mDBVideo = dbVideo;
			mVideoFolder = videoFolder;
			// Only the relay client reports results by event, so only it is subscribed.
			if (mDBVideo is DBVideoRecorderClient)
				(mDBVideo as DBVideoRecorderClient).OnQueryCommandResult += new DBVideoRecorderClient.DOnQueryCommandResult(Search_OnQueryCommandResult);
		}

		private void Search_OnQueryCommandResult(VideoRecorderCommand cmd)
		{
			System.Console.WriteLine("Received VideoQuery Command Result");		
			switch (cmd.Command)
			{				
				case VideoRecorderCommandCodes.GET_CAMERA_NAMES_RESULT:
					List<string> names = new List<string>();
					foreach (var name in cmd.camera_names)
					{
						names.Add(name);
					}
					OnCameraNamesResult(names);
					break;

				case VideoRecorderCommandCodes.GET_VIDEO_INFO_RESULT:
					List<string> recordings = new List<string>();
					foreach (var entry in cmd.Recording_Entry)
					{
						// start_date and end_date are Windows file times in UTC. ToString uses the
						// current culture, which DateTime.Parse in OnVideoSearchResult reads back.
						DateTime startDate = DateTime.FromFileTimeUtc((long)entry.start_date);
						DateTime endDate = DateTime.FromFileTimeUtc((long)entry.end_date);
						// The field order here must match the indices read in OnVideoSearchResult.
						string item = string.Format("{0}|{1}|{2}|{3}|{4}|{5}", entry.id, entry.camera_name, startDate.ToString(), endDate.ToString(), entry.filename, entry.comments);
						recordings.Add(item);
					}
					OnVideoSearchResult(recordings);
					break;
				default:
					break;
			}
		}
		
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{			
			// Without a connection the camera combo stays empty.
			if (!mDBVideo.IsConnected())
				return;

			List<string> names = null;
			mDBVideo.GetCameraNames(out names);

			// Only a DBVideo has filled names by now; the relay client's names come through
			// Search_OnQueryCommandResult.
			if (mDBVideo is DBVideo)
				OnCameraNamesResult(names);
		}

		private void OnCameraNamesResult(List<string> list)
		{
			comboBoxCameraName.Items.Clear();
			// "<Any>" sits at index 0 and is selected by default.
			comboBoxCameraName.Items.Add("<Any>");
			for (int i = 0; i < list.Count; i++)
				comboBoxCameraName.Items.Add(list[i]);
			comboBoxCameraName.SelectedIndex = 0;
		}

		private void buttonSearch_Click(object sender, RoutedEventArgs e)
		{
			if (!mDBVideo.IsConnected())
				return;

			List<string> list = null;
			// The combo's display text is passed as the camera filter, including the literal
			// "<Any>".
			mDBVideo.SearchRecordings(comboBoxCameraName.Text, dateTimePickerStartDate.Value, dateTimePickerEndDate.Value, textBoxComments.Text, out list);

			if (mDBVideo is DBVideo)
				OnVideoSearchResult(list);
		}

		private void OnVideoSearchResult(List<string> list)
		{
			listViewResults.Items.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				string[] fields = list[i].Split('|');
				string duration = "";
				// Records with an empty start or end date get an empty duration. Example: 10:00:00
				// to 11:05:30 gives "01:05:30". Days are dropped, so a 25-hour span shows
				// "01:00:00".
				if (fields[2] != "" && fields[3] != "")
				{
					DateTime start = DateTime.Parse(fields[2]);
					DateTime end = DateTime.Parse(fields[3]);
					TimeSpan durationTime = end - start;
					duration = string.Format("{0:D2}:{1:D2}:{2:D2}", durationTime.Hours, durationTime.Minutes, durationTime.Seconds);
				}
				// Indexing up to fields[5] needs at least six pipe-separated fields.
				listViewResults.Items.Add(new Recording{ ID = fields[0], CameraName = fields[1], StartDate = fields[2], EndDate = fields[3], Duration = duration, Filename = fields[4], Comments = fields[5] });
			}
		}


		private void listViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DependencyObject obj = e.OriginalSource as DependencyObject;
			if (obj != null)
			{
				// Walks up from the clicked element until it reaches a ListViewItem or the list
				// itself, so double-clicks on headers or empty space do nothing.
				for (DependencyObject dep = obj; dep != null && (dep != listViewResults); dep = VisualTreeHelper.GetParent(dep))
				{
					if (dep is ListViewItem)
					{						
						// The selected item is used, not the ListViewItem found by the walk.
						Recording recording = listViewResults.SelectedItem as Recording;
						if (recording == null)
							return;			
						
						string filename = mVideoFolder + @"\" + recording.Filename;							
						try
						{							
							// Rejects stored filenames such as "..\x" that resolve outside the
							// video folder.
							if (!IsInsideFolder(mVideoFolder, filename))
								MessageBox.Show("Error opening file " + filename + ". The file is not located in the video folder.", "Search", MessageBoxButton.OK, MessageBoxImage.Exclamation);
							else
								Process.Start(filename);							
						}
						catch (Exception ex)
						{							
							MessageBox.Show("Error opening file " + filename + ". " + ex.Message, "Search", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						}
						break;
					}
				}
			}
		}

		private static bool IsInsideFolder(string folder, string path)
		{
			// The trailing backslash keeps "C:\Videos2\a" from matching base "C:\Videos\". The
			// length check rejects the folder itself.
			string basePath = Path.GetFullPath(folder + @"\");
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length;
		}

		private void buttonPurge_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("This feature will delete recording entries from the database if the files associated with them cannot be found in the video folder.\r\nDo you want to continue?", "Purge", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
				return;

			// A false return from PurgeRecordings is reported as success, and anything else shows
			// GetLastError.
			if (!mDBVideo.PurgeRecordings(mVideoFolder))
				MessageBox.Show("Process finished successfully.", "Purge video", MessageBoxButton.OK, MessageBoxImage.Information);
			else
				MessageBox.Show("Error while purging (" + mDBVideo.GetLastError() + ")", "Purge video", MessageBoxButton.OK, MessageBoxImage.Exclamation);			
		}

		private void MenuItemSetComment_Click(object sender, RoutedEventArgs e)
		{			
			Recording recording = listViewResults.SelectedItem as Recording;
			if (recording == null)
				return;			
			
			string newComment = Utils.InputBox("Enter comment:", "Comments", recording.Comments);
			// Cancel returns the old comment, so only an empty result skips the update. A
			// cancelled edit writes the same comment again.
			if (newComment == "")
				return;			

			// The ID must parse as a Guid, and a malformed one throws here uncaught. A false
			// return from UpdateComment counts as success.
			if (mDBVideo.UpdateComment(new Guid(recording.ID), newComment) == false)
			{
				recording.Comments = newComment;
				// Recording has no change notification, so the item is reassigned and the list
				// refreshed to show the new comment.
				listViewResults.Items[listViewResults.SelectedIndex] = recording;
				listViewResults.Items.Refresh();
			}
			else
			{
				MessageBox.Show("Error when updating comment (" + mDBVideo.GetLastError() + ")", "Comments", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		private void buttonVideoFolder_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// File.Exists is false for a directory, so CreateDirectory runs on every click. It
				// leaves an existing folder unchanged.
				if (!File.Exists(mVideoFolder))
					Directory.CreateDirectory(mVideoFolder);
				Process.Start(mVideoFolder);				
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error accesing folder " + mVideoFolder + "(" + ex.Message + ")", "Video Folder", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}			
		}
	}
}
