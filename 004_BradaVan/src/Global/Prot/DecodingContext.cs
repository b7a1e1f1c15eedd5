using System;
using System.Collections.Generic;
using System.IO;

namespace BradaVan.Global.Prot
{
	/// <summary>The elements of one compound block: where each tag's payloads lie in the data.</summary>
	public class DecodingContext
	{
		internal readonly byte[] Data;
		private readonly List<int> _tags = new List<int>();
		private readonly List<int> _positions = new List<int>();
		private readonly Dictionary<int, int> _lengths = new Dictionary<int, int>();

		/// <exception cref="InvalidDataException">An element runs past the end of the block.</exception>
		public DecodingContext(byte[] data, int offset, int length)
		{
			Data = data;
			int end = offset + length;
			if (offset < 0 || end > data.Length)
				throw new InvalidDataException("Block lies outside the buffer");
			int pos = offset;
			while (pos < end)
			{
				if (end - pos < 5)
					throw new InvalidDataException("Element header cut short");
				int size = BitConverter.ToInt32(data, pos + 1);
				if (size < 0 || size > end - pos - 5)
					throw new InvalidDataException("Element payload cut short");
				_tags.Add(data[pos]);
				_positions.Add(pos + 5);
				_lengths[pos + 5] = size;
				pos += 5 + size;
			}
		}

		/// <summary>Payload position of the index-th element with this tag, or -1.</summary>
		public int GetPos(Enum tag, int index = 0)
		{
			int t = Convert.ToInt32(tag);
			for (int i = 0; i < _tags.Count; i++)
			{
				if (_tags[i] == t && index-- == 0)
					return _positions[i];
			}
			return -1;
		}

		public int GetLength(int pos)
		{
			return _lengths[pos];
		}

		public int GetCount(Enum tag)
		{
			int t = Convert.ToInt32(tag);
			return _tags.FindAll(x => x == t).Count;
		}
	}
}
