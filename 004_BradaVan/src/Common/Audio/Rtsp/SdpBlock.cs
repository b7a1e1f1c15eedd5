/*
 * Parses SDP text into sections. Lines before the first 't=' form the session description, lines
 * from 't=' up to the first 'm=' form the time description, and each 'm=' line starts a new media
 * description. It also keeps a copy of the text in which every a=control value is replaced by its
 * media section number; GetAsString returns that copy.
 */
using System;
using System.Collections.Generic;

namespace BradaVan.Common.Audio.Rtsp
{
	public class SdpBlock
	{
		private readonly string _lines;
		private readonly string _originalLines;

		public SdpDescription SessionDescription { get; private set; }
		public SdpDescription TimeDescription { get; private set; }
		public SdpDescription[] MediaDescriptions { get; private set; }
		public SdpDescription VideoDescription { get; private set; }
		public SdpDescription AudioDescription { get; private set; }

		public SdpBlock()
		{			
		}

		public SdpBlock(string lines)
		{
			_originalLines = lines;

			ParseLines();

			var linesSplitted = lines.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

			var mCnt = 0;

			_lines = "";
			foreach (var line in linesSplitted)
			{
				// Counts lines starting with 'm'. So a=control in the second media section becomes
				// 'a=control:2', and one before any m= line becomes 'a=control:0'.
				if (line.StartsWith("m"))
				{
					mCnt++;
				}

				if (line.StartsWith("a=control:"))
				{
					_lines += "a=control:" + mCnt + "\r\n";
				}
				else
				{
					_lines += line + "\r\n";
				}
			}
		}

		public string GetAsString()
		{
			// Returns 'X' when the text is empty or was never set, as with the parameterless
			// constructor.
			if (_lines == "")
				return "X";
		    return _lines ?? "X";
		}

		private void ParseLines()
		{
			var splitter = new[] { "\r\n", "\r", "\n" };
			var lines = _originalLines.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

			var sectionIdx = 0;
			var blockLines = new List<string>();
			var blocks = new List<SdpDescription>();

			foreach (var line in lines)
			{
				// Text with no 't=' line never leaves section 0. All its lines then become one
				// media description through the final flush, and SessionDescription stays null.
				if (sectionIdx == 0)
				{
					if (line.StartsWith("t="))
					{
						SessionDescription = new SdpDescription(blockLines.ToArray());
						blockLines.Clear();
						blockLines.Add(line);
						sectionIdx++;
					}
					else
					{
						blockLines.Add(line);
					}
				}
				else if (sectionIdx == 1)
				{
					if (line.StartsWith("m="))
					{
						TimeDescription = new SdpDescription(blockLines.ToArray());
						blockLines.Clear();
						blockLines.Add(line);
						sectionIdx++;
					}
					else
					{
						blockLines.Add(line);
					}
				}
				else if (sectionIdx == 2)
				{
					if (line.StartsWith("m="))
					{
						// Closes the previous media block. The first m= line was already added at
						// the section 1 switch, so only later ones flush here.
						blocks.Add(new SdpDescription(blockLines.ToArray()));
						blockLines.Clear();
					}
					blockLines.Add(line);
				}
			}

			if (blockLines.Count > 0)
			{
				blocks.Add(new SdpDescription(blockLines.ToArray()));
			}

			MediaDescriptions = blocks.ToArray();

			foreach (var description in MediaDescriptions)
			{
				// If several sections match, the last one wins for VideoDescription and
				// AudioDescription.
				if (!String.IsNullOrEmpty(description.GetValue("m=video")))
				{
					VideoDescription = description;
				}
				if (!String.IsNullOrEmpty(description.GetValue("m=audio")))
				{
					AudioDescription = description;
				}
			}		
		}
	}
}
