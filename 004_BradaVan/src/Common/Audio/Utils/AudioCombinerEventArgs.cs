using System;

namespace BradaVan.Common.Audio.Utils
{
	public class AudioCombinerEventArgs : EventArgs
	{
		public AudioCombinerEventArgs(byte[] stereoAudioBuffer, int count)
		{
			StereoAudioBuffer = stereoAudioBuffer;
			Count = count;
		}

		/// <summary>
		/// Interleaved left, right mu-law bytes; only the first Count are valid.
		/// </summary>
		public byte[] StereoAudioBuffer { get; }

		public int Count { get; }
	}
}
