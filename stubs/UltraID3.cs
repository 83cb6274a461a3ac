// Stand-in for HundredMilesSoftware's UltraID3Lib, which no registry serves: reads an MP3's ID3
// tag and first MPEG frame through the served package TagLibSharp.
using System;

namespace HundredMilesSoftware.UltraID3Lib
{
	public class MPEGFrameInfo
	{
		public int Bitrate { get; internal set; }
		public int Frequency { get; internal set; }
	}

	public class UltraID3
	{
		public string Artist { get; private set; }
		public string Title { get; private set; }
		public string Album { get; private set; }
		public string Genre { get; private set; }
		public short TrackNum { get; private set; }
		public short TrackCount { get; private set; }
		public short Year { get; private set; }
		public TimeSpan Duration { get; private set; }
		public MPEGFrameInfo FirstMPEGFrameInfo { get; private set; }

		public void Read(string fileName)
		{
			using (TagLib.File file = TagLib.File.Create(fileName))
			{
				Artist = file.Tag.FirstPerformer;
				Title = file.Tag.Title;
				Album = file.Tag.Album;
				Genre = file.Tag.FirstGenre;
				TrackNum = (short)file.Tag.Track;
				TrackCount = (short)file.Tag.TrackCount;
				Year = (short)file.Tag.Year;
				Duration = file.Properties.Duration;
				FirstMPEGFrameInfo = new MPEGFrameInfo { Bitrate = file.Properties.AudioBitrate, Frequency = file.Properties.AudioSampleRate };
			}
		}
	}
}
