using System;
using System.Collections.Generic;

namespace BradaVan.Common.Audio.Utils
{
	/// <summary>
	/// Joins two mono mu-law streams (index 0 left, 1 right) into one interleaved stereo stream.
	/// Bytes are paired as both channels have them; when one channel has more than MaxWait bytes
	/// waiting, the excess goes out against silence on the other side.
	/// </summary>
	public class AudioCombiner
	{
		/// <summary>
		/// 200 ms at 8 kHz.
		/// </summary>
		public const int MaxWait = 1600;

		private const byte MuLawSilence = 0xFF;

		private readonly Queue<byte>[] _pending = { new Queue<byte>(), new Queue<byte>() };

		public event EventHandler<AudioCombinerEventArgs> StereoAudioReady;

		public void ProcessAudio(int channel, byte[] buffer, int offset, int count)
		{
			byte[] stereo;
			lock (_pending)
			{
				for (int i = offset; i < offset + count; i++)
					_pending[channel].Enqueue(buffer[i]);

				int paired = Math.Min(_pending[0].Count, _pending[1].Count);
				int alone = Math.Max(_pending[channel].Count - paired - MaxWait, 0);
				int frames = paired + alone;
				if (frames == 0)
					return;

				stereo = new byte[frames * 2];
				for (int i = 0; i < frames; i++)
				{
					stereo[2 * i] = _pending[0].Count > 0 ? _pending[0].Dequeue() : MuLawSilence;
					stereo[2 * i + 1] = _pending[1].Count > 0 ? _pending[1].Dequeue() : MuLawSilence;
				}
			}
			StereoAudioReady?.Invoke(this, new AudioCombinerEventArgs(stereo, stereo.Length));
		}
	}
}
