using System;
using System.IO;

namespace BradaVan.Global.Prot
{
	/// <summary>
	/// Base of the tagged binary PDUs (STP, FTS). An element is: tag (1 byte), payload length
	/// (int32, little-endian), payload. A compound type's payload is the list of its elements.
	/// </summary>
	public abstract class CompoundTypeBase
	{
		protected abstract void Encode(EncoderBuffer buffer);
		protected abstract void Decode(DecoderBuffer buffer);

		/// <summary>Encodes this object as one element with the given tag.</summary>
		public IBuffer Encode(Enum tag)
		{
			EncoderBuffer buffer = new EncoderBuffer();
			buffer.AddCompoundType(tag, this);
			return buffer;
		}

		/// <summary>
		/// Decodes the element with the given tag from data into this object.
		/// False when the element is missing or the data is cut short or malformed.
		/// </summary>
		public bool Decode(Enum tag, byte[] data)
		{
			try
			{
				DecodingContext top = new DecodingContext(data, 0, data.Length);
				int pos = top.GetPos(tag);
				if (pos == -1)
					return false;
				Decode(new DecoderBuffer(new DecodingContext(data, pos, top.GetLength(pos))));
				return true;
			}
			catch (InvalidDataException)
			{
				return false;
			}
		}

		internal void EncodeTo(EncoderBuffer buffer)
		{
			Encode(buffer);
		}

		internal void DecodeFrom(DecoderBuffer buffer)
		{
			Decode(buffer);
		}
	}
}
